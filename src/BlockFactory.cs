/*
 * Loads every block prefab listed in the block table, plus the add-ball prop, into the shared
 * object pool. It then hands out pooled skill blocks chosen at random by name. InitPool must run
 * before GetRandomSkillBlock, because InitPool creates both the loader and the skill name list.
 */
using System.Collections.Generic;
using UnityEngine;
using Ixberex;

namespace SydaTia.Game
{
    public class BlockFactory : TSingleton<BlockFactory>
    {
        private ResLoader m_ResLoader;

        /// <summary>
        /// Holds the names of the pooled prefabs that were registered with isSkill true.
        /// GetRandomSkillBlock picks only from this list.
        /// </summary>
        private List<string> m_SkillNameArray;

        public BlockFactory()
            : base()
        {
        }

        public void InitPool()
        {
            m_ResLoader = ResLoader.Allocate("BlockFactory");

            m_SkillNameArray = new List<string>();
            List<TDBlock> dataList = TDBlockTable.dataList;
            for (int i = 0; i < dataList.Count; i++)
            {
                AddPool(dataList[i].prefabName, false);
            }

            AddPool("AddBallProp", false);
        }

        /// <summary>
        /// Loads the prefab synchronously and registers a pool under the same name. The name also
        /// goes into the skill list only when isSkill is true.
        /// </summary>
        private void AddPool(string name, bool isSkill = true)
        {
            GameObject prefab = m_ResLoader.LoadSync(name) as GameObject;
            TMonoSingleton<GameObjectPoolMgr>.S.AddPool(name, prefab, 10, 1);

            if (isSkill)
            {
                m_SkillNameArray.Add(name);
            }
        }

        public SkillBlock GetRandomSkillBlock()
        {
            int index = RandomHelper.Range(0, m_SkillNameArray.Count);
            string name = m_SkillNameArray[index];

            // The object is allocated from the pool by the same name it was registered under in
            // AddPool, so the two names must match.
            GameObject go = TMonoSingleton<GameObjectPoolMgr>.S.Allocate(name);
            return go.GetComponent<SkillBlock>();
        }
    }
}
