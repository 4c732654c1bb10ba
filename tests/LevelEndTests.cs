/*
 * Drives whole games through GameRunner from the Home screen to check how a level ends: pausing,
 * reviving after the blocks reach the bottom, the game-over rewards, completing a design level,
 * giving up, and the tip shown on passing another user. Each test opens its own GameRunner in a
 * using block, so the state it sets up lasts only for that test. The shared helpers first take the
 * daily sign reward, then start a level through LevelDriver, whose static members (level, Shoot,
 * Hit, Blocks, Balls, WaitAiming) are used unqualified. Die and Complete play rounds until the
 * revive or level-complete panel opens, then hand that panel back for the test's asserts.
 */
using System.Collections.Generic;
using Ixberex;
using SydaTia.Game;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static SydaTia.Tests.LevelDriver;

namespace SydaTia.Tests
{
    /// <summary>
    /// Jobs 11, 12, 13, 15 and 17: pause, revive and game over, level complete, give up, and the tip
    /// shown when the score passes a friend's, each played from the Home screen.
    /// </summary>
    public class LevelEndTests
    {

        /// <summary>
        /// Read from PlayerInfoMgr on every access, so a test can keep the count in a local before
        /// an action and compare it with the count afterwards.
        /// </summary>
        private static int Diamonds
        {
            get { return PlayerInfoMgr.GetDiamondCount(); }
        }

        /// <summary>
        /// Looks up the Component in the named field of owner through GameRunner.Field and reports
        /// its own activeSelf flag, which ignores parents. This lets a test see which of a pair of
        /// swapped buttons, such as sound on and sound off, the panel itself has shown.
        /// </summary>
        private static bool Active(object owner, string field)
        {
            return GameRunner.Field<Component>(owner, field).gameObject.activeSelf;
        }

        /// <summary>
        /// Returns the string the Text in the named field shows, so labels can be compared with the
        /// exact text the panels should print.
        /// </summary>
        private static string Label(object owner, string field)
        {
            return GameRunner.Field<Text>(owner, field).text;
        }

        /// <summary>A first run opens the daily sign panel over Home: a person takes the day's reward first.</summary>
        private static void Sign(GameRunner game)
        {
            // Panel returns null when the sign panel is not open, so the click happens only on a
            // start where it showed; later starts in the same game skip it.
            SignPanel sign = game.Panel<SignPanel>(UIID.SignPanel);
            if (sign != null)
            {
                game.Click(sign, "m_GetButton");
            }
        }

        private static void StartLevel(GameRunner game, int id)
        {
            // The sign reward is taken first so that the sign panel does not lie over Home when
            // LevelDriver clicks the level button.
            Sign(game);
            LevelDriver.StartLevel(game, id);
        }

        private static void StartEndless(GameRunner game)
        {
            Sign(game);
            // Endless mode starts from its own Home button rather than a level button; WaitAiming
            // then holds until the first round can be aimed.
            game.Click(game.Panel<HomePanel>(UIID.HomePanel), "m_EndlessButton");
            WaitAiming(game);
        }

        /// <summary>Rounds ended at once until the blocks reach the bottom and the revive panel opens.</summary>
        private static RevivePanel Die(GameRunner game)
        {
            // Each pass shoots, ends the round with the finish button, and runs until either
            // aiming returns or the revive panel opens. The cap of 20 rounds stops the loop on a
            // board that never fills, and the NotNull assert below then fails instead of the test
            // hanging.
            for (int round = 0; round < 20 && game.Panel<RevivePanel>(UIID.RevivePanel) == null; ++round)
            {
                Shoot(game);
                game.Click(game.Panel<GamePanel>(UIID.GamePanel), "m_FinishSimulationButton");
                game.RunUntil(() => level.levelInnerStateID == LevelControl.LevelInnerStateID.Controlling
                    || game.Panel<RevivePanel>(UIID.RevivePanel) != null);
            }
            RevivePanel revive = game.Panel<RevivePanel>(UIID.RevivePanel);
            Assert.NotNull(revive);
            // Reaching the bottom stops the level and opens the game-over base panel beneath the
            // revive panel.
            Assert.False(level.isLevelRunning);
            Assert.NotNull(game.Panel<GameOverBasePanel>(UIID.GameOverBasePanel));
            return revive;
        }

