namespace SolneDex.Bubble
{
    /// <summary>
    /// The menu button's animation started (isStarted) or ended, opening or closing the menu.
    /// </summary>
    public struct OnMenuBtnAnim
    {
        public bool isStarted;
        public bool isOpened;

        public OnMenuBtnAnim(bool isStarted, bool isOpened)
        {
            this.isStarted = isStarted;
            this.isOpened = isOpened;
        }
    }
}
