/*
 * Bit-flag dialog options; OR-ing HAVE_DIM (1) and FULL_SCREEN (2) gives 3, meaning both.
 */
namespace SolneDex.Bubble.Dialog
{
    public enum DialogFeature
    {
        NONE = 0,
        HAVE_DIM = 1 << 0,
        FULL_SCREEN = 1 << 1,
    }
}
