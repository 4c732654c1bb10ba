/*
 * Plays levels through GameRunner to check starting from Home, aiming and shooting by touch or
 * slider, how hits change block counts and score, the special blocks, rows moving down each round,
 * and the boosts. LevelDriver's static members give the running level and its lists of balls and
 * blocks. The helpers here look blocks up by grid cell, read their counts, and end a round by
 * hand. BallsToBottom does by hand what the physics engine would do at the bottom edge, so a round
 * can end without a real flight. Each test builds its own GameRunner and disposes of it at the
 * end.
 */
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using Ixberex;
using SydaTia.Game;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using static SydaTia.Tests.LevelDriver;

namespace SydaTia.Tests
{
    /// <summary>
    /// Jobs 2, 3, 9 and 10: starting a level from Home, playing its rounds, the kinds of blocks and the boosts.
    /// </summary>
    public class LevelPlayTests
    {

        private static BlockInfo BlockAt(int x, int y)
        {
            // Returns null when no block sits at cell (x, y), for example after that block was
            // cleared.
            return Blocks().Find(info => info.GetBlockIndexX() == x && info.GetBlockIndexY() == y);
        }

        // What the physics engine would do: the flying balls come down and touch the bottom edge.
        private static void BallsToBottom(GameRunner game)
        {
            // Waits until every ball has been shot, so that no ball is still waiting at the
            // shooter when the others land.
            game.RunUntil(() => Balls().TrueForAll(ball => ball.isSimulation));
            BottomEdge bottom = Object.FindObjectOfType<BottomEdge>();
            foreach (Ball ball in Balls().ToArray())
            {
                // Each ball gets a downward velocity before its contact with the bottom edge is
                // reported.
                ball.GetComponent<Rigidbody2D>().velocity = Vector2.down;
                GameRunner.Contact(bottom, ball.gameObject);
            }
        }

        private static int[] Counts(params BlockInfo[] infos)
        {
            // A null entry reads as 0, so a cleared block can stand in the expected array. For
            // example, Counts(a, null) with a at 3 gives { 3, 0 }.
            return System.Array.ConvertAll(infos, info => info == null ? 0 : info.GetBlockCount());
        }

        [Fact]
        public void LevelList_UnlockedLevelStarts_LockedDoesNothing()
        {
            using (GameRunner game = new GameRunner())
            {
                // On a new game only level 1 is open, so clicking level 2 leaves Home where it is.
                game.Click(LevelButton(game, 2));
                Assert.Null(game.Panel<GamePanel>(UIID.GamePanel));
                Assert.NotNull(game.Panel<HomePanel>(UIID.HomePanel));

                game.Click(LevelButton(game, 1));
                Assert.NotNull(game.Panel<GamePanel>(UIID.GamePanel));
                Assert.Null(game.Panel<HomePanel>(UIID.HomePanel));
                Assert.Equal(1, level.currentLevelID);
                Assert.True(level.isLevelRunning);
            }
        }

        [Fact]
        public void Endless_StartsLevel1000001WithAGeneratedRow()
        {
            using (GameRunner game = new GameRunner())
            {
                game.Click(game.Panel<HomePanel>(UIID.HomePanel), "m_EndlessButton");
                Assert.Equal(1000001, level.currentLevelID);
                Assert.True(GameRunner.Field<GameObject>(game.Panel<GamePanel>(UIID.GamePanel), "m_EndlessModeRoot").activeSelf);

                WaitAiming(game);
                Assert.NotEmpty(Blocks());
                // Row 12 is where new rows appear. The first endless row holds an add-ball prop
                // and at least one other block with count 1.
                Assert.All(Blocks(), info => Assert.Equal(12, info.GetBlockIndexY()));
                Assert.Contains(Blocks(), info => info.GetBlockType() == BlockType.ADD_PROP);
                Assert.Contains(Blocks(), info => info.GetBlockType() != BlockType.ADD_PROP && info.GetBlockCount() == 1);
            }
        }

