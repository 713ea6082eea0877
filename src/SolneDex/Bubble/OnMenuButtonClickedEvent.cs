namespace SolneDex.Bubble
{
    /// <summary>
    /// The menu button was pressed; isOpened is the state the menu goes to.
    /// </summary>
    public struct OnMenuButtonClickedEvent
    {
        public bool isOpened;

        public OnMenuButtonClickedEvent(bool isOpened)
        {
            this.isOpened = isOpened;
        }
    }
}
