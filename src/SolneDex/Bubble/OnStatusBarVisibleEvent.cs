namespace SolneDex.Bubble
{
    /// <summary>
    /// Shows the parts of the status bar that the flags name (StatusBarAnimEvent bits).
    /// </summary>
    public struct OnStatusBarVisibleEvent
    {
        public int featureFlag;
    }
}