        [Fact]
        public void Endless_BoardWithNoCountedBlocks_DoesNotCompleteTheLevel()
        {
            using (GameRunner game = new GameRunner())
            {
                // With this seed the second row holds no block of the two counted kinds.
                RandomHelper.seed = 87;
                game.Click(game.Panel<HomePanel>(UIID.HomePanel), "m_EndlessButton");
                WaitAiming(game);
                Shoot(game);
                // Every counted block is hit until it is gone. In endless mode an empty board of
                // counted blocks must not complete the level: the round simply ends and play goes
                // on.
                foreach (BlockInfo info in Blocks().FindAll(b => b.GetBlockType() == BlockType.BLOCK || b.GetBlockType() == BlockType.BLOCK_TRIANGLE))
                {
                    while (Blocks().Contains(info))
                    {
                        Hit(info);
                    }
                }
                game.Click(game.Panel<GamePanel>(UIID.GamePanel), "m_FinishSimulationButton");
                WaitAiming(game);
                Assert.DoesNotContain(Blocks(), info => info.GetBlockType() == BlockType.BLOCK || info.GetBlockType() == BlockType.BLOCK_TRIANGLE);
                Assert.Null(game.Panel<LevelCompletePanel>(UIID.LevelCompletePanel));
                Assert.True(level.isLevelRunning);
            }
        }

        [Fact]
        public void DesignLevel_LoadsItsLayout_AgainOnRetry()
        {
            using (GameRunner game = new GameRunner())
            {
                // The design level's file is read as JSON. Each blockInfoList entry gives the
                // table id in a, the count in b and the cell in c and d, as the asserts below use
                // them.
                string file = Path.Combine(Application.streamingAssetsPath, "level", "level_1.bin");
                JsonElement layout = JsonDocument.Parse(File.ReadAllText(file)).RootElement.GetProperty("blocksInfo").GetProperty("blockInfoList");
                StartLevel(game, 1);
                // Two passes: the first checks the level as first loaded, and the second checks
                // the layout rebuilt by retry.
                for (int round = 0; round < 2; ++round)
                {
                    Assert.Equal(5, Balls().Count);
                    Assert.Equal(layout.GetArrayLength(), Blocks().Count);
                    foreach (JsonElement entry in layout.EnumerateArray())
                    {
                        int x = entry.GetProperty("c").GetInt32();
                        int y = entry.GetProperty("d").GetInt32();
                        BlockInfo info = BlockAt(x, y);
                        Assert.Equal(entry.GetProperty("b").GetInt32(), info.GetBlockCount());
                        Block block = info.GetBindBlock();
                        Assert.Equal(TDBlockTable.GetData(entry.GetProperty("a").GetInt32()).prefabName, block.name);
                        // Blocks sit at the centre of their cell, at x + 0.5 and y + 0.5.
                        Assert.Equal(new Vector3(x + 0.5f, y + 0.5f, 0f), block.transform.localPosition);
                    }

                    // Retry from the pause panel: the same layout on blocks that come back from the pool.
                    game.Click(game.Panel<GamePanel>(UIID.GamePanel), "m_PauseButton");
                    game.Click(game.Panel<PausePanel>(UIID.PausePanel), "m_RetryButton");
                    WaitAiming(game);
                }
            }
        }