        /// <summary>Design level 1: every block of the two counted kinds hit down to zero in one round, then the round ends.</summary>
        private static LevelCompletePanel Complete(GameRunner game, out int diamonds)
        {
            StartLevel(game, 1);
            // Read after StartLevel, so the sign reward is already included and the later
            // difference is only the level's own reward.
            diamonds = Diamonds;
            Shoot(game);
            // Only blocks of type 1 and 2 count toward completion. FindAll copies them into a new
            // list first, so clearing blocks from the board while hitting does not change the list
            // being looped over.
            foreach (BlockInfo info in Blocks().FindAll(b => b.GetBlockType() == 1 || b.GetBlockType() == 2))
            {
                // A block can need several hits; it leaves Blocks() once its count reaches zero.
                while (Blocks().Contains(info))
                {
                    Hit(info);
                }
            }
            // Ending the round with no counted block left on the board is what opens the
            // level-complete panel.
            game.Click(game.Panel<GamePanel>(UIID.GamePanel), "m_FinishSimulationButton");
            game.RunUntil(() => game.Panel<LevelCompletePanel>(UIID.LevelCompletePanel) != null);
            return game.Panel<LevelCompletePanel>(UIID.LevelCompletePanel);
        }

        private static void AssertHomeAndLevelGone(GameRunner game)
        {
            Assert.NotNull(game.Panel<HomePanel>(UIID.HomePanel));
            Assert.Null(game.Panel<GamePanel>(UIID.GamePanel));
            Assert.False(level.isLevelRunning);
            // A time scale back at 1 shows that leaving the level also undid any pause that had
            // stopped time.
            Assert.Equal(1f, Time.timeScale);
        }

        [Fact]
        public void Pause_ByButtonOrBackKey_Sound_Continue_Retry_Menu()
        {
            using (GameRunner game = new GameRunner())
            {
                StartLevel(game, 1);
                game.Click(game.Panel<GamePanel>(UIID.GamePanel), "m_PauseButton");
                PausePanel pause = game.Panel<PausePanel>(UIID.PausePanel);
                // Pausing stops game time by setting Time.timeScale to 0; continue, the back key
                // and retry below must each set it back to 1.
                Assert.Equal(0f, Time.timeScale);

                // Sound: the shown button turns sound off, then the other turns it on again.
                Assert.True(Active(pause, "m_SoundOnButton"));
                Assert.False(Active(pause, "m_SoundOffButton"));
                game.Click(pause, "m_SoundOnButton");
                Assert.False(AudioMgr.S.isSoundEnable);
                Assert.True(Active(pause, "m_SoundOffButton"));
                Assert.False(Active(pause, "m_SoundOnButton"));
                game.Click(pause, "m_SoundOffButton");
                Assert.True(AudioMgr.S.isSoundEnable);
                Assert.True(Active(pause, "m_SoundOnButton"));

                game.Click(pause, "m_ContinueButton");
                Assert.Null(game.Panel<PausePanel>(UIID.PausePanel));
                Assert.Equal(1f, Time.timeScale);

                // The back key opens it as well, and closes it.
                game.Back();
                Assert.NotNull(game.Panel<PausePanel>(UIID.PausePanel));
                game.Back();
                Assert.Null(game.Panel<PausePanel>(UIID.PausePanel));
                Assert.Equal(1f, Time.timeScale);

                // Retry: the same level afresh.
                Shoot(game);
                // A type-1 block with count 1 clears with one hit and scores 10, which gives the
                // retry below a non-zero score to reset.
                BlockInfo one = Blocks().Find(b => b.GetBlockType() == 1 && b.GetBlockCount() == 1);
                Hit(one);
                Assert.Equal(10, level.levelScore);
                game.Back();
                game.Click(game.Panel<PausePanel>(UIID.PausePanel), "m_RetryButton");
                Assert.Null(game.Panel<PausePanel>(UIID.PausePanel));
                Assert.Equal(1, level.currentLevelID);
                // Retry keeps the same level id but resets the score from 10 to 0.
                Assert.Equal(0, level.levelScore);
                Assert.Equal(1f, Time.timeScale);
                WaitAiming(game);

                game.Back();
                // Menu on the pause panel leaves the level entirely and returns to Home.
                game.Click(game.Panel<PausePanel>(UIID.PausePanel), "m_MenuButton");
                Assert.Null(game.Panel<PausePanel>(UIID.PausePanel));
                AssertHomeAndLevelGone(game);
            }
        }

