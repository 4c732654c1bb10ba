using System.Collections.Generic;

namespace Ixberex
{
    /// <summary>
    /// A saved list of id/count pairs. The list is a public field, so LitJson saves and loads it;
    /// the recorder that hears about changes is private and attached again after loading.
    /// </summary>
    public class ItemPairHandler
    {
        public List<ItemPair> itemList = new List<ItemPair>();

        private DataDirtyRecorder m_DirtyRecorder;

        /// <summary>
        /// The pair for id, or null when the id was never added.
        /// </summary>
        public ItemPair GetItemPair(int id)
        {
            if (itemList == null)
            {
                return null;
            }

            for (int i = 0; i < itemList.Count; i++)
            {
                if (itemList[i] != null && itemList[i].id == id)
                {
                    return itemList[i];
                }
            }

            return null;
        }

        /// <summary>
        /// 0 for an id that was never added.
        /// </summary>
        public int GetItemCount(int id)
        {
            ItemPair pair = GetItemPair(id);
            if (pair == null)
            {
                return 0;
            }
            return pair.count;
        }

        /// <summary>
        /// Adds count (negative to take away) to the pair for id, creating it at 0 first, and
        /// reports the change.
        /// </summary>
        public void AddItemCount(int id, int count)
        {
            if (itemList == null)
            {
                itemList = new List<ItemPair>();
            }

            ItemPair pair = GetItemPair(id);
            if (pair == null)
            {
                pair = new ItemPair(id, 0);
                itemList.Add(pair);
            }

            pair.count += count;

            if (m_DirtyRecorder != null)
            {
                m_DirtyRecorder.SetDirty();
            }
        }

        public void SetDirtyRecorder(DataDirtyRecorder recorder)
        {
            m_DirtyRecorder = recorder;
        }

        /// <summary>
        /// Detaches the recorder, so later changes to this handler are no longer reported.
        /// </summary>
        public void ResetDataDirty()
        {
            m_DirtyRecorder = null;
        }
    }
}