        [Fact]
        public void Touch_AimsOffTheWall_ReleaseShootsOneAfterAnother_SpeedsUpAfter3s()
        {
            using (GameRunner game = new GameRunner())
            {
                StartLevel(game, 1);
                List<Ball> balls = Balls();
                float radius = balls[0].radium;

                // A touch above the field (where the top bar's buttons are) neither aims nor shoots.
                Device.TouchDown(new Vector2(360, 1200));
                game.Frames(1);
                Device.TouchUp(new Vector2(360, 1200));
                game.Frames(1);
                Assert.Equal(LevelControl.LevelInnerStateID.Controlling, level.levelInnerStateID);
                Assert.False(balls[0].isSimulation);

                Device.TouchDown(AIM);
                game.Frames(1);
                ShootSigntLine line = Object.FindObjectOfType<ShootSigntLine>();
                Assert.NotNull(line);
                List<Vector3> points = GameRunner.Field<List<Vector3>>(line, "m_PositionList");
                // The aim line has three points: the shooter, where it meets the right wall (x at
                // most 5.5, less up to a ball radius), and where it meets the top (y at most 7),
                // turned back to the left.
                Assert.Equal(3, points.Count);
                Assert.InRange(points[1].x, 5.5f - radius, 5.5f);
                Assert.InRange(points[2].y, 7f - radius, 7f);
                Assert.True(points[2].x < points[1].x);
                Assert.True(GameRunner.Field<Transform>(line, "m_Root").childCount > 3);

                Device.TouchUp(AIM);
                game.Frames(1);
                Assert.False(line.gameObject.activeSelf);
                // Release shoots the first ball at once, while the second still waits; the rest
                // leave one after another.
                Assert.Equal(LevelControl.LevelInnerStateID.Simulation, level.levelInnerStateID);
                Assert.True(balls[0].isSimulation);
                Assert.False(balls[1].isSimulation);
                Vector2 velocity = balls[0].GetComponent<Rigidbody2D>().velocity;
                // The first ball flies at ballSpeed, up and to the right, toward the aimed point.
                Assert.Equal(GameplayConfig.S.ballSpeed, velocity.magnitude, 3);
                Assert.True(velocity.x > 0 && velocity.y > 0);

                // Waits for the second ball to leave; the third is still held back at that moment.
                game.RunUntil(() => balls[1].isSimulation, 0.2f);
                Assert.False(balls[2].isSimulation);
                game.RunUntil(() => balls[4].isSimulation, 0.5f);

                // After 3 s of flight the level switches to speedUpScale, and the last ball's
                // speed becomes twice ballSpeed.
                game.Seconds(3f);
                Assert.Equal(GameplayConfig.S.speedUpScale, level.speedScale);
                Assert.Equal(GameplayConfig.S.ballSpeed * 2f, balls[4].GetComponent<Rigidbody2D>().velocity.magnitude, 3);
            }
        }

        [Fact]
        public void Slider_AimsAndShoots()
        {
            using (GameRunner game = new GameRunner())
            {
                StartLevel(game, 1);
                GamePanel panel = game.Panel<GamePanel>(UIID.GamePanel);
                Assert.True(GameRunner.Field<GameObject>(panel, "m_ControlRoot").activeSelf);
                ShooterControlSlider slider = panel.GetComponentInChildren<ShooterControlSlider>();
                PointerEventData pointer = new PointerEventData();

                slider.OnPointerEnter(pointer);
                slider.OnPointerDown(pointer);
                // A slider value v aims at 175 - 170 v degrees, so 0 gives 175°, 1 gives 5° and
                // 0.2 gives 141°. That is up and to the left, which puts the line's first wall
                // point at the left wall near -5.5.
                slider.value = 0.2f;
                ShootSigntLine line = Object.FindObjectOfType<ShootSigntLine>();
                Assert.NotNull(line);
                Assert.InRange(GameRunner.Field<List<Vector3>>(line, "m_PositionList")[1].x, -5.5f, -5.5f + Balls()[0].radium);

                slider.OnPointerUp(pointer);
                game.Frames(1);
                Assert.Equal(LevelControl.LevelInnerStateID.Simulation, level.levelInnerStateID);
                // The control root hides while the balls fly.
                Assert.False(GameRunner.Field<GameObject>(panel, "m_ControlRoot").activeSelf);
                Vector2 direction = Balls()[0].GetComponent<Rigidbody2D>().velocity.normalized;
                float angle = (175f - 170f * 0.2f) * Mathf.Deg2Rad;
                Assert.Equal(Mathf.Cos(angle), direction.x, 3);
                Assert.Equal(Mathf.Sin(angle), direction.y, 3);
            }
        }

