// Stand-in for the billing SDK front (the store answers, but no purchase is ever granted).
using SydaTia.Game;

namespace Ixberex
{
    public class PurchaseMgr : TMonoSingleton<PurchaseMgr>
    {
        public bool isPurchaseReady
        {
            get { return true; }
        }

        /// <summary>
        /// Always answers unpaid: the purchase is logged as not granted and nothing is given.
        /// </summary>
        public void DoPurchase(TDPurchase data)
        {
            if (data == null)
            {
                Log.w("[Purchase] No purchase data: nothing bought.");
                return;
            }

            Log.w(string.Format("[Purchase] {0} (item {1} x{2}, price {3}) not granted: unpaid.",
                data.id, data.itemID, data.itemNum, data.price));
        }
    }
}
