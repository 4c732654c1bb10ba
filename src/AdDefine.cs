/*
 * Holds the string keys shared by ad and analytics calls: placement IDs passed to the ad
 * displayer, tags naming the panel that shows an ad, and custom event names for analytics. The
 * fields are static but not readonly, so any code can reassign them at runtime.
 */
namespace SydaTia.Game
{
	public class AdDefine
	{
		/// <summary>
		/// Placement IDs; BoostControl passes AD_PLACEMENT_MAIN_INTER to SetPlacementID.
		/// </summary>
		public static string AD_PLACEMENT_UNLOCKLEVEL_REWARD  = "UnLockLevelReward";

		public static string AD_PLACEMENT_LEVELSUCCDOUBLE_REWARD  = "LevelSuccDoubleReward";

		public static string AD_PLACEMENT_SIGNDOUBLE_REWARD = "SignReward";

		public static string AD_PLACEMENT_PAUSE_INTER = "PauseInter";

		public static string AD_PLACEMENT_GAMEOVER_REWARD = "GameOverReward";

		public static string AD_PLACEMENT_MAIN_INTER = "MainInter";

		public static string AD_PLACEMENT_MAIM_BANNER = "MainBanner";

		public static string AD_PLACEMENT_WHEEL_REWARD = "WheelReward";

		public static string AD_TAG_LEVELCOMPLETE_DOUBLE = "LevelCompleteDouble";

		public static string AD_TAG_UNLOCKLEVELPANEL = "UnLockLevelPanel";

		public static string AD_TAG_SIGNPANEL = "SignPanel";

		public static string AD_TAG_PAUSEPANEL = "PausePanel";

		public static string AD_TAG_GAMEOVER = "GameOverReward";

		public static string AD_TAG_LEVELCOMPLETEPANEL = "LevelCompletePanel";

		public static string AD_TAG_WHEELPANEL = "WheelPanel";

		/// <summary>
		/// Analytics event names; BoostControl sends DATA_USE_BOOST together with the boost's
		/// function name.
		/// </summary>
		public static string DATA_CHECK_FACE_ISREADY = "CheckFaceReady";

		public static string DATA_USE_BOOST = "UseBoost";

		public static string DATA_OPEN_SIGNPANEL = "OpenSign";

		public static string DATA_OPEN_RATE = "OpenRatePanel";

		public static string DATA_5STAR_RATE = "FiveStarRate";
	}
}
