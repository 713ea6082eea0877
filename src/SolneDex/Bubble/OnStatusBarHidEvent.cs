namespace SolneDex.Bubble
{
    /// <summary>
    /// Hides the parts of the status bar that the flags name (StatusBarAnimEvent bits).
    /// </summary>
    public struct OnStatusBarHidEvent
    {
        public int featureFlag;
    }
}
