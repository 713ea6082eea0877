/*
 * Tutorial kinds, with None (0) as the default value.
 */
namespace SolneDex.Bubble.Play
{
    public enum TutorialType
    {
        None,
        FirstStart,
        Inventory,
    }
}
