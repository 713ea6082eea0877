namespace SolneDex.Bubble
{
    /// <summary>
    /// The status bar's back button was pressed.
    /// </summary>
    public struct OnGoBackEvent
    {
    }
}
