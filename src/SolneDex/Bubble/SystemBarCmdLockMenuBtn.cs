namespace SolneDex.Bubble
{
    /// <summary>
    /// Locks (or unlocks) the status bar's menu button.
    /// </summary>
    public struct SystemBarCmdLockMenuBtn
    {
        public bool isLocked;

        public SystemBarCmdLockMenuBtn(bool isLocked)
        {
            this.isLocked = isLocked;
        }
    }
}
