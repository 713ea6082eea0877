/*
 * Three ammo slot names; Max and None share value 3, one past Third.
 */
namespace SolneDex.Bubble.Play
{
    public enum BubbleSlotName
    {
        First,
        Second,
        Third,
        Max,
        None = Max,
    }
}
