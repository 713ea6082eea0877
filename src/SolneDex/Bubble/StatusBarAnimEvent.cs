namespace SolneDex.Bubble
{
    /// <summary>
    /// The bits of a status bar flag: the bar parts by the screen edge they slide from (Direction),
    /// and the features inside them (Feature).
    /// </summary>
    public class StatusBarAnimEvent
    {
        public enum Direction
        {
            Up = 1 << 0,
        }

        public enum Feature
        {
            OxygenTank = 1 << 2,
            FullPlay = 1 << 3,
            ShowPanels = 1 << 4,
        }
    }
}
