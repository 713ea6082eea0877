/*
 * Enum naming two music categories, GamePlay (0) and Level (1).
 */
namespace SolneDex.Bubble.Audio
{
    public enum MusicType
    {
        GamePlay,
        Level,
    }
}
