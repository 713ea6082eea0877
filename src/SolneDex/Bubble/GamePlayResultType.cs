/*
 * The three ways a game play can end: won, lost or given up.
 */
namespace SolneDex.Bubble
{
    public enum GamePlayResultType
    {
        Win,
        Lost,
        Surrender,
    }
}
