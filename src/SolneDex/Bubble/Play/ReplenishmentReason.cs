/*
 * Reasons for replenishment: Award10, Replenishment or Vd, numbered 0 to 2.
 */
namespace SolneDex.Bubble.Play
{
    public enum ReplenishmentReason
    {
        Award10,
        Replenishment,
        Vd,
    }
}
