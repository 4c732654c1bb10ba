/*
 * Tracks the add-ball pickups dropped during a level. AddBallAddProp takes a pickup from the pool,
 * places it at a world position under m_PropRoot and starts its fall to m_BottomY at a speed
 * scaled by the level's speedScale. ApplyAllProps turns every tracked pickup into a ball and
 * OnLevelClean recycles any still tracked; both empty the list, so each pickup is applied or
 * recycled once.
 */
using System.Collections.Generic;
using DG.Tweening;
using Ixberex;
using UnityEngine;

namespace SydaTia.Game
{
    public class PropControl : LevelComponment
    {
        [SerializeField]
        private Transform m_PropRoot;

        [SerializeField]
        private float m_DropSpeed;

        [SerializeField]
        private float m_BottomY;

        [SerializeField]
        private Ease m_DropEase;

        private List<AddBallProp> m_PropsList;

        protected override void OnLevelComponmentInit()
        {
            levelControl.propControl = this;
            m_PropsList = new List<AddBallProp>();
        }

        public override void OnLevelInit()
        {
        }

        public override void OnLevelClean()
        {
            if (m_PropsList.Count != 0)
            {
                for (int i = m_PropsList.Count - 1; i >= 0; i--)
                {
                    TMonoSingleton<GameObjectPoolMgr>.S.Recycle(m_PropsList[i].gameObject);
                }
                m_PropsList.Clear();
            }
        }

        public void AddBallAddProp(Vector3 worldPosition)
        {
            GameObject propObject = TMonoSingleton<GameObjectPoolMgr>.S.Allocate("AddBallProp");
            AddBallProp prop = propObject.GetComponent<AddBallProp>();
            prop.transform.SetParent(m_PropRoot);
            prop.transform.position = worldPosition;
            // The drop speed is multiplied by the level's speed scale, e.g. 5 at scale 2 falls 10
            // units per second.
            prop.Move2BottomEdge(m_BottomY, m_DropSpeed * levelControl.speedScale, m_DropEase);
            m_PropsList.Add(prop);
        }

        public void ApplyAllProps()
        {
            if (m_PropsList.Count != 0)
            {
                for (int i = m_PropsList.Count - 1; i >= 0; i--)
                {
                    // Apply recycles each pickup itself, so the list is only cleared afterwards,
                    // not recycled again.
                    m_PropsList[i].Apply();
                }
                m_PropsList.Clear();
            }
        }
    }
}
