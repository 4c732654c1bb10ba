/*
 * Acts as one grid cell in a level editor list: the owning panel hands it a block record, and the
 * cell shows that block's icon, count and lifetime. Editing either input field writes the parsed
 * integer straight into the record. Pressing the cell stamps the record with the block ID of the
 * panel's currently selected toggle. The record object comes from the panel's own list, so edits
 * made here are what the panel later saves.
 */
#region Using Namespace
using DG.Tweening;
using Ixberex;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
#endregion

namespace SydaTia.Game
{
    public class EditorCell : UListItemView
    {
        #region Inspector Variables

        [SerializeField] protected Button m_Button;
        [SerializeField] protected Image m_Icon;
        [SerializeField] protected InputField m_CountLabel;
        [SerializeField] protected InputField m_LifetimeLabel;
        #endregion

        #region Member Variables
        protected EditorPanel m_EditorPanel;
        protected BlockInfo m_BlockInfo;
        #endregion
        #region Life Cycle
        void Awake()
        {
            m_Button.onClick.AddListener(OnClickButton);
            m_CountLabel.onEndEdit.AddListener(OnCountLabelEdit);
            m_LifetimeLabel.onEndEdit.AddListener(OnLifeTimeLabelEdit);
        }
        #endregion

        #region Private Methods 
        /// <summary>
        /// Called by the panel's cell renderer each time this cell is bound to a list index, so one
        /// cell can show different records over time. The panel reference supplies sprite lookup,
        /// the selected toggle and the default block count.
        /// </summary>
        public void SetBlockInfo(EditorPanel panel, BlockInfo info)
        {
            m_BlockInfo = info;
            m_EditorPanel = panel;
            UpdateUI();
        }

        protected void OnLifeTimeLabelEdit(string msg)
        {
            if (m_BlockInfo == null)
            {
                return;
            }
            int lifeTime;
            // Text that does not parse as an integer is ignored, and the record keeps its old
            // lifetime. The field still shows the typed text until the next refresh.
            if (int.TryParse(msg, out lifeTime))
            {
                m_BlockInfo.SetLifeTime(lifeTime);
            }
        }

        protected void OnCountLabelEdit(string msg)
        {
            if (m_BlockInfo == null)
            {
                return;
            }
            int count;
            // Same rule as the lifetime field: non-numeric text leaves the stored count unchanged,
            // and any parsed integer, including zero or negative, is written.
            if (int.TryParse(msg, out count))
            {
                m_BlockInfo.SetBlockCount(count);
            }
        }

        protected void UpdateUI()
        {
            // A block ID of 0 or below marks an empty cell, so the icon and both fields are
            // hidden.
            if (m_BlockInfo == null || m_BlockInfo.GetBlockID() <= 0)
            {
                m_Icon.enabled = false;
                m_CountLabel.gameObject.SetActive(false);
                m_LifetimeLabel.gameObject.SetActive(false);
            }
            else
            {
                m_Icon.enabled = true;
                m_CountLabel.gameObject.SetActive(true);
                m_LifetimeLabel.gameObject.SetActive(true);
                TDBlock data = TDBlockTable.GetData(m_BlockInfo.GetBlockID());
                m_Icon.sprite = m_EditorPanel.FindSprite(data.spriteName);
                m_CountLabel.text = m_BlockInfo.GetBlockCount().ToString();
                m_LifetimeLabel.text = m_BlockInfo.GetLifeTime().ToString();
            }
        }

        protected void OnClickButton()
        {
            if (m_BlockInfo == null || m_EditorPanel == null)
            {
                return;
            }

            // Nothing happens until the user has turned on a toggle in the panel.
            EditorPanel.ToggleHandler toggle = m_EditorPanel.GetSelectToggleHandler();
            if (toggle == null)
            {
                return;
            }
            // Toggles beyond the block table's size carry ID 0, so choosing one of them empties
            // this cell.
            m_BlockInfo.SetBlockID(toggle.blockID);

            // The four special block types always get count 1. Any other type takes the panel's
            // ball-count setting; for example, with ball count 5 a normal block gets count 5.
            if (m_BlockInfo.GetBlockType() == BlockType.CLEAR_LINE_H ||
                m_BlockInfo.GetBlockType() == BlockType.BOOM ||
                m_BlockInfo.GetBlockType() == BlockType.CLEAR_LINE_V ||
                m_BlockInfo.GetBlockType() == BlockType.ADD_PROP)
            {
                m_BlockInfo.SetBlockCount(1);
            }
            else
            {
                m_BlockInfo.SetBlockCount(m_EditorPanel.blockCount);
            }
            UpdateUI();
        }
        #endregion

        #region Callbacks
        /// <summary>
        /// Logs which mouse button produced a pointer click, telling left from right by the pointer
        /// id.
        /// </summary>
        public void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.pointerId == PointerInputModule.kMouseLeftId)
            {
                Debug.Log("Left Mouse Clicked.");
            }
            else if (eventData.pointerId == PointerInputModule.kMouseRightId)
            {
                Debug.Log("Right Mouse Clicked.");
            }
        }
        #endregion
    }
}
