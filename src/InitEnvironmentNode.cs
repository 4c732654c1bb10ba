/*
 * A startup step that finishes on its first call: it initializes the resource manager, then the
 * app config, then seeds RandomHelper from the clock.
 */
using UnityEngine;
using Ixberex;

namespace SydaTia.Game
{
	public class InitEnvironmentNode : ExecuteNode
	{
		public override void OnBegin ()
		{
			Log.i ("ExecuteNode:" + GetType ().Name);

            // 初始化ResMgr
            TMonoSingleton<ResMgr>.S.InitResMgr();

            // create app config
            AppConfig.S.InitAppConfig();

            // 初始化随机种子
            RandomHelper.seed = (int)System.DateTime.Now.Ticks;

            // end
            isFinish = true;
		}
	}
}
