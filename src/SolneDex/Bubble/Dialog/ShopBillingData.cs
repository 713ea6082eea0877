/*
 * Defines the shop catalog data: each item holds an inventory type, a display price string, a buy
 * count, a SKU index and hot-sale and unlimited flags. The billing info groups a list of these
 * items with an ads hint text and converts to and from JSON through Unity's JsonUtility.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SolneDex.Bubble.Dialog {
    [System.Serializable]
    public class ShopBillingItem {

        public InventoryItemType.Name type;
        public string price;
        public int buyCount;
        public int skuIndex;
        public bool isHotSale;
        public bool isUnlimited;

        /// <summary>
        /// Parameters take skuIndex before buyCount, unlike the field order, so positional callers
        /// must follow this signature.
        /// </summary>
        public ShopBillingItem (
            InventoryItemType.Name type, 
            string price, 
            int skuIndex, 
            int buyCount, 
            bool isUnlimited, 
            bool isHotSale = false
        ) {
            this.type = type;
            this.price = price;            
            this.skuIndex = skuIndex;
            this.buyCount = buyCount;
            this.isHotSale = isHotSale;
            this.isUnlimited = isUnlimited;
        }
    }

    [System.Serializable]
    public class ShopBillingInfo {
        public string hintAdsContent;
        public List<ShopBillingItem> billingItemList;

        public ShopBillingInfo() {}

        public string toSerialize () {
            return JsonUtility.ToJson(this);
        }

        public static ShopBillingInfo deserializeToObj (string serializedContents) {
            return JsonUtility.FromJson<ShopBillingInfo>(serializedContents);
        }
    }
}