        [Fact]
        public void Hit_LowersTheCount_ClearsAtZeroWithScore()
        {
            using (GameRunner game = new GameRunner())
            {
                StartLevel(game, 1);
                Shoot(game);
                // Cells from level 1's layout: (1, 10) holds a block with count 3 and (4, 8) a
                // block with count 1.
                BlockInfo three = BlockAt(1, 10);
                BlockInfo one = BlockAt(4, 8);
                Block oneBlock = one.GetBindBlock();

                Hit(three);
                Assert.Equal(2, three.GetBlockCount());
                // Lowering a count scores nothing. Only clearing a block scores, 10 points each,
                // and the score also shows on the second score label.
                Assert.Equal(0, level.levelScore);

                Hit(one);
                Assert.DoesNotContain(one, Blocks());
                Assert.False(oneBlock.gameObject.activeSelf);
                Assert.Equal(10, level.levelScore);
                Assert.Equal("10", GameRunner.Field<Text[]>(game.Panel<GamePanel>(UIID.GamePanel), "m_ScoreLabel")[1].text);
            }
        }

        [Fact]
        public void SpecialBlocks_AddBall_ClearLines_Boom_Reflect()
        {
            using (GameRunner game = new GameRunner())
            {
                StartLevel(game, 1);
                Shoot(game);

                // Add-ball: a prop drops, and the next round has one ball more.
                BlockInfo addBall = BlockAt(2, 7);
                Hit(addBall);
                Assert.False(addBall.GetBindBlock().gameObject.activeSelf);
                Assert.NotNull(Object.FindObjectOfType<AddBallProp>());
                // The extra ball is not added during the round: the count stays at 5 until the
                // next round, when it becomes 6.
                Assert.Equal(5, level.ballControl.ballCount);

                // Clear-line blocks lower their whole row or column by one.
                Hit(BlockAt(0, 10));
                // Hitting the clear-line block at (0, 10) lowers each of the other blocks in row
                // 10 by one.
                Assert.Equal(new[] { 2, 2, 2, 2 }, Counts(BlockAt(1, 10), BlockAt(2, 10), BlockAt(3, 10), BlockAt(4, 10)));
                Hit(BlockAt(10, 10));
                // The clear-line block at (10, 10) works on column 10 instead.
                Assert.Equal(new[] { 4, 1, 1 }, Counts(BlockAt(10, 12), BlockAt(10, 9), BlockAt(10, 8)));

                // Boom: its count (2) goes to its neighbours.
                BlockInfo boom = BlockAt(5, 9);
                Hit(boom);
                Hit(boom);
                Assert.DoesNotContain(boom, Blocks());
                Assert.Equal(new[] { 2, 2 }, Counts(BlockAt(4, 9), BlockAt(6, 9)));
                // Row 8 left of x = 7 is emptied as well.
                Assert.DoesNotContain(Blocks(), info => info.GetBlockIndexY() == 8 && info.GetBlockIndexX() < 7);

                // Reflect: a hit leaves it; it turns all the time.
                BlockInfo reflect = BlockAt(8, 7);
                Hit(reflect);
                float before = reflect.GetBindBlock().transform.eulerAngles.z;
                game.Frames(10);
                Assert.Contains(reflect, Blocks());
                Assert.NotEqual(before, reflect.GetBindBlock().transform.eulerAngles.z);

                // The round is ended by hand; afterwards the dropped prop is gone and the new
                // round has 6 balls.
                BallsToBottom(game);
                WaitAiming(game);
                Assert.Equal(6, level.ballControl.ballCount);
                Assert.Equal(6, Balls().Count);
                Assert.Null(Object.FindObjectOfType<AddBallProp>());
            }
        }

