namespace SolneDex.Bubble
{
    /// <summary>
    /// Opens (or closes) the status bar's menu.
    /// </summary>
    public struct SystemBarCmdCtrMenuBtn
    {
        public bool isOpen;

        public SystemBarCmdCtrMenuBtn(bool isOpen)
        {
            this.isOpen = isOpen;
        }
    }
}
