/*
 * Friend character kinds, with None (0) ahead of five named ones.
 */
namespace SolneDex.Bubble
{
    public enum PipiFriendType
    {
        None,
        Allen,
        Leno,
        Poppy,
        Joey,
        Max,
    }
}
