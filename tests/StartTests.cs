/*
 * Starts the game with stderr captured and checks that startup logged nothing and opened the world
 * panel. It also checks that the data tables loaded with known entries and that a fresh save holds
 * the first ball, 50 diamonds and max level 1. It then changes diamonds and max level in memory,
 * restarts, and expects the Home panel and both changed values.
 */
using System;
using System.IO;
using Ixberex;
using SydaTia.Game;
using Xunit;

namespace SydaTia.Tests
{
    /// <summary>
    /// Job 1: the start process, the tables, the Home screen and the first-run save.
    /// </summary>
    public class StartTests
    {
        [Fact]
        public void FirstStart_LoadsTables_OpensHome_SeedsSave_RestartKeepsSave()
        {
            // Errors (missing views, unset view fields, exceptions in the life cycle) go to stderr.
            TextWriter console = Console.Error;
            StringWriter errors = new StringWriter();
            // Any startup error written to stderr lands here and makes the empty-string assertion
            // below fail.
            Console.SetError(errors);
            GameRunner game;
            try
            {
                game = new GameRunner();
            }
            finally
            {
                // Restoring in finally keeps a throwing constructor from leaving stderr redirected
                // for later tests.
                Console.SetError(console);
            }

            // Disposes the game even when an assertion throws.
            using (game)
            {
                Assert.Equal("", errors.ToString());
                Assert.NotNull(game.Panel<WorldUIPanel>(UIID.WorldUIPanel));

                Assert.True(TDLevelTable.count > 1);
                Assert.NotNull(TDLevelTable.GetData(1000001));
                Assert.True(TDBallTable.count > 0);
                Assert.True(TDBlockTable.count > 0);
                Assert.True(TDShopTable.count > 0);
                Assert.True(TDAchievementTypeTable.count > 0);
                Assert.NotNull(TDItemTable.GetData(PlayerInfoMgr.DIAMOND_ID));
                Assert.NotNull(TDSignTable.GetData(0));
                Assert.NotNull(TDWheelTable.GetData(1));
                Assert.Equal("Not enough diamonds!", TDLanguageTable.Get("UI_DIAMOND_UNENOUGH"));

                Assert.Equal(TDBallTable.dataList[0].id, PlayerInfoMgr.data.GetBallID());
                Assert.Equal(50, PlayerInfoMgr.GetDiamondCount());
                Assert.Equal(1, GameMgr.S.databaseModule.maxLevel.value);

                // Changed in memory only: the quit (focus loss) must write both saves.
                PlayerInfoMgr.AddDiamondCount(-20);
                GameMgr.S.databaseModule.maxLevel.value = 3;
                game.Restart();

                Assert.NotNull(game.Panel<HomePanel>(UIID.HomePanel));
                // 50 − 20 = 30, so this passes only if the diamond change survived the restart.
                Assert.Equal(30, PlayerInfoMgr.GetDiamondCount());
                Assert.Equal(3, GameMgr.S.databaseModule.maxLevel.value);
            }
        }
    }
}
