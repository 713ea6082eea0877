/*
 * Shootable proxy kinds: Wall (0) or Bubble (1).
 */
namespace SolneDex.Bubble.Play
{
    public enum ShootableProxyType
    {
        Wall,
        Bubble,
    }
}
