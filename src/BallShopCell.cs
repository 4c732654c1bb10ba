/*
 * Displays one ball entry in the ball shop list and turns taps into buy or select requests.
 * SetData stores the ball record and its page, fills in price, size and icon, and picks one of
 * three visual modes from the state BallModule reports. A tap asks BallModule for the state again,
 * so the action follows the current state rather than the stored one. From Awake until OnDestroy
 * the cell listens for buy and selection events, and it redraws through SetData only when the
 * ball's state differs from the one it last drew.
 */
using UnityEngine;
using Ixberex;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class BallShopCell : UListItemView
    {
        [SerializeField]
        private Text m_PriceLabel;
        [SerializeField]
        private Text m_SizeLabel;
        [SerializeField]
        private Image m_BallIcon;
        [SerializeField]
        private Button m_ActionButton;

        [SerializeField]
        private Text m_StateLabel;
        [SerializeField]
        private Image m_DiamondIcon;

        [SerializeField]
        private Image m_BgImage;

        private TDBall m_Data;
        /// <summary>
        /// State drawn by the last SetData; both event handlers compare against it so they skip the
        /// redraw when nothing has changed.
        /// </summary>
        private BallModule.BallState m_BallState;

        private AbstractPage m_Page;

        void Awake()
        {
            m_ActionButton.onClick.AddListener(OnClickActionButton);
            // Registered once per cell object, not once per SetData; each event reads whatever
            // m_Data the cell holds when it fires.
            TSingleton<EventSystem>.S.Register(EventID.OnBuyBallEvent, OnBuyBallEvent);
            TSingleton<EventSystem>.S.Register(EventID.OnSelectBallUpdate, OnSelectBallUpdate);
        }

        void OnDestroy()
        {
            // Pairs with the registrations in Awake so the handlers are removed when the cell is
            // destroyed.
            TSingleton<EventSystem>.S.UnRegister(EventID.OnBuyBallEvent, OnBuyBallEvent);
            TSingleton<EventSystem>.S.UnRegister(EventID.OnSelectBallUpdate, OnSelectBallUpdate);
        }

        public void SetData(AbstractPage page, TDBall data)
        {
            m_Data = data;
            m_Page = page;
            
            m_PriceLabel.text = data.price.ToString();
            m_SizeLabel.text = data.radium.ToString() + "毫米";
            m_BallIcon.sprite = page.FindSprite(data.spriteName, true);
            // Icon scale grows in a straight line with the radius: a radium of 10 gives scale 1
            // and a radium of 15 gives 1.5.
            m_BallIcon.transform.localScale = Vector3.one * data.radium / 10;

            m_BallState = TSingleton<BallModule>.S.GetBallState(data);
            // A state outside the three handled cases keeps the previous mode's visibility and
            // colour.
            switch (m_BallState)
            {
                case BallModule.BallState.UnLock:
                    UpdateUIAsUnlockMode();
                    break;
                case BallModule.BallState.Locked:
                    UpdateUIAsLockMode();
                    break;
                case BallModule.BallState.Selected:
                    UpdateUIAsSelectedMode();
                    break;
                default:
                    break;
            }
        }

        protected void UpdateUIAsSelectedMode()
        {
            // Selected mode shows the state label and hides the price and diamond icon.
            m_StateLabel.enabled = true;
            m_DiamondIcon.enabled = false;
            m_PriceLabel.enabled = false;
            m_BgImage.color = ColorUtils.HexToColor("9BABB2FF");

        }

        protected void UpdateUIAsLockMode()
        {
            m_StateLabel.enabled = false;
            m_DiamondIcon.enabled = true;
            m_PriceLabel.enabled = true;
            m_BgImage.color = ColorUtils.HexToColor("505B60");
        }

        protected void UpdateUIAsUnlockMode()
        {
            // Owned but not selected: the price, diamond icon and state label are all hidden, so
            // only the icon and size remain.
            m_StateLabel.enabled = false;
            m_DiamondIcon.enabled = false;
            m_PriceLabel.enabled = false;
            m_BgImage.color = ColorUtils.HexToColor("505B60");
        }

        protected void OnClickActionButton()
        {
            // Reads the state again instead of using m_BallState, so the tap acts on the ball's
            // current state.
            switch (TSingleton<BallModule>.S.GetBallState(m_Data))
            {
                case BallModule.BallState.Locked:
                    TSingleton<BallModule>.S.Try2BuyBall(m_Data, true);
                    break;
                case BallModule.BallState.Selected:
                    // nothing
                    break;
                case BallModule.BallState.UnLock:
                    TSingleton<BallModule>.S.Try2SelectBall(m_Data, true);
                    break;
                default:
                    break;
            }
        }

        protected void OnBuyBallEvent(int key, params object[] args)
        {
            // An event can arrive before SetData has run on this cell; with no ball there is
            // nothing to redraw.
            if (m_Data == null)
            {
                return;
            }

            var state = TSingleton<BallModule>.S.GetBallState(m_Data);
            // SetData repeats the whole fill, including the sprite lookup, so it runs only when
            // the state has actually changed.
            if ( state != m_BallState)
            {
                SetData(m_Page, m_Data);
            }
        }

        protected void OnSelectBallUpdate(int key, params object[] args)
        {
            if (m_Data == null)
            {
                return;
            }

            var state = TSingleton<BallModule>.S.GetBallState(m_Data);
            // Same check as the buy handler: if BallModule now reports UnLock for a ball drawn as
            // Selected, the cell redraws in unlock mode.
            if (state != m_BallState)
            {
                SetData(m_Page, m_Data);
            }
        }
    }
}
