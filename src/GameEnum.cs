/*
 * Game-side enumerations: the progress states of an achievement, the identifiers of UI panels and
 * keys for tunable constants, all numbered by declaration order unless a value is set.
 */
using UnityEngine;

namespace SydaTia.Game
{
    /// <summary>
    /// Values run from 0 to 4 in declaration order, so inserting a state shifts every later value
    /// and any number already stored.
    /// </summary>
    public enum AchievementState
    {
        NONE,                       //初始化
        TRACKING,                   //跟踪
        COMPLATE,                   //完成
        FINISH,                     //领取
        ALL_FINISH,                 //完成所有
    }

	public enum UIID
	{
		/// <summary>
		/// Numbering starts at 0 and each later panel takes the next integer, ending at WheelPanel
		/// = 28.
		/// </summary>
		HomePanel = 0,
	    GamePanel,
	    PausePanel,
	    LogoPanel,
	    DebugPanel,
	    HelpPanel,
	    WatchAdPanel,
	    ThemePanel,
	    AchievementPanel,
	    WorldUIPanel,
	    GoldFloatPanel,
	    RatePanel,
	    ExitPanel,
	    GiveUpLevelPanel,
	    AchievementUnlockPanel,
	    ScoreBoardPanel,
	    RankListPanel,
	    GiftCongratsPanel,
	    BeyondUserTipsPanel,
	    DailySignPanel,
	    ShopPanel,
	    GameOverBasePanel,          //GameOver基础面板
	    RevivePanel,                // 复活面板
	    GameOverInfoPanel,          // GameOver信息面板
	    EditorPanel,                // 编辑器
	    LevelCompletePanel,         //关卡完成面板
	    SignPanel,                  //每日签到面板
	    UnLockLevelPanel,           //解锁关卡
        WheelPanel,  //幸运大转盘
    }


    public enum ConstType
    {
        /// <summary>
        /// MAX_TYPE_COUNT takes 0 and Max takes 10, which equals the number of members declared
        /// before it.
        /// </summary>
        MAX_TYPE_COUNT,
        MIN_GENERATE_TIME,                  //生成方块的最小时间间隔
        BOARD_SIZE_X,                       //面板大小X
        BOARD_SIZE_Y,                       //面板大小Y
        SOUND_DEFAULT_BUTTON,               //默认按钮音效
        SOUND_CLICK_RIGHT,                  //点击正确音效
        SOUND_CLICK_WRONG,                  //点错音效
        SOUND_WIN,                          //胜利音效
        SOUND_FAILED,                       //失败音效
        REWARD_GOLD_COUNT,                  //金币数量
        Max,
    }
}
