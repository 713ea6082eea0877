using SolneDex.Bubble.Dialog;

namespace SolneDex.Bubble
{
    /// <summary>
    /// Asks the scene's dialog manager to open the dialog for the info.
    /// </summary>
    public struct OnShowDialogUIEvent
    {
        public DialogInfo dialogInfo;

        public OnShowDialogUIEvent(DialogInfo info)
        {
            dialogInfo = info;
        }
    }
}
