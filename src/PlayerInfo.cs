/*
 * Holds the saved player data: item counts, per-level star counts and the chosen ball ID. Changes
 * are reported to PlayerInfoMgr's shared dirty recorder. That recorder is registered on this
 * object in the constructor and on both stores once loading finishes.
 */
using Ixberex;

namespace SydaTia.Game
{
    public class PlayerInfo : IDataClass
    {
        /// <summary>
        /// 城堡数据库
        /// </summary>
        public ItemPairHandler itemDB;

        /// <summary>
        /// 关卡星级记录
        /// </summary>
        public ItemPairHandler levelStarDB;

        public int ballID = 0;


        public PlayerInfo()
        {
            //注册文件修改监听器
            SetDirtyRecorder(PlayerInfoMgr.dataDirtyRecorder);
        }

        public override void InitWithEmptyData()
        {
            itemDB = new ItemPairHandler();
            levelStarDB = new ItemPairHandler();
        }

        public override void OnDataLoadFinish()
        {
            // Stores read back from save data need the recorder attached again, so that later
            // changes inside them mark the data dirty.
            itemDB.SetDirtyRecorder(PlayerInfoMgr.dataDirtyRecorder);
            levelStarDB.SetDirtyRecorder(PlayerInfoMgr.dataDirtyRecorder);
        }

        public void ResetData()
        {
            //重置文件修改监听器 避免在InitWithEmptyData时被置为脏数据
            itemDB.ResetDataDirty();
            levelStarDB.ResetDataDirty();

            // Replaces both stores with new empty ones. The ball ID is left as it was.
            InitWithEmptyData();
        }

        public int GetBallID()
        {
            return ballID;
        }

        public void SetBallID(int id)
        {
            ballID = id;
            // Flags the record as changed through the shared recorder, since ballID is a plain
            // field.
            SetDataDirty();
        }

        #region itemDB 

        public ItemPair GetItemPair(int itemID)
        {
            return itemDB.GetItemPair(itemID);
        }

        /// <summary>
        /// 获取某个道具的数量
        /// </summary>
        /// <returns></returns>
        public int GetItemCount(int itemID)
        {
            return itemDB.GetItemCount(itemID);
        }

        public void AddItemCount(int itemID, int count)
        {
            itemDB.AddItemCount(itemID, count);

            // Listeners on the item event system receive the changed item ID, and a diamond change
            // also raises the global diamond update event.
            PlayerInfoMgr.itemEventSystem.Send<int>(itemID);

            if (itemID == PlayerInfoMgr.DIAMOND_ID)
            {
                TSingleton<EventSystem>.S.Send(EventID.OnDiamondCountUpdate);
            }
        }

        #endregion

        #region levelStarDB

        public ItemPair GetLevelStarPair(int level)
        {
            return levelStarDB.GetItemPair(level);
        }

        public int GetLevelStarCount(int level)
        {
            return levelStarDB.GetItemCount(level);

        }

        public void AddLevelStar(int levelId, int star)
        {
            // Adds to the stored value rather than setting it, so PlayerInfoMgr.SetLevelStarCount
            // passes in only the increase.
            levelStarDB.AddItemCount(levelId, star);
        }

        #endregion
    }
}
