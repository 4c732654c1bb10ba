/*
 * Shows one pack offer, made of item slots plus a price, and starts a store purchase when tapped.
 * SetData pairs the shop row with the purchase row that has the same id. If no purchase row
 * exists, it logs the problem and returns, so the slots and price keep whatever they showed
 * before.
 */
using UnityEngine;
using Ixberex;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class PackageShopCell : IUListItemView
    {
        [SerializeField]
        private Image[] m_Icons;
        [SerializeField]
        private Text[] m_CountLabels;
        [SerializeField]
        private Button m_PurchaseButton;
        [SerializeField]
        private Text m_PriceLabel;

        protected TDShop m_ShopData;
        protected TDPurchase m_PurchaseData;

        void Awake()
        {
            m_PurchaseButton.onClick.AddListener(OnClickButton);
        }

        public void SetData(AbstractPage page, TDShop data)
        {
            m_ShopData = data;
            m_PurchaseData = TDPurchaseTable.GetData(data.id);
            if (m_PurchaseData == null)
            {
                Log.e("Invalid Config For ShopData:" + data.id);
                return;
            }

            // m_CountLabels must be at least as long as m_Icons; slot i shows item i of the shop
            // row, and an item id of zero or less hides that slot.
            for (int i = 0; i < m_Icons.Length; ++i)
            {
                if (data.GetItemId(i) <= 0)
                {
                    m_Icons[i].gameObject.SetActive(false);
                    m_CountLabels[i].gameObject.SetActive(false);
                }
                else
                {
                    m_Icons[i].gameObject.SetActive(true);
                    m_CountLabels[i].gameObject.SetActive(true);
                    m_Icons[i].sprite = page.FindSprite(data.GetIconString(i), false);
                    m_CountLabels[i].text = "x " + data.GetItemCount(i);
                     
                    // The icon is sized after the sprite is set, so icons of different sizes keep
                    // their own proportions.
                    m_Icons[i].SetNativeSize();
                }
            }

            // A store-supplied local price string takes priority; without one, the configured
            // price is formatted through the language table.
            if (string.IsNullOrEmpty(m_PurchaseData.localPriceString) )
            {
                m_PriceLabel.text = TDLanguageTable.GetFormat("UI_PURCHASETITLE", m_PurchaseData.price);
            }
            else
            {
                m_PriceLabel.text = m_PurchaseData.localPriceString;
            }
        }

        protected void OnClickButton()
        {
            // Taps made while the purchase manager is not ready are ignored without any feedback.
            if (TMonoSingleton<PurchaseMgr>.S.isPurchaseReady)
            {
                TMonoSingleton<PurchaseMgr>.S.DoPurchase(m_PurchaseData);
            }
        }
    }

}
