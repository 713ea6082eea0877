namespace SolneDex.Bubble
{
    /// <summary>
    /// Unlimited lives: while on, a retry costs no heart. It is bought in the shop, a purchase the game's
    /// files don't hold, so it stays off unless something sets it.
    /// </summary>
    public class PlayerUnlimitedLife
    {
        public bool IsUnlimitedHealthMode;
    }
}