        private static void PauseInADoubleRound(GameRunner game)
        {
            // The second boost button is the double boost. Clicking it adds balls for this round,
            // and Back then pauses while those balls are in flight.
            BoostButton[] boosts = GameRunner.Field<BoostButton[]>(game.Panel<GamePanel>(UIID.GamePanel), "m_BoostButtons");
            game.Click(boosts[1], "m_BoostButton");
            Shoot(game);
            game.Back();
        }

        [Fact]
        public void RetryOrMenu_DuringADoubleRound_GiveAFreshLevelOrHome()
        {
            using (GameRunner game = new GameRunner())
            {
                StartLevel(game, 1);
                PauseInADoubleRound(game);
                game.Click(game.Panel<PausePanel>(UIID.PausePanel), "m_RetryButton");
                Assert.Null(game.Panel<PausePanel>(UIID.PausePanel));
                Assert.Equal(1f, Time.timeScale);
                WaitAiming(game);
                // After retry, the ball count must fall back to the level table's value, so the
                // extra balls from the double round do not carry over.
                Assert.Equal(TDLevelTable.GetData(1).ballCount, Balls().Count);

                PauseInADoubleRound(game);
                game.Click(game.Panel<PausePanel>(UIID.PausePanel), "m_MenuButton");
                Assert.Null(game.Panel<PausePanel>(UIID.PausePanel));
                AssertHomeAndLevelGone(game);
            }
        }

        [Fact]
        public void Retry_WhileBallsFly_TheirBodiesRest_Boom_WhileRowsMoveDown_EndsTheRemovedBlocksMoves()
        {
            using (GameRunner game = new GameRunner())
            {
                StartLevel(game, 1);
                Shoot(game);
                game.Back();
                game.Click(game.Panel<PausePanel>(UIID.PausePanel), "m_RetryButton");
                WaitAiming(game);
                // The retry came while the balls were flying. Afterwards every ball must be at
                // rest with its collider off, not still moving from the round that was dropped.
                Assert.All(Balls(), ball => Assert.Equal(Vector2.zero, ball.GetComponent<Rigidbody2D>().velocity));
                Assert.All(Balls(), ball => Assert.False(ball.GetComponent<Collider2D>().enabled));

                // The design level's rows move down from the second round on; Boom then removes blocks mid-move.
                GridCoordinateSystem grid = GameRunner.Field<GridCoordinateSystem>(Object.FindObjectOfType<BlocksView>(), "m_GridCoordinateSystem");
                // True while any block's drawn position is more than 0.001 away from its grid
                // cell's position, that is, while rows are still sliding down to their new cells.
                System.Func<bool> moving = () => Blocks().Exists(info => (info.GetBindBlock().transform.localPosition
                    - grid.GetCellLocalPosition(info.GetBlockIndexX(), info.GetBlockIndexY())).magnitude > 0.001f);
                // Two rounds are played because the rows only start moving from the second round.
                // Each round waits until blocks are moving or aiming returns, whichever comes
                // first.
                for (int round = 0; round < 2; ++round)
                {
                    WaitAiming(game);
                    Shoot(game);
                    game.Click(game.Panel<GamePanel>(UIID.GamePanel), "m_FinishSimulationButton");
                    game.RunUntil(() => moving() || level.levelInnerStateID == LevelControl.LevelInnerStateID.Controlling);
                }
                Assert.True(moving());
                int blocks = Blocks().Count;
                // Gives one item 1001, so the Boom boost below is paid with the item and not with
                // diamonds.
                DataClassHandler<PlayerInfo>.data.AddItemCount(1001, 1);
                // Console.Error is swapped for a StringWriter so that any error written while Boom
                // runs is captured. The finally block puts the original writer back even if the
                // click throws, so later code writes to the real stream.
                System.IO.TextWriter console = System.Console.Error;
                System.IO.StringWriter errors = new System.IO.StringWriter();
                System.Console.SetError(errors);
                try
                {
                    game.Click(GameRunner.Field<BoostButton[]>(game.Panel<GamePanel>(UIID.GamePanel), "m_BoostButtons")[0], "m_BoostButton");
                    game.Seconds(1f);
                }
                finally
                {
                    System.Console.SetError(console);
                }
                // Boom must remove blocks and write nothing to the error stream, even though the
                // blocks it removes were in the middle of moving.
                Assert.True(Blocks().Count < blocks);
                Assert.Equal(string.Empty, errors.ToString());
            }
        }

