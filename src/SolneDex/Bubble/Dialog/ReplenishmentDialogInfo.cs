namespace SolneDex.Bubble.Dialog
{
    /// <summary>
    /// Offers a pack for coins. Offered on a lost level (ReplenishmentType.Lose) it is a
    /// LoseReplenishment dialog, otherwise a Replenishment one. inGame: opened in the play scene.
    /// </summary>
    public class ReplenishmentDialogInfo : DialogInfo
    {
        public ReplenishmentPropsInfo propsInfo;
        public bool inGame;
        public ReplenishmentType replenishmentType;

        public ReplenishmentDialogInfo(ReplenishmentPropsInfo propsInfo, bool inGame)
            : this(propsInfo, inGame, ReplenishmentType.Normal)
        {
        }

        public ReplenishmentDialogInfo(ReplenishmentPropsInfo propsInfo, bool inGame, ReplenishmentType replenishmentType)
        {
            dialogType = replenishmentType == ReplenishmentType.Lose ? DialogType.Type.LoseReplenishment : DialogType.Type.Replenishment;
            this.propsInfo = propsInfo;
            this.inGame = inGame;
            this.replenishmentType = replenishmentType;
        }
    }
}
