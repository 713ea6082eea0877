/*
 * Play outcome: Win (0), Lose, Surrender, or still Playing (3).
 */
namespace SolneDex.Bubble.Play
{
    public enum GameState
    {
        Win,
        Lose,
        Surrender,
        Playing,
    }
}