        [Fact]
        public void Bottom_OpensRevive_DiamondsRevive_WaitingRunsOutIntoGameOver_RewardsAndHome()
        {
            using (GameRunner game = new GameRunner())
            {
                // 4990 plus this run's score, which is at least 10, passes 5000, so the game-over
                // panel will show a full reward bar.
                GameMgr.S.databaseModule.TotalScore = 4990;
                StartEndless(game);
                // Adds the difference so the balance is exactly 500, whatever the sign reward
                // gave.
                PlayerInfoMgr.AddDiamondCount(500 - Diamonds);

                // First death: 100 x (1 + 1) diamonds, paid from the 500.
                RevivePanel revive = Die(game);
                Assert.Equal("200", Label(revive, "m_DiamondCostLabel"));
                Assert.True(Active(revive, "m_ImgNormal"));
                Assert.False(Active(revive, "m_ImgAD"));
                game.Click(revive, "m_ContinueButton");
                // 500 - 200 = 300 diamonds remain after the first revive.
                Assert.Equal(300, Diamonds);
                Assert.Null(game.Panel<RevivePanel>(UIID.RevivePanel));
                Assert.Null(game.Panel<GameOverBasePanel>(UIID.GameOverBasePanel));
                Assert.True(level.isLevelRunning);
                WaitAiming(game);

                // Second death costs 300; waiting 5 s gives up and opens the game-over panel. The score comes from the
                // two bottom rows that the revive cleared.
                revive = Die(game);
                int score = level.levelScore;
                Assert.True(score >= 10);
                Assert.Equal("300", Label(revive, "m_DiamondCostLabel"));
                // The revive panel waits 5 s: it is still open at 4.5 s and gone by 5.1 s, when
                // the game-over info panel takes its place.
                game.Seconds(4.5f);
                Assert.NotNull(game.Panel<RevivePanel>(UIID.RevivePanel));
                game.Seconds(0.6f);
                Assert.Null(game.Panel<RevivePanel>(UIID.RevivePanel));
                GameOverInfoPanel over = game.Panel<GameOverInfoPanel>(UIID.GameOverInfoPanel);
                Assert.Equal(score.ToString(), Label(over, "m_ScoreLabel"));
                Assert.Equal(GameMgr.S.databaseModule.highScore.value.ToString(), Label(over, "m_HighScoreLabel"));
                // The high score equals this run's score, and the score was added to the preset
                // total of 4990.
                Assert.Equal(score, GameMgr.S.databaseModule.highScore.value);
                Assert.Equal(4990 + score, GameMgr.S.databaseModule.TotalScore);

                // A full bar (5000) opens both rewards; the second gives its diamonds and starts the bar again.
                Button[] rewards = GameRunner.Field<Button[]>(over, "m_RewardDiamonds");
                Assert.True(rewards[0].enabled);
                Assert.True(rewards[1].enabled);
                // The second reward pays 50 diamonds (300 -> 350) and takes 5000 off the total, so
                // 4990 + score - 5000 = score - 10.
                game.Click(rewards[1]);
                Assert.Equal(350, Diamonds);
                Assert.Equal(score - 10, GameMgr.S.databaseModule.TotalScore);
                Assert.False(rewards[1].enabled);
                // A reward that has been taken is disabled and its image turns grey.
                Assert.Equal(Color.gray, rewards[1].GetComponent<Image>().color);

                // Closing the base panel closes the info panel with it and returns to Home with
                // the level stopped.
                game.Click(game.Panel<GameOverBasePanel>(UIID.GameOverBasePanel), "m_CloseButton");
                Assert.Null(game.Panel<GameOverInfoPanel>(UIID.GameOverInfoPanel));
                Assert.Null(game.Panel<GameOverBasePanel>(UIID.GameOverBasePanel));
                AssertHomeAndLevelGone(game);
            }
        }

