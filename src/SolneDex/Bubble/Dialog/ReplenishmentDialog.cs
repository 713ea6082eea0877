using SolneDex.Bubble.Audio;

namespace SolneDex.Bubble.Dialog
{
    /// <summary>
    /// The pack offer: buy spends the pack's coins and gives its items (the pack of a lost level gives
    /// shots, which the level hands out) and reports OK; when the coins don't reach it reports CANCEL.
    /// Close reports CANCEL.
    /// </summary>
    public class ReplenishmentDialog : SimpleDialog
    {
        public override void OnOkClicked()
        {
            SingletonMonoBehavior<AudioManager>.Instance.PlaySound(SfxSoundType.Sfx_Generic_Button_1);
            ReplenishmentPropsInfo props = ((ReplenishmentDialogInfo)dialogInfo).propsInfo;
            PlayerInventory inventory = UserProfileManager.Instance.GetPlayer().m_inventory;
            int result = DialogResult.Result.CANCEL;
            if (inventory.GetItemCount(InventoryItemType.Name.Coin) >= props.spentCoin)
            {
                inventory.ConsumeItem(InventoryItemType.Name.Coin, props.spentCoin);
                if (props.name != InventoryItemType.Name.None)
                    inventory.AddItem(props.name, props.replenishmentNumber);
                result = DialogResult.Result.OK;
            }
            report(result);
            dismiss(true);
        }
    }
}
