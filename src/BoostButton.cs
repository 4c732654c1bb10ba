/*
 * Shows one boost item's button. The item row is looked up once from the serialized boost ID. The
 * button then shows the owned count, or the diamond price with its icon when none are owned. It
 * subscribes to item-count events keyed by the item's id, so the display refreshes when that count
 * changes. Clicking passes the boost ID to the level's boost control. If the lookup fails, nothing
 * is registered and every handler returns early.
 */
using UnityEngine;
using UnityEngine.UI;
using Ixberex;

namespace SydaTia.Game
{
    public class BoostButton : MonoBehaviour
    {
        [SerializeField]
        protected Button m_BoostButton;

        [SerializeField]
        protected Text m_CountLabel;

        [SerializeField]
        protected Image m_DiamondIcon;

        [SerializeField]
        protected Text m_DiamondCostLabel;

        [SerializeField]
        protected int m_BoostID;
        
        protected TDItem m_ItemData;
        
        #region Life Cycle
        void Awake()
        {
            // The row found here gates every other method; a null result leaves the component
            // inert.
            m_ItemData = TDItemTable.GetData(m_BoostID);
            if(m_ItemData == null)
            {
                Log.e("Invalid BoostID:" + m_BoostID);
                return;
            }
            PlayerInfoMgr.itemEventSystem.Register<int>(m_ItemData.id, OnBoostCountUpdate);
            m_BoostButton.onClick.AddListener(OnButtonClick);

            UpdateUI();
        }

        void OnDestroy()
        {
            if(m_ItemData == null)
            {
                return;
            }
            // Matches the registration in Awake, which only happened when the lookup succeeded.
            PlayerInfoMgr.itemEventSystem.UnRegister<int>(m_ItemData.id, OnBoostCountUpdate);
        }
        #endregion

        #region Private Methods
        private void OnBoostCountUpdate(int key, params object[] args)
        {
            UpdateUI();
        }

        private void OnButtonClick()
        {
            if (m_ItemData == null)
            {
                return;
            }
            TMonoSingleton<LevelControl>.S.boostControl.UseBoost(m_BoostID);
        }

        protected void UpdateUI()
        {
            if(m_ItemData == null)
            {
                return;
            }
            
            int count = DataClassHandler<PlayerInfo>.data.GetItemCount(m_BoostID);
            // Zero or a negative count switches to the price view. For example, count 0 hides the
            // count label and shows the price, while count 3 shows "3" and hides both the price
            // and the icon.
            if (count <= 0)
            {
                m_CountLabel.gameObject.SetActive(false);
                
                m_DiamondCostLabel.text = m_ItemData.price.ToString();
                m_DiamondCostLabel.gameObject.SetActive(true);
                
                m_DiamondIcon.gameObject.SetActive(true);
            }
            else
            {
                m_CountLabel.gameObject.SetActive(true);
                m_CountLabel.text = count.ToString();

                m_DiamondCostLabel.gameObject.SetActive(false);
                m_DiamondIcon.gameObject.SetActive(false);
            }
        }
        #endregion
    }
}