        [Fact]
        public void Revive_WithTooFewDiamonds_IsAnAd_GameOverRetriesTheLevel()
        {
            using (GameRunner game = new GameRunner())
            {
                StartEndless(game);
                // A new endless run holds fewer than 200 diamonds, the price of a first revive, so
                // the revive panel offers the ad image instead of the normal one.
                int diamonds = Diamonds;
                Assert.True(diamonds < 200);
                RevivePanel revive = Die(game);
                Assert.True(Active(revive, "m_ImgAD"));
                Assert.False(Active(revive, "m_ImgNormal"));
                game.Click(revive, "m_ContinueButton");
                // The ad revive spends no diamonds and records one watched video.
                Assert.Equal(diamonds, Diamonds);
                Assert.Equal(1, GameMgr.S.databaseModule.viewAdVideo.value);
                Assert.Null(game.Panel<RevivePanel>(UIID.RevivePanel));
                WaitAiming(game);

                Die(game);
                // 5.1 s passes the revive panel's 5 s wait, so the game-over info panel opens
                // without any click.
                game.Seconds(5.1f);
                game.Click(game.Panel<GameOverInfoPanel>(UIID.GameOverInfoPanel), "m_RetryButton");
                Assert.Null(game.Panel<GameOverInfoPanel>(UIID.GameOverInfoPanel));
                Assert.Null(game.Panel<GameOverBasePanel>(UIID.GameOverBasePanel));
                // Retry on the game-over panel restarts the endless level with the death count
                // back at 0.
                Assert.Equal(1000001, level.currentLevelID);
                Assert.Equal(0, level.diedCount);
                WaitAiming(game);
                Assert.True(level.isLevelRunning);
                Assert.NotNull(game.Panel<GamePanel>(UIID.GamePanel));
            }
        }

        [Fact]
        public void NoBlocksLeft_CompletesTheLevel_StarsDiamondsNextLevel_DoubleAndNext()
        {
            using (GameRunner game = new GameRunner())
            {
                // An earlier play gave 1 star: the better rating replaces it.
                PlayerInfoMgr.SetLevelStarCount(1, 1);
                int diamonds;
                // Complete plays level 1 to its end and returns, through diamonds, the count held
                // before the reward was paid.
                LevelCompletePanel panel = Complete(game, out diamonds);
                int score = level.levelScore;
                TDLevel data = TDLevelTable.GetData(1);
                Assert.True(score > data.score3);
                // A score above score3 rates 3 stars, which replaces the stored 1; clearing level
                // 1 also raises the max level to 2.
                Assert.Equal(3, DataClassHandler<PlayerInfo>.data.GetLevelStarCount(1));
                Assert.Equal(2, GameMgr.S.databaseModule.maxLevel.value);
                // The reward is score / 100 in integer division. For example, a score of 1234 pays
                // 12 diamonds, and the label shows "x 12".
                Assert.Equal(diamonds + score / 100, Diamonds);
                Assert.Equal("STAGE-1", Label(panel, "m_LevelLabel"));
                Assert.Equal("x " + score / 100, Label(panel, "m_RewardDiamondLabel"));
                Assert.True(Active(panel, "m_WheelButton"));
                Image[] stars = GameRunner.Field<Image[]>(panel, "m_Stars");
                game.Seconds(1f);
                // After 1 s every star image is white, while Time.timeScale stays at 0 for as long
                // as the panel is open.
                Assert.All(stars, star => Assert.Equal(Color.white, star.color));
                Assert.Equal(0f, Time.timeScale);

                // Double (an ad) gives the diamonds again; Next then opens level 2.
                Button next = GameRunner.Field<Button>(panel, "m_NextButton");
                Assert.Equal("COLLECT", next.transform.Find("Text").GetComponent<Text>().text);
                game.Click(panel, "m_DoubleButton");
                // Double pays the same reward a second time: with 12 it would be diamonds + 24.
                // The double button then hides, and the next button's label changes from COLLECT
                // to NEXT.
                Assert.Equal(diamonds + 2 * (score / 100), Diamonds);
                Assert.False(Active(panel, "m_DoubleButton"));
                Assert.Equal("NEXT", next.transform.Find("Text").GetComponent<Text>().text);

                game.Click(next);
                Assert.Null(game.Panel<LevelCompletePanel>(UIID.LevelCompletePanel));
                // Next starts the following level id at once, without going back to Home.
                Assert.Equal(2, level.currentLevelID);
                WaitAiming(game);
                Assert.True(level.isLevelRunning);
            }
        }

