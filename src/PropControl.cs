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
                for (int num = m_PropsList.Count - 1; num >= 0; num--)
                {
                    TMonoSingleton<GameObjectPoolMgr>.S.Recycle(m_PropsList[num].gameObject);
                }
                m_PropsList.Clear();
            }
        }

        public void AddBallAddProp(Vector3 worldPosition)
        {
            GameObject gameObject = TMonoSingleton<GameObjectPoolMgr>.S.Allocate("AddBallProp");
            AddBallProp component = gameObject.GetComponent<AddBallProp>();
            component.transform.SetParent(m_PropRoot);
            component.transform.position = worldPosition;
            component.Move2BottomEdge(m_BottomY, m_DropSpeed * levelControl.speedScale, m_DropEase);
            m_PropsList.Add(component);
        }

        public void ApplyAllProps()
        {
            if (m_PropsList.Count != 0)
            {
                for (int num = m_PropsList.Count - 1; num >= 0; num--)
                {
                    m_PropsList[num].Apply();
                }
                m_PropsList.Clear();
            }
        }
    }
}
