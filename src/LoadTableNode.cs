/*
 * A startup step that adds the table module when it begins, then checks on each execute whether
 * that module reports its tables loaded, and finishes once it does.
 */
using UnityEngine;
using Ixberex;

namespace SydaTia.Game
{
	public class LoadTableNode : ExecuteNode
	{
        private TableModule m_TableModule = null;

        public override void OnBegin ()
		{
			Log.i ("ExecuteNode:" + GetType ().Name);

            m_TableModule = GameMgr.S.AddCom<TableModule>();
		}

        public override void OnExecute ()
        {
            isFinish = m_TableModule.isTableLoadFinish;
        }

    }
}
