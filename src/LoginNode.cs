/*
 * Logs its own name and finishes on its first execute, with no other work.
 */
using UnityEngine;
using Ixberex;

namespace SydaTia.Game
{
	public class LoginNode : ExecuteNode
	{
		public override void OnExecute ()
		{
			Log.i ("ExecuteNode:" + GetType ().Name);

            isFinish = true;
        }
    }
}
