using System;
using System.Collections.Generic;
using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// Runs its nodes (filled by InitExechuteContainer through Append) one after another, one
    /// step a frame: the first frame of a node calls its OnBegin, each later frame its OnExecute,
    /// until the node reports isFinish; the next node begins on the following frame. After the
    /// last node the finish callback given to StartProcess runs. A node that throws stops the
    /// process.
    /// </summary>
    public class AbstractStartProcess : MonoBehaviour
    {
        private readonly List<ExecuteNode> m_NodeList = new List<ExecuteNode>();
        private int m_CurrentIndex;
        private bool m_CurrentBegun;
        private bool m_IsRunning;
        private Action m_OnFinish;

        /// <summary>
        /// Fills the node list anew and starts from its first node at the next Update.
        /// </summary>
        public void StartProcess(Action onFinish)
        {
            m_NodeList.Clear();
            InitExechuteContainer();

            m_OnFinish = onFinish;
            m_CurrentIndex = 0;
            m_CurrentBegun = false;
            m_IsRunning = true;
        }

        protected virtual void InitExechuteContainer()
        {
        }

        protected void Append(ExecuteNode node)
        {
            if (node == null)
            {
                Log.w("StartProcess: null node ignored");
                return;
            }

            m_NodeList.Add(node);
        }

        private void Update()
        {
            if (!m_IsRunning)
            {
                return;
            }

            if (m_CurrentIndex >= m_NodeList.Count)
            {
                FinishProcess();
                return;
            }

            ExecuteNode node = m_NodeList[m_CurrentIndex];
            try
            {
                if (!m_CurrentBegun)
                {
                    m_CurrentBegun = true;
                    node.OnBegin();
                }
                else
                {
                    node.OnExecute();
                }
            }
            catch (Exception e)
            {
                m_IsRunning = false;
                Log.e("StartProcess: " + node.GetType().Name + " failed, process stopped: " + e);
                return;
            }

            if (!node.isFinish)
            {
                return;
            }

            Log.i("StartProcess: " + node.GetType().Name + " finished");
            ++m_CurrentIndex;
            m_CurrentBegun = false;

            if (m_CurrentIndex >= m_NodeList.Count)
            {
                FinishProcess();
            }
        }

        private void FinishProcess()
        {
            m_IsRunning = false;
            Action onFinish = m_OnFinish;
            m_OnFinish = null;
            if (onFinish != null)
            {
                onFinish();
            }
        }
    }
}
