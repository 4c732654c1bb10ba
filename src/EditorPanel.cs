/*
 * Runs a level editor. A list view shows a flat list of block records laid out as rows of a fixed
 * width, and toggles choose which block type a clicked cell receives. Input fields set the grid
 * height, the ball count and the level ID used to save and load. Opening the panel starts an empty
 * list with height 13 and ball count 1 and pauses gameplay; closing resumes it. Index 0 is the
 * top-left cell. Saving turns each index into X and Y with Y counted from the bottom, and loading
 * reverses that mapping.
 */
#region Using Namespace
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Ixberex;
#endregion

namespace SydaTia.Game
{
    public class EditorPanel : AbstractPanel
    {
        #region Inspector Variables 
        [SerializeField]
        protected IUListView m_ListView;

        [SerializeField]
        protected ToggleHandler[] m_BlockToggles;

        [SerializeField]
        protected InputField m_HeightInput;
        [SerializeField]
        protected InputField m_BallCountInput;
        [SerializeField]
        protected InputField m_LevelIDInput;

        [SerializeField]
        protected Button m_ResetButton;
        [SerializeField]
        protected Button m_SaveButton;
        [SerializeField]
        protected Button m_LoadButton;
        [SerializeField]
        protected Button m_CloseButton;

        /// <summary>
        /// Cells per row; loading a level overwrites it with the saved width.
        /// </summary>
        [SerializeField]
        protected int m_Width = 11;
        #endregion

        #region Member Variables

        /// <summary>
        /// Cell count that Build resizes the record list to, normally width times height.
        /// </summary>
        protected int m_TotalCount;
        protected int m_Height;
        protected int m_BallCount;
        protected List<BlockInfo> m_BlockInfos;

        protected IInputter m_KeyCodeTracker;

        protected ToggleHandler m_SelectToggleHandler;
        #endregion

        #region Public Methods
        /// <summary>
        /// Returns null until the user has turned on one of the toggles; cells check for that.
        /// </summary>
        public ToggleHandler GetSelectToggleHandler()
        {
            return m_SelectToggleHandler;
        }

        public int blockCount
        {
            get
            {
                return m_BallCount;
            }
        }
        #endregion

        #region Panel Life Cycle

        protected override void OnUIInit()
        {
            m_ListView.SetCellRenderer(OnCellRenderer);
            m_SaveButton.onClick.AddListener(OnClickSaveButton);
            m_HeightInput.onEndEdit.AddListener(OnHeightInput);
            m_ResetButton.onClick.AddListener(OnClickResetButton);
            m_BallCountInput.onEndEdit.AddListener(OnBallCountInput);
            m_LoadButton.onClick.AddListener(OnClickLoadButton);
            m_CloseButton.onClick.AddListener(OnClickCloseButton);
            InitBlockToggles();
        }

        private void InitBlockToggles()
        {
            for(int i = 0; i < m_BlockToggles.Length; i++)
            {
                // Toggles past the number of table rows get ID 0 and a hidden icon. The others
                // take the table row at the same position.
                if (i >= TDBlockTable.count)
                {
                    m_BlockToggles[i].blockID = 0;
                    UIFinder.Find<Image>(m_BlockToggles[i].toggle.transform, "Icon").enabled = false;
                }
                else
                {
                    TDBlock tableData = TDBlockTable.dataList[i];
                    m_BlockToggles[i].blockID = tableData.id;
                    UIFinder.Find<Image>(m_BlockToggles[i].toggle.transform, "Icon").sprite = FindSprite(tableData.spriteName);
                }

                // Copying the loop index keeps each listener bound to its own toggle instead of
                // the loop variable's final value.
                int index = i;
                m_BlockToggles[i].toggle.onValueChanged.AddListener((isOn) => {
                    if (isOn)
                    {
                        // Only a toggle turning on changes the selection, so turning one off
                        // leaves the last choice in place.
                        m_SelectToggleHandler = m_BlockToggles[index];
                    }
                });
            }
        }

        protected override void OnOpen()
        {
            // A new empty list replaces the old one on every open, and m_TotalCount keeps its
            // previous value until a height is entered or a level is loaded.
            m_BlockInfos = new List<BlockInfo>();
            m_Height = 13;
            m_BallCount = 1;
            GameplayMgr.S.PauseLevel();
        }

        protected override void OnClose()
        {
            GameplayMgr.S.ResumeLevel();
        }
        #endregion

        #region Private Methods
        protected void OnClickResetButton()
        {
            // Clearing before Build means every cell is recreated empty at the current total.
            m_BlockInfos.Clear();
            Build();
        }

        protected void OnClickCloseButton()
        {
            CloseSelfPanel();
        }

        protected void OnClickSaveButton()
        {
            try
            {
                // This parse only validates the ID text; the value is parsed again when the level
                // object is filled in.
                int.Parse(m_LevelIDInput.text);
            }
            catch (System.Exception)
            {
                Ixberex.TSingleton<FloatMessage>.S.ShowMsg("Invalid Level");
                return;
            }

            List<BlockInfo> tempBlockInfo = new List<BlockInfo>();
            // Only records with a positive block ID are written. With width 11 and height 13,
            // index 0 maps to X 0, Y 12 (top-left), and index 142 maps to X 10, Y 0
            // (bottom-right).
            for (int n = m_BlockInfos.Count - 1; n >= 0; n--)
            {
                BlockInfo blockInfo = m_BlockInfos[n];
                if (blockInfo.GetBlockID() > 0)
                {
                    int indexW = n % m_Width;
                    int indexH = m_Height - n / m_Width - 1;
                    blockInfo.SetBlockIndexX(indexW);
                    blockInfo.SetBlockIndexY(indexH);
                    blockInfo.SetLifeTime(m_BlockInfos[n].GetLifeTime());
                    tempBlockInfo.Add(blockInfo);
                }
            }

            LevelInfo data = new LevelInfo();
            data.ballInfo = new BallInfo();
            data.ballInfo.ballCount = m_BallCount;
            data.blocksInfo = new DesignBlockInfoHandler();
            data.blocksInfo.blockInfoList = tempBlockInfo;
            data.blocksInfo.height = m_Height;
            data.blocksInfo.width = m_Width;
            data.levelID = int.Parse(m_LevelIDInput.text);

            string fileName = LevelInfoHelper.GetEditorLevelInfoSavePath(data.levelID);
            Log.i("Save level to file:" + fileName);
            SerializeHelper.SerializeJson(fileName, data, false);
        }

