/*
 * Shows or hides a badge image by calling a predicate supplied by the caller whenever either of
 * two events fires. StartChecker first drops any earlier subscriptions, converts both event values
 * to ints, runs the predicate once straight away, and then subscribes; OnDestroy unsubscribes.
 * With no predicate the badge stays hidden.
 */
using System;
using UnityEngine;
using Ixberex;
using UnityEngine.UI;

namespace SydaTia.Game
{
    /// <summary>
    /// 红点
    /// </summary>
    public class RedPoint : MonoBehaviour
    {
        /// <summary>
        /// Returns true when the badge should be visible.
        /// </summary>
        public delegate bool RedPointChecker();

        [SerializeField]
        private Image m_RedPoint;
        private int m_EnableEventID;
        private int m_DisableEventID;

        private RedPointChecker m_Checker;

        public void StartChecker<T>(T enableEvent, T disableEvent, RedPointChecker checker)
            where T : IConvertible
        {
            // Lets StartChecker be called again with new events without leaving the old
            // subscriptions behind.
            UnRegisterEvent();

            if (m_RedPoint == null)
            {
                m_RedPoint = GetComponent<Image>();
            }

            // Any IConvertible works here; for an enum member whose value is 5, the event id is 5.
            m_EnableEventID = enableEvent.ToInt32(null);
            m_DisableEventID = disableEvent.ToInt32(null);
            m_Checker = checker;

            UpdateUI();
            TSingleton<EventSystem>.S.Register<int>(m_EnableEventID, OnEventCallback);
            TSingleton<EventSystem>.S.Register<int>(m_DisableEventID, OnEventCallback);
        }

        protected void OnDestroy()
        {
            UnRegisterEvent();
        }

        private void UnRegisterEvent()
        {
            // An id of zero or less is treated as never registered and is skipped.
            if (m_EnableEventID > 0)
            {
                TSingleton<EventSystem>.S.UnRegister<int>(m_EnableEventID, OnEventCallback);
            }
            if (m_DisableEventID > 0)
            {
                TSingleton<EventSystem>.S.UnRegister<int>(m_DisableEventID, OnEventCallback);
            }
            
        }

        private void UpdateUI()
        {
            if (m_Checker == null)
            {
                m_RedPoint.enabled = false;
                return;
            }
            m_RedPoint.enabled = m_Checker();
        }

        private void OnEventCallback(int key, params object[] args)
        {
            UpdateUI();
        }
    }

}
