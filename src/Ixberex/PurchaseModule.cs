using System.Collections.Generic;
using SydaTia.Game;

namespace Ixberex
{
    /// <summary>
    /// Prepares the goods that the shop sells for billing: Init checks that every shop package
    /// has its purchase row (its price) and logs what is for sale.
    /// </summary>
    public class PurchaseModule : TSingleton<PurchaseModule>
    {
        public void Init()
        {
            int diamondPackCount = 0;
            int packageCount = 0;

            List<TDPurchase> purchaseList = TDPurchaseTable.dataList;
            for (int i = 0; i < purchaseList.Count; i++)
            {
                TDPurchase data = purchaseList[i];
                if (data.itemID > 0)
                {
                    diamondPackCount++;
                }
                else if (TDShopTable.CheckHasData(data.id))
                {
                    packageCount++;
                }
                else
                {
                    Log.w("Init[PurchaseModule] purchase " + data.id + " sells nothing: no item and no shop package.");
                }
            }

            List<TDShop> shopList = TDShopTable.dataList;
            for (int i = 0; i < shopList.Count; i++)
            {
                if (TDPurchaseTable.GetData(shopList[i].id) == null)
                {
                    Log.e("Init[PurchaseModule] shop package " + shopList[i].id + " has no purchase row.");
                }
            }

            Log.i(string.Format("Init[PurchaseModule] {0} diamond packs, {1} packages for sale.", diamondPackCount, packageCount));
        }
    }
}