        protected void OnClickLoadButton()
        {
            int level = 0;
            try
            {
                level = int.Parse(m_LevelIDInput.text);
            }
            catch (System.Exception)
            {
                Ixberex.TSingleton<FloatMessage>.S.ShowMsg("Invalid Level");
                return;
            }

            // A null result leaves the current grid and settings untouched.
            LevelInfo data = LevelInfoHelper.LoadEditorLevelInfo(level);
            if(data == null)
            {
                return;
            }
            m_BlockInfos.Clear();
            m_BallCount = data.ballInfo.ballCount;
            m_Width = data.blocksInfo.width;
            m_Height = data.blocksInfo.height;

            m_TotalCount = m_Width * m_Height;

            // Saved records are keyed by their grid coordinates; two saved records with the same
            // key make Add throw.
            Dictionary<int, BlockInfo> temp = new Dictionary<int, BlockInfo>();
            List<BlockInfo> blockinfos = data.blocksInfo.blockInfoList;
            for(int n = blockinfos.Count - 1; n >= 0; n--)
            {
                temp.Add(blockinfos[n].GetKey(), blockinfos[n]);
            }

            // Uses the same index formula as saving. On a grid 11 wide and 13 high, a record saved
            // at X 3, Y 12 returns to index 3. Positions with no saved record get a new empty one.
            for (int n = 0; n < m_TotalCount; n++)
            {
                int indexW = n % m_Width;
                int indexH = m_Height - n / m_Width - 1;
                int key = BlockInfo.GetKey(indexW, indexH);
                BlockInfo info;
                if (!temp.TryGetValue(key, out info))
                {
                    info = new BlockInfo();
                }
                m_BlockInfos.Add(info);
            }

            m_ListView.SetDataCount(m_TotalCount);
        }

        /// <summary>
        /// Writes each record's stored X, Y and block ID into one log entry between marker lines;
        /// it prints stored coordinates, not list indexes.
        /// </summary>
        public void Dump(List<BlockInfo> blocks)
        {
            System.Text.StringBuilder builder = new System.Text.StringBuilder();
            builder.AppendLine("*****************");
            for (int n = 0; n < blocks.Count; n++)
            {
                var info = blocks[n];
                builder.AppendFormat("  [{0}:{1}]:{2}", info.GetBlockIndexX(), info.GetBlockIndexY(), info.GetBlockID());
            }
            builder.AppendLine("*****************");
            Log.i(builder.ToString());
        }

        protected void OnBallCountInput(string msg)
        {
            int count;
            // Non-numeric input is ignored; parsed values are not clamped.
            if (int.TryParse(msg, out count))
            {
                m_BallCount = count;
            }
        }

        protected void OnHeightInput(string msg)
        {
            int height;
            if (!int.TryParse(msg, out height))
            {
                return;
            }
            m_Height = height;
            // Heights under 13 are raised to 13; entering 5 with width 11 builds 13 rows, 143
            // cells in all.
            if(m_Height < 13)
            {
                m_Height = 13;
            }
            int total = m_Height * m_Width;
            if(total == m_Width)
            {
                return;
            }
            m_TotalCount = total;
            if(m_TotalCount < 13)
            {
                m_TotalCount = 13;
            }

            Build();
        }

        protected void Build()
        {
            // Growing inserts empty records at index 0, and shrinking removes them from index 0,
            // so only top rows change. Because Y is counted from the bottom, every kept record
            // keeps its Y. For example, going from 143 to 154 cells adds 11 empty cells in front,
            // and old index 0 (Y 12) becomes index 11, still Y 12.
            if (m_TotalCount > m_BlockInfos.Count)
            {
                for (int n = m_TotalCount - m_BlockInfos.Count; n > 0; n--)
                {
                    m_BlockInfos.Insert(0, new BlockInfo());
                }

            }
            else if (m_TotalCount < m_BlockInfos.Count)
            {
                m_BlockInfos.RemoveRange(0, m_BlockInfos.Count - m_TotalCount);
            }

            m_ListView.SetDataCount(m_TotalCount);
        }
        protected void OnCellRenderer(Transform root, int index)
        {
            // Each bound cell receives the record object at its index, so its edits land in this
            // list.
            root.GetComponent<EditorCell>().SetBlockInfo(this, m_BlockInfos[index]);
        }

        protected void InitKeyCodeTracker()
        {
        }

        void LateUpdate()
        {
            if (m_KeyCodeTracker != null)
            {
                m_KeyCodeTracker.LateUpdate();
            }
        }
        #endregion

        /// <summary>
        /// Serialized pairing of a UI toggle with the block ID it selects; the IDs are filled in
        /// from the block table at init.
        /// </summary>
        [System.Serializable]
        public class ToggleHandler
        {
            public Toggle toggle;
            public int blockID;
        }
    }
}
