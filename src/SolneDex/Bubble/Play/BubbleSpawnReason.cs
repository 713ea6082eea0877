/*
 * Reasons a bubble gets spawned, from Predefine (0) to Tutorials (6).
 */
namespace SolneDex.Bubble.Play
{
    public enum BubbleSpawnReason
    {
        Predefine,
        Player,
        BubbleGenerator,
        UserReplenishment,
        Inventory,
        MagicBottle,
        Tutorials,
    }
}
