/*
 * Replenishment kinds numbered from 1, so zero, the enum's default, names no member.
 */
namespace SolneDex.Bubble.Dialog
{
    public enum ReplenishmentType
    {
        Lose = 1,
        FreeVideo = 2,
        Normal = 3,
    }
}