        [Fact]
        public void RoundEnd_ByBottomOrFinish_MovesRowsDown_NewRow_WarningNearTheBottom()
        {
            using (GameRunner game = new GameRunner())
            {
                game.Click(game.Panel<HomePanel>(UIID.HomePanel), "m_EndlessButton");
                WaitAiming(game);
                GamePanel panel = game.Panel<GamePanel>(UIID.GamePanel);
                // The first row is copied so it can still be checked after new blocks join
                // Blocks().
                List<BlockInfo> firstRow = new List<BlockInfo>(Blocks());

                Shoot(game);
                BallsToBottom(game);
                WaitAiming(game);
                // One round later the first row sits at y = 11, and a new row fills y = 12.
                Assert.All(firstRow, info => Assert.Equal(11, info.GetBlockIndexY()));
                Assert.Contains(Blocks(), info => info.GetBlockIndexY() == 12);

                GameObject warning = GameRunner.Field<GameObject>(panel, "m_WarningRoot");
                // Each further round is ended with the finish button, which shows only while balls
                // fly. Rows keep moving down until the warning appears, within at most ten more
                // rounds.
                for (int round = 2; round <= 11 && !warning.activeSelf; ++round)
                {
                    Shoot(game);
                    Button finish = GameRunner.Field<Button>(panel, "m_FinishSimulationButton");
                    Assert.True(finish.gameObject.activeSelf);
                    game.Click(finish);
                    WaitAiming(game);
                    Assert.False(finish.gameObject.activeSelf);
                    Assert.Contains(Blocks(), info => info.GetBlockIndexY() == 12 && info.GetBlockType() == BlockType.ADD_PROP);
                }
                Assert.True(warning.activeSelf);
                // When the warning shows, a block other than an add-ball prop has reached row 1.
                Assert.Contains(Blocks(), info => info.GetBlockIndexY() == 1 && info.GetBlockType() != BlockType.ADD_PROP);
            }
        }

        [Fact]
        public void Boosts_PaidWithAnItemOrDiamonds_TooFewDiamondsOpenTheShop()
        {
            using (GameRunner game = new GameRunner())
            {
                StartLevel(game, 1);
                BoostButton[] boosts = GameRunner.Field<BoostButton[]>(game.Panel<GamePanel>(UIID.GamePanel), "m_BoostButtons");
                Button boom = GameRunner.Field<Button>(boosts[0], "m_BoostButton");
                Button twice = GameRunner.Field<Button>(boosts[1], "m_BoostButton");
                // A level started from a new game holds 50 diamonds.
                Assert.Equal(50, PlayerInfoMgr.GetDiamondCount());
                DataClassHandler<PlayerInfo>.data.AddItemCount(1001, 1);
                Assert.Equal("1", GameRunner.Field<Text>(boosts[0], "m_CountLabel").text);

                // Boom with the item: every count n becomes n - n / 2 - 1.
                game.Click(boom);
                // For example, 6 -> 6 - 3 - 1 = 2, 3 -> 3 - 1 - 1 = 1, and 1 -> 1 - 0 - 1 = 0,
                // which removes the block, as at (1, 11). The item is spent, and the diamonds stay
                // at 50.
                Assert.Equal(0, DataClassHandler<PlayerInfo>.data.GetItemCount(1001));
                Assert.Equal(50, PlayerInfoMgr.GetDiamondCount());
                Assert.Equal(new[] { 2, 1, 1 }, Counts(BlockAt(0, 12), BlockAt(1, 10), BlockAt(3, 10)));
                Assert.Null(BlockAt(1, 11));

                // Double with 20 diamonds: 6 balls more for one round.
                game.Click(twice);
                // Double costs 20 diamonds (50 -> 30) and adds 6 balls to the level's 5, giving 11
                // for this round only.
                Assert.Equal(30, PlayerInfoMgr.GetDiamondCount());
                Assert.Equal(11, Balls().Count);
                Shoot(game);
                BallsToBottom(game);
                WaitAiming(game);
                // The next round is back to 5 balls.
                Assert.Equal(5, Balls().Count);

                // Double again (30 -> 10); then 10 diamonds are too few for Boom, and the shop opens.
                game.Click(twice);
                Assert.Equal(10, PlayerInfoMgr.GetDiamondCount());
                Assert.Null(game.Panel<ShopPanel>(UIID.ShopPanel));
                // Boom costs more than the 10 diamonds left, so nothing is paid and the shop opens
                // instead.
                game.Click(boom);
                Assert.Equal(10, PlayerInfoMgr.GetDiamondCount());
                Assert.NotNull(game.Panel<ShopPanel>(UIID.ShopPanel));
            }
        }
    }
}
