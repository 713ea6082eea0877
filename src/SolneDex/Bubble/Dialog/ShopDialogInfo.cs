/*
 * Packages shop billing data as dialog info tagged with the Shop dialog type and exposes it
 * through a read-only property.
 */
using SolneDex.Util;

namespace SolneDex.Bubble.Dialog
{
    public class ShopDialogInfo : DialogInfo
	{
        #region Object Life Cycle
		public ShopDialogInfo(ShopBillingInfo info)
		{
            shopBillingInfo = info;
			dialogType = DialogType.Type.Shop;
		}
        #endregion

        #region Property
        public ShopBillingInfo shopBillingInfo { get; private set; }
        #endregion
	}
}
