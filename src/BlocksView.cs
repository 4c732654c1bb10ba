/*
 * Keeps the scene's block objects in step with the BlockInfo list owned by the level's block
 * control. On init it registers itself on the level, builds a grid coordinate system one row
 * taller than the level grid, and listens for new-block and move-down events. For new infos it
 * binds a pooled Block and rescales colors, and on a move it syncs every bound block to its cell.
 * Each frame while the level runs, bound blocks check their hit effect, and on clean every child
 * of the block root has its tweens killed and is recycled.
 */
using System.Collections.Generic;
using DG.Tweening;
using Ixberex;
using UnityEngine;
using Vector2Int = Ixberex.Vector2Int;

namespace SydaTia.Game
{
    public class BlocksView : LevelComponment
    {
        [SerializeField]
        private Vector2 m_ViewSize;

        [SerializeField]
        private Transform m_BlockRoot;

        private GridCoordinateSystem m_GridCoordinateSystem;

        private BlockInfoHandler m_Handler;

        /// <summary>
        /// Fetched from levelControl.blockControl on first use and cached, so it must not be read
        /// before the block control exists.
        /// </summary>
        protected BlockInfoHandler handler
        {
            get
            {
                if (m_Handler == null)
                {
                    m_Handler = levelControl.blockControl.blockInfoHandler;
                }
                return m_Handler;
            }
        }

        protected override void OnLevelComponmentInit()
        {
            levelControl.blockView = this;
            m_GridCoordinateSystem = new GridCoordinateSystem();
            Vector2Int girdSize = levelControl.gridSize;
            // The grid gets one extra row, so cell height is viewSize.y / (gridSize.y + 1); e.g. 9
            // rows on a 10-unit view give 1-unit cells.
            girdSize.y += 1;
            m_GridCoordinateSystem.SetGridAndViewSize(girdSize, m_ViewSize);
            TSingleton<EventSystem>.S.Register(EventID.OnGenerateNewBlock, OnGenerateNewBlock);
            TSingleton<EventSystem>.S.Register(EventID.OnBlockMoveDown, OnBlockMoveDown);
        }

        public override void OnLevelClean()
        {
            int childCount = m_BlockRoot.childCount;
            // Iterating backwards keeps the remaining indices valid if recycling removes a child;
            // tweens are killed first so no running move keeps acting on a pooled object.
            for (int i = childCount - 1; i >= 0; i--)
            {
                m_BlockRoot.GetChild(i).transform.DOKill();
                TMonoSingleton<GameObjectPoolMgr>.S.Recycle(m_BlockRoot.GetChild(i).gameObject);
            }
        }

        public void SyncAllBlockCountLabel()
        {
            List<BlockInfo> list = handler.blockInfoList;
            for (int i = list.Count - 1; i >= 0; i--)
            {
                Block bindBlock = list[i].GetBindBlock();
                if (bindBlock != null)
                {
                    bindBlock.SyncCountLabel();
                }
            }
        }

        public void WeakenBlock(float precent)
        {
            // Walks the Block components under the root rather than the info list; precent is
            // passed unchanged to each WeakCount, and BoostControl uses 0.5.
            Block[] blocks = m_BlockRoot.GetComponentsInChildren<Block>();
            for (int i = 0; i < blocks.Length; i++)
            {
                blocks[i].WeakCount(precent);
            }
        }

        protected void OnGenerateNewBlock(int key, params object[] args)
        {
            List<BlockInfo> list = handler.blockInfoList;
            for (int i = list.Count - 1; i >= 0; i--)
            {
                // Only infos with no bound Block get a new object, so repeated events do not
                // duplicate views.
                if (list[i].GetBindBlock() == null)
                {
                    BindBlock2Info(list[i]);
                }
            }
            AdjustBlockColor();
        }

        protected void AdjustBlockColor()
        {
            // The largest count plus one becomes the divisor for ColorControl.GetBlockColor; e.g.
            // a largest count of 9 sets 10, and an empty board still gives 1.
            TSingleton<ColorControl>.S.maxBlockCount = handler.maxBlockCount + 1;
            List<BlockInfo> list = handler.blockInfoList;
            for (int i = list.Count - 1; i >= 0; i--)
            {
                Block bindBlock = list[i].GetBindBlock();
                if (bindBlock != null)
                {
                    bindBlock.AdjustColor();
                }
            }
        }

        protected void BindBlock2Info(BlockInfo info)
        {
            TDBlock data = TDBlockTable.GetData(info.GetBlockID());
            // Blocks whose ID has no table entry are logged and left unbound, so the next generate
            // event tries them again.
            if (data == null)
            {
                Log.e("Invalid Block ID.");
                return;
            }
            GameObject blockObject = TMonoSingleton<GameObjectPoolMgr>.S.Allocate(data.prefabName);
            Block block = blockObject.GetComponent<Block>();
            info.SetBindBlock(block);
            block.SetBlockInfo(info);
            // Parenting to m_BlockRoot puts the block among the children that OnLevelClean and
            // WeakenBlock walk.
            blockObject.transform.SetParent(m_BlockRoot);
            block.SyncPosition(m_GridCoordinateSystem, false);
        }

        protected void OnBlockMoveDown(int key, params object[] args)
        {
            List<BlockInfo> list = handler.blockInfoList;
            for (int i = list.Count - 1; i >= 0; i--)
            {
                if (list[i].GetBindBlock() != null)
                {
                    list[i].GetBindBlock().SyncPosition(m_GridCoordinateSystem, true);
                }
            }
        }

        protected void Update()
        {
            // Guarded for a null levelControl and for a level that is not running.
            if (levelControl != null)
            {
                if (levelControl.isLevelRunning)
                {
                    List<BlockInfo> list = handler.blockInfoList;
                    for (int i = list.Count - 1; i >= 0; i--)
                    {
                        if (list[i].GetBindBlock() != null)
                        {
                            list[i].GetBindBlock().CheckHitEffect();
                        }
                    }
                }
            }
        }
    }
}
