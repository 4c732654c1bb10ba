/*
 * Drives the game through GameRunner to check the Home screen's settings features and which of
 * them persist across game.Restart(). Each test opens its own GameRunner in a using block and
 * changes state through clicks, direct manager calls or field writes. It then reads results back
 * from private UI fields, singleton managers and PlayerPrefs. The private helpers do the recurring
 * reflection work, such as reading the audio clip cache, capturing console output and writing a
 * private field anywhere in a class hierarchy. Several checks come after game.Frames(1) because
 * the changes under test only show once a frame has passed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Ixberex;
using Ixberex.Plugin;
using SydaTia.Game;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace SydaTia.Tests
{
    /// <summary>
    /// Jobs 4, 5, 18, 19 and 21: the sound switch, rating, achievements, day and night mode, and
    /// the saves that survive a restart.
    /// </summary>
    public class HomeSettingsTests
    {
        /// <summary>
        /// Called again after every restart or navigation instead of keeping one reference, so each
        /// check reads whichever HomePanel is current at that moment.
        /// </summary>
        private static HomePanel Home(GameRunner game)
        {
            return game.Panel<HomePanel>(UIID.HomePanel);
        }

        /// <summary>The sounds AudioMgr has played in this run (it loads a clip on its first play).</summary>
        private static ICollection<string> PlayedSounds()
        {
            // A key appears only on a sound's first play, so an empty key set means nothing has
            // played in this run, and a key such as "click" means that sound played at least once.
            return GameRunner.Field<Dictionary<string, AudioClip>>(AudioMgr.S, "m_ClipMap").Keys;
        }

        private static string Logged(Action action)
        {
            // Kept so the finally block can put the original writer back; if the StringWriter
            // stayed installed, later console output would never reach the real console.
            TextWriter console = Console.Out;
            StringWriter log = new StringWriter();
            Console.SetOut(log);
            try
            {
                // Whatever the action writes through Console, such as a store URL or share text,
                // lands in log; an exception from the action still propagates, but only after the
                // console is restored.
                action();
            }
            finally
            {
                Console.SetOut(console);
            }
            return log.ToString();
        }

        private static void SetField(object owner, string name, object value)
        {
            // Walks from the runtime type up through BaseType, checking one level at a time,
            // because GetField on a derived type does not return private fields declared by its
            // base classes. The field must exist somewhere in the chain, since the loop ends only
            // by finding it.
            for (Type t = owner.GetType(); ; t = t.BaseType)
            {
                FieldInfo field = t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
                if (field != null)
                {
                    field.SetValue(owner, value);
                    return;
                }
            }
        }

        [Fact]
        public void Sound_HomeToggleTurnsItOff_KeptAfterRestart_PauseTurnsItOn_PlaysOnlyWhileOn()
        {
            using (var game = new GameRunner())
            {
                Toggle toggle = GameRunner.Field<Toggle>(Home(game), "m_SoundToggle");
                // The toggle starts on in a fresh run. Switching it off must clear AudioMgr's flag
                // at once, and the empty clip cache afterwards shows that the shop click and Back
                // played nothing.
                Assert.True(toggle.isOn);
                toggle.isOn = false;
                Assert.False(AudioMgr.S.isSoundEnable);
                game.Click(Home(game), "m_ShopButton");
                game.Back();
                Assert.Empty(PlayedSounds());

                // After the restart the off setting is read back. The pause panel then shows only
                // its off button, and clicking that button turns sound on, swaps which button is
                // active and still plays nothing.
                game.Restart();
                Assert.False(GameRunner.Field<Toggle>(Home(game), "m_SoundToggle").isOn);
                Assert.False(AudioMgr.S.isSoundEnable);
                game.Click(Home(game), "m_EndlessButton");
                game.Click(game.Panel<GamePanel>(UIID.GamePanel), "m_PauseButton");
                PausePanel pause = game.Panel<PausePanel>(UIID.PausePanel);
                Assert.False(GameRunner.Field<Button>(pause, "m_SoundOnButton").gameObject.activeSelf);
                game.Click(pause, "m_SoundOffButton");
                Assert.True(AudioMgr.S.isSoundEnable);
                Assert.True(GameRunner.Field<Button>(pause, "m_SoundOnButton").gameObject.activeSelf);
                Assert.False(GameRunner.Field<Button>(pause, "m_SoundOffButton").gameObject.activeSelf);
                Assert.Empty(PlayedSounds());

                // Leaving through the pause menu must show the Home toggle on again, and the next
                // shop click is the first one that loads the "click" clip.
                game.Click(pause, "m_MenuButton");
                Assert.True(GameRunner.Field<Toggle>(Home(game), "m_SoundToggle").isOn);
                game.Click(Home(game), "m_ShopButton");
                Assert.Contains("click", PlayedSounds());
            }
        }

        [Fact]
        public void Rating_LikeOpensTheStorePage_RatePanelOkRecords_CancelAndBackClose()
        {
            using (var game = new GameRunner())
            {
                string storePage = SocialMgr.S.GetMarketDetailPageURL();
                // The Like button writes the store page to the console, so the captured output is
                // matched against SocialMgr's URL rather than a fixed string.
                Assert.Contains(storePage, Logged(() => game.Click(Home(game), "m_LikeButton")));

                // Both rate handlers open the rate panel. No closes it, and Back closes it while
                // leaving Home open; in both cases HasRate stays 0, so neither refusal is
                // recorded.
                new RateHandler_Editor().RequestReview();
                game.Click(UIMgr.S.FindPanel(EngineUI.RatePanel), "m_NoButton");
                Assert.Null(UIMgr.S.FindPanel(EngineUI.RatePanel));

                new RateHandler_Android().RequestReview();
                game.Back();
                Assert.Null(UIMgr.S.FindPanel(EngineUI.RatePanel));
                Assert.NotNull(Home(game));
                Assert.Equal(0, GameMgr.S.databaseModule.HasRate);

                new RateHandler_Editor().RequestReview();
                // OK both logs the store page and sets HasRate, and reading 1 after game.Restart()
                // shows that the choice is saved, not only held in memory.
                Assert.Contains(storePage, Logged(() => game.Click(UIMgr.S.FindPanel(EngineUI.RatePanel), "m_OKButton")));
                Assert.Null(UIMgr.S.FindPanel(EngineUI.RatePanel));
                game.Restart();
                Assert.Equal(1, GameMgr.S.databaseModule.HasRate);
            }
        }

        [Fact]
        public void Achievement_ShareOfTheRecordCompletesIt_UnlockPanelShowsItsName_ClaimRewardsOnce()
        {
            using (var game = new GameRunner())
            {
                // The share text is built from highScore, so 4321 fixes the exact message. One
                // frame later the share count is 1 and the unlock panel names the achievement.
                GameMgr.S.databaseModule.highScore.value = 4321;
                Assert.Contains("Share:I just set a new record of 4321!", Logged(() => GameplayMgr.S.ShareNewRecord2Social()));
                game.Frames(1);
                Assert.Equal(1, SocialMgr.S.GetShareTime());
                AchievementUnlockPanel panel = game.Panel<AchievementUnlockPanel>(UIID.AchievementUnlockPanel);
                Assert.Equal("Achievement unlocked: First Share", GameRunner.Field<Text>(panel, "m_MessageLabel").text);

                AbstractAchievementProcess process = AchievementModule.S.GetProcessByType(1);
                // The share must leave this achievement COMPLATE. It is claimed twice, yet the
                // balance must rise by rewardNum only once; the first claim moves it to FINISH and
                // the process's next achievement becomes TRACKING.
                TDAchievement first = process.GetFirstActiveAchievement();
                Assert.Equal(AchievementState.COMPLATE, first.state);
                Assert.True(AchievementModule.S.CheckHasFinishAbleAchievement());
                int diamonds = PlayerInfoMgr.GetDiamondCount();
                process.GetAchievementReward(first);
                process.GetAchievementReward(first);
                Assert.Equal(diamonds + first.rewardNum, PlayerInfoMgr.GetDiamondCount());
                Assert.Equal(AchievementState.FINISH, first.state);
                Assert.Equal(AchievementState.TRACKING, process.GetFirstActiveAchievement().state);

                game.Click(panel, "m_CloseButton");
                Assert.Null(game.Panel<AchievementUnlockPanel>(UIID.AchievementUnlockPanel));
            }
        }

        [Fact]
        public void DayNight_SwitchIsSavedAndAnnounced_HandlerLoadsTheMatchingArt_LabelsTakeTheColour()
        {
            using (var game = new GameRunner())
            {
                DatabaseModule database = GameMgr.S.databaseModule;
                WorldUIPanel world = game.Panel<WorldUIPanel>(UIID.WorldUIPanel);
                Text ballLabel = GameRunner.Field<BallTextHandler>(world, "m_BallText").text;
                // A fresh run starts in night mode, and the ball label already carries the night
                // colour.
                Assert.True(database.isNightMode);
                Assert.Equal(Define.nightColor, ballLabel.color);

                // Builds a standalone background carrying the handler, and fills the handler's
                // private resource names and renderer through SetField.
                GameObject background = new GameObject("Background");
                SpriteRenderer renderer = background.AddComponent<SpriteRenderer>();
                NightModeSpriteRenderHandler handler = background.AddComponent<NightModeSpriteRenderHandler>();
                SetField(handler, "m_NightModeRes", "bg_night");
                SetField(handler, "m_DayModeRes", "bg_day");
                SetField(handler, "m_Renderer", renderer);

                database.isNightMode = false;
                game.Frames(1);
                // Each GetInt default is the opposite of the expected value (1 here, 0 below), so
                // the check fails if the key was never written instead of passing on the default.
                Assert.Equal(0, PlayerPrefs.GetInt("day_mode", 1));
                Assert.Equal("bg_day", renderer.sprite.name);
                Assert.Equal(Define.dayColor, ballLabel.color);
                // A score text created after the switch must take the day score colour too, not
                // only the labels that existed before it.
                Text scoreLabel = world.AllocateScoreText(background.transform, 5).GetComponent<Text>();
                Assert.Equal(Define.dayScoreColor, scoreLabel.color);

                database.isNightMode = true;
                game.Frames(1);
                Assert.Equal(1, PlayerPrefs.GetInt("day_mode", 0));
                Assert.Equal("bg_night", renderer.sprite.name);
                Assert.Equal(Define.nightColor, ballLabel.color);
            }
        }

        [Fact]
        public void Saves_ItemsStarsBallHighScoreAndMaxLevel_SurviveARestart()
        {
            using (var game = new GameRunner())
            {
                TDBall ball = TDBallTable.dataList[1];
                // Adding exactly the price before buying brings the balance back to its start,
                // which is why 50 is expected after the restart.
                PlayerInfoMgr.AddDiamondCount(ball.price);
                BallModule.S.Try2BuyBall(ball, false);
                BallModule.S.Try2SelectBall(ball, false);
                DataClassHandler<PlayerInfo>.data.AddItemCount(PlayerInfoMgr.FLUSH_ID, 2);
                PlayerInfoMgr.SetLevelStarCount(1, 3);
                PlayerInfoMgr.SetLevelStarCount(2, 1);
                GameMgr.S.databaseModule.highScore.value = 345;
                GameMgr.S.databaseModule.maxLevel.value = 3;

                game.Restart();
                PlayerInfo data = DataClassHandler<PlayerInfo>.data;
                Assert.Equal(50, PlayerInfoMgr.GetDiamondCount());
                Assert.Equal(2, data.GetItemCount(PlayerInfoMgr.FLUSH_ID));
                Assert.Equal(BallModule.BallState.Selected, BallModule.S.GetBallState(ball));
                Assert.Equal(3, PlayerInfoMgr.GetLevetStarCount(1));
                // The label sums the stars set above: 3 on level 1 plus 1 on level 2 gives "4".
                Assert.Equal("4", GameRunner.Field<Text>(Home(game), "m_StarLabel").text);
                Assert.Equal(345, GameMgr.S.databaseModule.highScore.value);
                Assert.Equal(3, GameMgr.S.databaseModule.maxLevel.value);
            }
        }
    }
}
