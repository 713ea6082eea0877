using System.Collections.Generic;

namespace SolneDex.Bubble.Dialog
{
    /// <summary>
    /// The packs for sale (Resources/props "sale") and the one offered when a level is lost ("failed":
    /// more shots to go on with).
    /// </summary>
    public class ReplenishmentPropsInfoList
    {
        public List<ReplenishmentPropsInfo> props = new List<ReplenishmentPropsInfo>();
        public ReplenishmentPropsInfo failedProps;

        /// <summary>
        /// The item's pack, null when it is not for sale.
        /// </summary>
        public ReplenishmentPropsInfo getInfoByName(InventoryItemType.Name name)
        {
            return props.Find(p => p.name == name);
        }

        public ReplenishmentPropsInfo getFiledReplenishmentProps()
        {
            return failedProps;
        }
    }
}