        [Fact]
        public void LevelComplete_CloseGoesHome_AndTheNextLevelStillResumesAfterPause()
        {
            using (GameRunner game = new GameRunner())
            {
                int diamonds;
                // Closing the complete panel instead of taking Next returns to Home.
                game.Click(Complete(game, out diamonds), "m_CloseButton");
                Assert.Null(game.Panel<LevelCompletePanel>(UIID.LevelCompletePanel));
                AssertHomeAndLevelGone(game);

                StartLevel(game, 2);
                // The complete panel had left time at 0. Starting level 2 afterwards, pause and
                // continue must still move timeScale to 0 and back to 1.
                game.Back();
                Assert.Equal(0f, Time.timeScale);
                game.Click(game.Panel<PausePanel>(UIID.PausePanel), "m_ContinueButton");
                Assert.Equal(1f, Time.timeScale);
            }
        }

        /// <summary>
        /// The give-up panel is what WorldUIPanel answers to the back key while a level runs. GamePanel lies above it and
        /// takes the device's back key first (the pause panel), so the test hands the key to WorldUIPanel as UIMgr does.
        /// </summary>
        [Fact]
        public void GiveUp_CancelReturns_OkEndsTheLevelAndGoesHome()
        {
            using (GameRunner game = new GameRunner())
            {
                StartLevel(game, 1);
                WorldUIPanel world = game.Panel<WorldUIPanel>(UIID.WorldUIPanel);
                world.OnBackKeyDown();
                GiveUpLevelPanel giveUp = game.Panel<GiveUpLevelPanel>(UIID.GiveUpLevelPanel);
                // The give-up panel stops time while it is open. Cancel starts time again and the
                // level keeps running.
                Assert.Equal(0f, Time.timeScale);
                game.Click(giveUp, "m_CancelButton");
                Assert.Null(game.Panel<GiveUpLevelPanel>(UIID.GiveUpLevelPanel));
                Assert.Equal(1f, Time.timeScale);
                Assert.True(level.isLevelRunning);

                world.OnBackKeyDown();
                game.Click(game.Panel<GiveUpLevelPanel>(UIID.GiveUpLevelPanel), "m_OkButton");
                // Runs the game until the give-up panel has closed, before the Home checks.
                game.RunUntil(() => game.Panel<GiveUpLevelPanel>(UIID.GiveUpLevelPanel) == null, 1f);
                AssertHomeAndLevelGone(game);
                game.Back();
                // On Home the back key must not open the pause panel, which belongs only to a
                // running level.
                Assert.Null(game.Panel<PausePanel>(UIID.PausePanel));
            }
        }

        [Fact]
        public void TipPanel_ShowsTheUserPassed_ThenClosesItself_AndClosesAtOnceWithNoUser()
        {
            using (GameRunner game = new GameRunner())
            {
                // Opened straight through UIMgr, with the passed user as its argument and no level
                // played.
                UIMgr.S.OpenTopPanel(UIID.BeyondUserTipsPanel, null, new UserInfoBase { rank = 7, userName = "Alice", gameSocre = 120 });
                BeyondUserTipsPanel tips = game.Panel<BeyondUserTipsPanel>(UIID.BeyondUserTipsPanel);
                Assert.Equal("7", Label(tips, "m_RankLabel"));
                Assert.Equal("Alice", Label(tips, "m_UserNameLabel"));
                Assert.All(GameRunner.Field<ParticleSystem[]>(tips, "m_ParticleSystems"), p => Assert.True(p.isPlaying));
                game.Seconds(0.5f);
                // After 0.5 s the root has slid to its end position.
                Assert.Equal(GameRunner.Field<Vector3>(tips, "m_EndPosition"), GameRunner.Field<Transform>(tips, "m_Root").localPosition);

                // Passing the next user while it shows: it shows that one for a whole animation.
                UIMgr.S.OpenTopPanel(UIID.BeyondUserTipsPanel, null, new UserInfoBase { rank = 6, userName = "Bob", gameSocre = 150 });
                // A second open while the panel shows reuses the same panel, and its labels switch
                // to the new user.
                Assert.Equal("Bob", Label(tips, "m_UserNameLabel"));
                // The new user keeps the panel open for a whole animation: it is still open 2 s
                // later and closed by 2.5 s.
                game.Seconds(2f);
                Assert.NotNull(game.Panel<BeyondUserTipsPanel>(UIID.BeyondUserTipsPanel));
                game.Seconds(0.5f);
                Assert.Null(game.Panel<BeyondUserTipsPanel>(UIID.BeyondUserTipsPanel));

                UIMgr.S.OpenTopPanel(UIID.BeyondUserTipsPanel);
                Assert.Null(game.Panel<BeyondUserTipsPanel>(UIID.BeyondUserTipsPanel));
            }
        }
    }
}
