/*
 * Registers UI panels with UIDataTable. Each panel ID is mapped to a prefab path under a shared
 * prefix, along with a flag and a sort order. RegisterStaticPanel is a static call that registers
 * only the logo panel, with AB mode off. When the module awakes, it switches AB mode on and
 * registers the engine, SDK and game panels.
 */
using Ixberex;

namespace SydaTia.Game
{
    public class UIDataModule : AbstractModule
	{
        /// <summary>
        /// 注冊静态面板 预制资源 不随SDK下载
        /// </summary>
        public static void RegisterStaticPanel()
        {
            InitUIPath();
            UIDataTable.SetABMode(false);
            // The logo panel is the only panel registered while AB mode is off. Every panel in
            // RegisterAllPanel is added after AB mode is switched on.
            UIDataTable.AddPanelData(UIID.LogoPanel, null, "LogoPanel/LogoPanel", true, (int)PanelOrder.NONE);
        }

        protected override void OnComAwake ()
        {
            // InitUIPath runs here as well, so the prefixes are set even if RegisterStaticPanel
            // was never called.
            InitUIPath();
            RegisterAllPanel();
		}

        private static void InitUIPath()
        {
            // The {0} slot takes each panel's relative path. For example, Common/MsgBoxPanel sits
            // under Resources/UI/Panels/Common/MsgBoxPanel.
            PanelData.PREFIX_PATH = "Resources/UI/Panels/{0}";
            PageData.PREFIX_PATH = "Resources/UI/Panels/{0}";
        }

        private void RegisterAllPanel()
        {
            UIDataTable.SetABMode(true);
            // Engine panels for messages, dialogs, guide overlays, masks and the fade transition.
            // The guide overlays use NONE order and the rest use COMMON.
            UIDataTable.AddPanelData(EngineUI.FloatMessagePanel, null, "Common/FloatMessagePanel", true, (int)PanelOrder.COMMON);
            UIDataTable.AddPanelData(EngineUI.MsgBoxPanel, null, "Common/MsgBoxPanel", true, (int)PanelOrder.COMMON);
            UIDataTable.AddPanelData(EngineUI.HighlightMaskPanel, null, "Guide/HighlightMaskPanel", true, (int)PanelOrder.NONE);
            UIDataTable.AddPanelData(EngineUI.GuideHandPanel, null, "Guide/GuideHandPanel", true, (int)PanelOrder.NONE);
            UIDataTable.AddPanelData(EngineUI.MaskPanel, null, "Common/MaskPanel", true, (int)PanelOrder.COMMON);
            UIDataTable.AddPanelData(EngineUI.ColorFadeTransition, null, "Common/ColorFadeTransition", true, (int)PanelOrder.COMMON);
            // SDK panels for ad and Facebook testing, login and ranking. AdDisplayer is the only
            // panel in this module registered with the fourth argument false.
            UIDataTable.AddPanelData(SDKUI.AdTestPanel, null, "Common/AdTestPanel", true, (int)PanelOrder.NONE);
            UIDataTable.AddPanelData(SDKUI.NativeBannerTestPanel, null, "Common/NativeBannerTestPanel", true, (int)PanelOrder.NONE);
            UIDataTable.AddPanelData(SDKUI.AdDisplayer, null, "Common/AdDisplayer", false, (int)PanelOrder.COMMON);
            UIDataTable.AddPanelData(SDKUI.FBTestPanel, null, "Common/FBTestPanel", true, (int)PanelOrder.NONE);
            UIDataTable.AddPanelData(SDKUI.FBLoginPanel, null, "Facebook/FBLoginPanel", true, (int)PanelOrder.NONE);
            UIDataTable.AddPanelData(SDKUI.FBLogoutPanel, null, "Facebook/FBLogoutPanel", true, (int)PanelOrder.NONE);
            UIDataTable.AddPanelData(SDKUI.FBPlayerInfoPanel, null, "Facebook/FBPlayerInfoPanel", true, (int)PanelOrder.NONE);
            UIDataTable.AddPanelData(SDKUI.FBRankPanel, null, "Facebook/FBRankPanel", true, (int)PanelOrder.NONE);


            // Game panels live under GamePanel/, and WorldUIPanel is the only one of them in
            // COMMON order.
            UIDataTable.AddPanelData(UIID.HomePanel, null, "GamePanel/HomePanel", true, (int)PanelOrder.NONE);
			UIDataTable.AddPanelData(UIID.GamePanel, null, "GamePanel/GamePanel", true, (int)PanelOrder.NONE);
			UIDataTable.AddPanelData(UIID.PausePanel, null, "GamePanel/PausePanel", true, (int)PanelOrder.NONE);
            UIDataTable.AddPanelData(UIID.GameOverBasePanel, null, "GamePanel/GameOverBasePanel", true, (int)PanelOrder.NONE);
            UIDataTable.AddPanelData(UIID.GameOverInfoPanel, null, "GamePanel/GameOverInfoPanel", true, (int)PanelOrder.NONE);
            UIDataTable.AddPanelData(UIID.RevivePanel, null, "GamePanel/RevivePanel", true, (int)PanelOrder.NONE);
            UIDataTable.AddPanelData(UIID.WorldUIPanel, null, "GamePanel/WorldUIPanel", true, (int)PanelOrder.COMMON);
            UIDataTable.AddPanelData(UIID.ShopPanel, null, "GamePanel/ShopPanel", true, (int)PanelOrder.NONE);
            UIDataTable.AddPanelData(UIID.EditorPanel, null, "GamePanel/EditorPanel", true, (int)PanelOrder.NONE);
            UIDataTable.AddPanelData(UIID.LevelCompletePanel, null, "GamePanel/LevelCompletePanel", true, (int)PanelOrder.NONE);
            UIDataTable.AddPanelData(UIID.SignPanel, null, "GamePanel/SignPanel", true, (int)PanelOrder.NONE);
            UIDataTable.AddPanelData(UIID.UnLockLevelPanel, null, "GamePanel/UnlockLevelPanel", true, (int)PanelOrder.NONE);
            UIDataTable.AddPanelData(UIID.RatePanel, null, "GamePanel/RatePanel", true, (int)PanelOrder.NONE);
            UIDataTable.AddPanelData(UIID.WheelPanel, null, "GamePanel/WheelPanel", true, (int)PanelOrder.NONE);
            UIDataTable.AddPanelData(UIID.GiveUpLevelPanel, null, "GamePanel/GiveUpLevelPanel", true, (int)PanelOrder.NONE);
            UIDataTable.AddPanelData(UIID.GiftCongratsPanel, null, "GamePanel/GiftCongratsPanel", true, (int)PanelOrder.NONE);
            UIDataTable.AddPanelData(UIID.BeyondUserTipsPanel, null, "GamePanel/BeyondUserTipsPanel", true, (int)PanelOrder.NONE);
            UIDataTable.AddPanelData(UIID.AchievementUnlockPanel, null, "GamePanel/AchievementUnlockPanel", true, (int)PanelOrder.NONE);
            // EngineUI.RatePanel and UIID.RatePanel both point to the same GamePanel/RatePanel
            // prefab.
            UIDataTable.AddPanelData(EngineUI.RatePanel, null, "GamePanel/RatePanel", true, (int)PanelOrder.NONE);
        }
    }
}
