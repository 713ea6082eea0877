namespace SolneDex.Bubble.Dialog
{
    /// <summary>
    /// Shows the booster that the level just opened makes available.
    /// </summary>
    public class UnluckPropDialogInfo : DialogInfo
    {
        public UnlockPropInfo propInfo;

        public UnluckPropDialogInfo(UnlockPropInfo propInfo)
        {
            dialogType = DialogType.Type.UnlockProp;
            this.propInfo = propInfo;
        }
    }
}
