/*
 * A startup step that, in one call, creates the game's modules and singletons in a fixed order,
 * keeps the gift, database and player-info objects on GameMgr, and then marks itself finished.
 */
using UnityEngine;
using Ixberex;

namespace SydaTia.Game
{
	public class InitModuleNode : ExecuteNode
	{
		public override void OnBegin ()
		{
			Log.i ("ExecuteNode:" + GetType ().Name);

            TSingleton<AdsMgr>.S.InitAllAdData();
            GameMgr.S.AddCom<UIDataModule>();
            GameMgr.S.AddCom<InputModule>();
            GameMgr.S.giftModule = GameMgr.S.AddCom<GiftModule>();
            GameMgr.S.databaseModule = GameMgr.S.AddCom<DatabaseModule>();
            // PlayerInfoMgr is built directly rather than added as a component, and its
            // constructor at once loads saved data, applies first-run defaults and turns on
            // auto-save.
            GameMgr.S.playerInfoMgr = new PlayerInfoMgr();
            GameMgr.S.AddCom<CommonResModule>();
            GameMgr.S.AddCom<GuideModule>();
            TSingleton<AchievementModule>.S.Init();
            GameMgr.S.AddCom<GameplayMgr>();
            TSingleton<SocialModule>.S.InitSocialModule();
            TSingleton<SignSystem>.S.InitSignSystem();
            TSingleton<PurchaseModule>.S.Init();
            isFinish = true;
		}
	}
}
