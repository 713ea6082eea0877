/*
 * Why a revive happened; None (0) is the default value.
 */
namespace SolneDex.Bubble.Play
{
    public enum ReviveReason
    {
        None,
        Replenishment,
        Restart,
    }
}
