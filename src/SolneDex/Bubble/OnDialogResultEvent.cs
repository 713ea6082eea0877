namespace SolneDex.Bubble
{
    /// <summary>
    /// A dialog's answer: its kind, the result code of the button pressed (DialogResult.Result) and
    /// the dialog's info as data where the handler needs it.
    /// </summary>
    public struct OnDialogResultEvent
    {
        public Dialog.DialogType.Type type;
        public int resultCode;
        public object data;
    }
}
