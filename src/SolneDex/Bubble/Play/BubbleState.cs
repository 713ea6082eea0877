/*
 * Bubble states; Count (6) equals the number of members before it.
 */
namespace SolneDex.Bubble.Play
{
    public enum BubbleState
    {
        None,
        Ammo,
        Attached,
        Invisible,
        Detached,
        Hang,
        Count,
    }
}
