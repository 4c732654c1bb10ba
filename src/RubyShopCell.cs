/*
 * Shows one diamond offer and fulfils it either through a store purchase or, when the price is
 * zero, through a rewarded ad. SetData fills in the amount, the price text, the ad icon and the
 * recommended marker. Update keeps the button and ad icon in line with ad availability every
 * frame. A tap goes either to billing or to the ad, and only an ad that both shows and rewards
 * grants the diamonds and updates the saved ad counters.
 */
using UnityEngine;
using Ixberex;
using UnityEngine.UI;
using System;

namespace SydaTia.Game
{
    public class RubyShopCell : IUListItemView
    {
        [SerializeField]
        private Text m_GoldCount;
        [SerializeField]
        private Text m_SellingPrice;
        [SerializeField]
        private Button m_Button;

        [SerializeField]
        private Transform m_RecommandTransform;

        [SerializeField]
        private Image m_Bg;
        [SerializeField]
        private Image m_Icon;
        [SerializeField]
        private Image m_VideoImg;

        private TDPurchase m_Data;

        void Awake()
        {
            m_Button.onClick.AddListener(OnClickButton);
        }

        public void SetData(AbstractPage page, TDPurchase data, int index)
        {
            m_Data = data;
            // For example, an itemNum of 50 shows as x50.
            m_GoldCount.text = string.Format("x{0}",m_Data.itemNum);

            // The local price string is used when present; only without one does a zero price
            // switch the row to ad mode, showing the video icon in place of price text.
            if (string.IsNullOrEmpty(m_Data.localPriceString))
            {
                if (!m_Data.price.Equals(0))
                {
                    m_SellingPrice.text = TDLanguageTable.GetFormat("UI_PURCHASETITLE", m_Data.price);
                    m_VideoImg.gameObject.SetActive(false);
                }
                else
                {
                    m_SellingPrice.text = string.Empty;
                    m_VideoImg.gameObject.SetActive(true);
                }

            }
            else
            {
                m_SellingPrice.text = m_Data.localPriceString;
            }

            // 推荐钻石
            if (m_RecommandTransform != null)
            {
                // Optional in the prefab; when present, it is shown only for offers whose state is
                // RECOMMAND.
                m_RecommandTransform.gameObject.SetActive(m_Data.GetPurchaseState() == PurchaseState.RECOMMAND);
            }
        }

        private void Update()
        {
            if (m_Data == null)
            {
                return;
            }

            // Checked every frame because no event reports ad readiness here; while the ad is not
            // ready, the free row's button is disabled and its icon is grey.
            if (m_Data.price.Equals(0))
            {
                m_Button.interactable = TSingleton<AdsMgr>.S.GetAdInterface("Reward0").isAdReady;
                m_VideoImg.color = TSingleton<AdsMgr>.S.GetAdInterface("Reward0").isAdReady ? Color.white : Color.grey;
            }
            else
            {
                m_Button.interactable = true;
                m_VideoImg.color = Color.white;
            }
        }

        protected void OnClickButton()
        {
            // A priced offer goes to billing; only the free row is paid for by an ad.
            if (!m_Data.price.Equals(0))
            {
                if (TMonoSingleton<PurchaseMgr>.S.isPurchaseReady)
                {
                    TMonoSingleton<PurchaseMgr>.S.DoPurchase(m_Data);
                }
                return;
            }
            ShowRewardAd();
        }

        void ShowRewardAd()
        {
            TMonoSingleton<DataAnalysisMgr>.S.CustomEvent(DataAnalysisDefine.SHOW_REWARD_VIDEO, "ShopPanel");
            // Requests the ad under the ShopReward placement with force-show set; the result
            // arrives in OnAdFinishedEvent.
            AdDisplayer.Builder().SetOnAdShowResultCallback(OnAdFinishedEvent)
                .SetForceShow(true).SetPlacementID("ShopReward").Show("ShopPanel");
        }

        void OnAdFinishedEvent(bool isShowSuccess, bool isRewardSuccess, String rewardID)
        {

            // AD END 
            if (isShowSuccess && isRewardSuccess)
            {
                // The view counter is incremented and flushed, and HasShowRate is reset to 0, on
                // every rewarded view.
                GameMgr.S.databaseModule.viewAdVideo.value++;
                GameMgr.S.databaseModule.FlushData();
                GameMgr.S.databaseModule.HasShowRate = 0;

                // Grants itemNum diamonds; a skipped or failed ad grants nothing.
                PlayerInfoMgr.AddDiamondCount(m_Data.itemNum);
            }
        }
    }
}
