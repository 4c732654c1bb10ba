/*
 * Drives the editor panel as a person would, through its private fields read by GameRunner.Field:
 * Enter types into an input and fires onEndEdit, Pick turns a block toggle on, and Place picks a
 * toggle and clicks cells, each click followed by one frame. Cells are the children of
 * ListView/Content, found by index. Saved levels are JSON files under the runner's persistent
 * folder, read back with LitJson to check what the panel wrote. The export test points
 * UNITY_DATA_PATH at a temporary project folder and restores it in every case.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Ixberex;
using LitJson;
using SydaTia.Game;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace SydaTia.Tests
{
    /// <summary>
    /// The level editor (EditorPanel, EditorCell), opened as any registered panel, and the export of design levels.
    /// Toggles: 0..5 = the block table's blocks in order (1 plain, 3 add-ball, 4/5 clear-line, 6 boom, 7 reflect), 6 = none.
    /// A cell n of a grid of height h stands for x = n % 11, y = h - n / 11 - 1.
    /// </summary>
    public class EditorTests
    {
        private static EditorPanel OpenEditor(GameRunner game)
        {
            // The panel is looked up only after one frame has run; the assert fails the test if it
            // is not open.
            UIMgr.S.OpenPanel(UIID.EditorPanel);
            game.Frames(1);
            EditorPanel panel = game.Panel<EditorPanel>(UIID.EditorPanel);
            Assert.NotNull(panel);
            return panel;
        }

        private static void Enter(InputField input, string text)
        {
            // Setting text does not raise onEndEdit in Unity's InputField, so the handler a
            // finished edit would trigger is invoked directly.
            input.text = text;
            input.onEndEdit.Invoke(text);
        }

        private static void Enter(EditorPanel panel, string inputField, string text)
        {
            Enter(GameRunner.Field<InputField>(panel, inputField), text);
        }

        private static void Pick(EditorPanel panel, int toggle)
        {
            // Turning a toggle on picks its block; toggle 6 picks none, which erases a cell.
            GameRunner.Field<EditorPanel.ToggleHandler[]>(panel, "m_BlockToggles")[toggle].toggle.isOn = true;
        }

        private static Transform Cells(EditorPanel panel)
        {
            return panel.transform.Find("ListView/Content");
        }

        private static EditorCell Cell(EditorPanel panel, int index)
        {
            return Cells(panel).GetChild(index).GetComponent<EditorCell>();
        }

        private static InputField CountInput(EditorPanel panel, int index)
        {
            return GameRunner.Field<InputField>(Cell(panel, index), "m_CountLabel");
        }

        private static void Place(GameRunner game, EditorPanel panel, int toggle, params int[] cells)
        {
            Pick(panel, toggle);
            foreach (int index in cells)
            {
                game.Click(Cell(panel, index), "m_Button");
            }
        }

        private static string SavedFile(GameRunner game, int level)
        {
            return Path.Combine(game.persistentPath, "level", "level_" + level + ".bin");
        }

        [Fact]
        public void PickedBlockIsPlacedWithTheEditorsCount()
        {
            using (GameRunner game = new GameRunner())
            {
                EditorPanel panel = OpenEditor(game);
                // 13 rows of 11 cells give 143 cells.
                Enter(panel, "m_HeightInput", "13");
                Assert.Equal(143, Cells(panel).childCount);

                Enter(panel, "m_BallCountInput", "7");
                // Before any toggle is picked, a click places nothing and the icon stays off.
                game.Click(Cell(panel, 0), "m_Button");
                Assert.False(GameRunner.Field<Image>(Cell(panel, 0), "m_Icon").enabled);

                // A plain block (toggle 0) takes the ball count 7 as its count and shows a
                // lifetime of -1.
                Place(game, panel, 0, 0);
                Image icon = GameRunner.Field<Image>(Cell(panel, 0), "m_Icon");
                Assert.True(icon.enabled);
                Assert.Equal("block", icon.sprite.name);
                Assert.True(CountInput(panel, 0).gameObject.activeSelf);
                Assert.Equal("7", CountInput(panel, 0).text);
                Assert.Equal("-1", GameRunner.Field<InputField>(Cell(panel, 0), "m_LifetimeLabel").text);

                // The boom block (toggle 4) shows a count of 1, not the ball count.
                Place(game, panel, 4, 1);
                Assert.Equal("block_boom", GameRunner.Field<Image>(Cell(panel, 1), "m_Icon").sprite.name);
                Assert.Equal("1", CountInput(panel, 1).text);

                // Toggle 6 clears cell 0: no icon and no count input.
                Place(game, panel, 6, 0);
                Assert.False(icon.enabled);
                Assert.False(CountInput(panel, 0).gameObject.activeSelf);
            }
        }

        [Fact]
        public void CellInputsChangeItsBlock()
        {
            using (GameRunner game = new GameRunner())
            {
                EditorPanel panel = OpenEditor(game);
                Enter(panel, "m_HeightInput", "13");
                Place(game, panel, 0, 5);
                // Edits to a cell's inputs reach the panel's m_BlockInfos at the same index: id 1,
                // count 9, lifetime 3.
                Enter(CountInput(panel, 5), "9");
                Enter(GameRunner.Field<InputField>(Cell(panel, 5), "m_LifetimeLabel"), "3");

                BlockInfo info = GameRunner.Field<List<BlockInfo>>(panel, "m_BlockInfos")[5];
                Assert.Equal(1, info.GetBlockID());
                Assert.Equal(9, info.GetBlockCount());
                Assert.Equal(3, info.GetLifeTime());
            }
        }

        [Fact]
        public void HeightInputRebuildsTheGridKeepingTheRowsFromTheBottom()
        {
            using (GameRunner game = new GameRunner())
            {
                EditorPanel panel = OpenEditor(game);
                Enter(panel, "m_HeightInput", "13");
                Place(game, panel, 0, 3);

                // Cell 3 is x = 3, y = 12 in 13 rows; with 15 rows that place is 15 - 12 - 1 = 2
                // rows down, cell 3 + 22, and cell 3 is empty.
                Enter(panel, "m_HeightInput", "15");
                Assert.Equal(165, Cells(panel).childCount);
                Assert.Equal("1", CountInput(panel, 3 + 22).text);
                Assert.False(CountInput(panel, 3).gameObject.activeSelf);

                // A height of 5 still gives 143 cells, the 13-row grid, with the block back at
                // cell 3.
                Enter(panel, "m_HeightInput", "5");
                Assert.Equal(143, Cells(panel).childCount);
                Assert.Equal("1", CountInput(panel, 3).text);
            }
        }

        [Fact]
        public void SaveWritesTheLevelFileUnderThePersistentPath()
        {
            using (GameRunner game = new GameRunner())
            {
                EditorPanel panel = OpenEditor(game);
                Enter(panel, "m_HeightInput", "13");
                Enter(panel, "m_BallCountInput", "4");
                // Cell 12 stands for x = 1, y = 11 and cell 60 for x = 5, y = 7; toggle 5 is the
                // reflect block, id 7, whose count is then set to 6.
                Place(game, panel, 0, 12);
                Place(game, panel, 5, 60);
                Enter(CountInput(panel, 60), "6");
                Enter(panel, "m_LevelIDInput", "42");
                game.Click(panel, "m_SaveButton");

                LevelInfo saved = JsonMapper.ToObject<LevelInfo>(File.ReadAllText(SavedFile(game, 42)));
                Assert.Equal(42, saved.levelID);
                Assert.Equal(4, saved.ballInfo.ballCount);
                Assert.Equal(13, saved.blocksInfo.height);
                Assert.Equal(11, saved.blocksInfo.width);
                Assert.Equal(2, saved.blocksInfo.blockInfoList.Count);
                // The reflect block comes first in the saved list, though it was placed second.
                BlockInfo reflect = saved.blocksInfo.blockInfoList[0];
                Assert.Equal(new[] { 7, 6, 5, 7 }, new[] { reflect.a, reflect.b, reflect.c, reflect.d });
                BlockInfo plain = saved.blocksInfo.blockInfoList[1];
                Assert.Equal(new[] { 1, 4, 1, 11, -1 }, new[] { plain.a, plain.b, plain.c, plain.d, plain.e });
            }
        }

        [Fact]
        public void LoadReadsTheSavedLevelBackIntoTheSameCells()
        {
            using (GameRunner game = new GameRunner())
            {
                EditorPanel panel = OpenEditor(game);
                // 14 rows give 154 cells; toggle 2 places the clear-line block shown as
                // block_clear_line_h at cell 20.
                Enter(panel, "m_HeightInput", "14");
                Place(game, panel, 2, 20);
                Enter(panel, "m_LevelIDInput", "3");
                game.Click(panel, "m_SaveButton");

                // Reset empties the grid, so the load has something to restore.
                game.Click(panel, "m_ResetButton");
                Assert.False(CountInput(panel, 20).gameObject.activeSelf);

                game.Click(panel, "m_LoadButton");
                Assert.Equal(154, Cells(panel).childCount);
                Assert.Equal("block_clear_line_h", GameRunner.Field<Image>(Cell(panel, 20), "m_Icon").sprite.name);
                Assert.Equal("1", CountInput(panel, 20).text);
                // Exactly one cell shows an icon after loading.
                Assert.Single(Array.FindAll(Cells(panel).GetComponentsInChildren<EditorCell>(),
                    cell => GameRunner.Field<Image>(cell, "m_Icon").enabled));

                // A level with no file loads nothing, and the edits stay.
                Enter(panel, "m_LevelIDInput", "77");
                game.Click(panel, "m_LoadButton");
                Place(game, panel, 0, 30);
                game.Click(panel, "m_SaveButton");
                // Level 77 gets two blocks, the kept clear-line one and the new plain one at cell
                // 30, so the load with no file changed nothing.
                Assert.Equal(2, JsonMapper.ToObject<LevelInfo>(File.ReadAllText(SavedFile(game, 77))).blocksInfo.blockInfoList.Count);
            }
        }

        [Fact]
        public void LevelIdThatIsNotANumberShowsAMessage()
        {
            using (GameRunner game = new GameRunner())
            {
                EditorPanel panel = OpenEditor(game);
                Enter(panel, "m_HeightInput", "13");
                Place(game, panel, 0, 0);
                Enter(panel, "m_LevelIDInput", "abc");

                // Saving with a level id that is not a number shows the message and creates no
                // level folder.
                game.Click(panel, "m_SaveButton");
                FloatMessagePanel message = (FloatMessagePanel)UIMgr.S.FindPanel(EngineUI.FloatMessagePanel);
                Assert.Equal("Invalid Level", GameRunner.Field<Text>(message, "m_MessageLabel").text);
                Assert.False(Directory.Exists(Path.Combine(game.persistentPath, "level")));

                // The label is emptied so the second message can only come from the load.
                GameRunner.Field<Text>(message, "m_MessageLabel").text = string.Empty;
                game.Click(panel, "m_LoadButton");
                Assert.Equal("Invalid Level", GameRunner.Field<Text>(message, "m_MessageLabel").text);
                // The failed load left cell 0's block in place.
                Assert.True(GameRunner.Field<Image>(Cell(panel, 0), "m_Icon").enabled);
            }
        }

        [Fact]
        public void CloseResumesThePausedLevel()
        {
            using (GameRunner game = new GameRunner())
            {
                game.Click(game.Panel<HomePanel>(UIID.HomePanel), "m_EndlessButton");
                LevelDriver.WaitAiming(game);

                EditorPanel panel = OpenEditor(game);
                // Opening the editor over a running level pauses it: time scale 0 and touch input
                // off.
                Assert.Equal(0f, Time.timeScale);
                Assert.False(HedgehogTeam.EasyTouch.EasyTouch.instance.enable);

                game.Click(panel, "m_CloseButton");
                Assert.Null(game.Panel<EditorPanel>(UIID.EditorPanel));
                // Closing restores both.
                Assert.Equal(1f, Time.timeScale);
                Assert.True(HedgehogTeam.EasyTouch.EasyTouch.instance.enable);
            }
        }

        [Fact]
        public void ExportLevelsCopiesTheLevelsFolderAndTheExportedLevelPlays()
        {
            // A temporary project: Assets/StreamingAssets/level holds an old level_9.bin, and
            // Levels is where the saved level is copied.
            string root = Path.Combine(Path.GetTempPath(), "ballblocks-data-" + Guid.NewGuid().ToString("N"));
            string assets = Path.Combine(root, "Assets");
            string streamingLevels = Path.Combine(assets, "StreamingAssets", "level");
            Directory.CreateDirectory(streamingLevels);
            Directory.CreateDirectory(Path.Combine(root, "Levels"));
            File.WriteAllText(Path.Combine(streamingLevels, "level_9.bin"), "{}");
            // Resources links to the real data path's Resources so the game still finds its
            // resources once the data path is swapped.
            Directory.CreateSymbolicLink(Path.Combine(assets, "Resources"), Path.Combine(Application.dataPath, "Resources"));
            string dataPath = Environment.GetEnvironmentVariable("UNITY_DATA_PATH");
            // The current value is kept to be put back in finally.
            Environment.SetEnvironmentVariable("UNITY_DATA_PATH", assets);
            try
            {
                using (GameRunner game = new GameRunner())
                {
                    EditorPanel panel = OpenEditor(game);
                    Enter(panel, "m_HeightInput", "13");
                    Enter(panel, "m_BallCountInput", "3");
                    // Two plain blocks at cells 12 and 60, then a reflect block at cell 30; every
                    // expected count below is 3.
                    Place(game, panel, 0, 12, 60);
                    Place(game, panel, 5, 30);
                    Enter(panel, "m_LevelIDInput", "1");
                    game.Click(panel, "m_SaveButton");
                    game.Click(panel, "m_CloseButton");
                    File.Copy(SavedFile(game, 1), Path.Combine(root, "Levels", "level_1.bin"));

                    LevelInfoHelper.ExportLevels();
                    // After export the streaming level folder holds only level_1.bin; the old
                    // level_9.bin is gone.
                    Assert.Equal(new[] { "level_1.bin" }, Array.ConvertAll(Directory.GetFiles(streamingLevels), Path.GetFileName));

                    LevelDriver.StartLevel(game, 1);

                    List<string> blocks = new List<string>();
                    foreach (BlockInfo info in LevelControl.S.blockControl.blockInfoHandler.blockInfoList)
                    {
                        Assert.NotNull(info.GetBindBlock());
                        // Blocks are written as id:count@x,y and sorted ordinally, so their list
                        // order does not matter; cell 30 stands for x = 30 % 11 = 8, y = 13 - 2 -
                        // 1 = 10.
                        blocks.Add(info.GetBlockID() + ":" + info.GetBlockCount() + "@" + info.GetBlockIndexX() + "," + info.GetBlockIndexY());
                    }
                    blocks.Sort(StringComparer.Ordinal);
                    Assert.Equal(new[] { "1:3@1,11", "1:3@5,7", "7:3@8,10" }, blocks);
                    Assert.IsType<ReflectBlock>(LevelControl.S.blockControl.blockInfoHandler.blockInfoList
                        .Find(info => info.GetBlockID() == 7).GetBindBlock());
                }
            }
            finally
            {
                // Puts the earlier value back, or removes the variable if there was none, then
                // deletes the temporary folder, whether the test passed or not.
                Environment.SetEnvironmentVariable("UNITY_DATA_PATH", dataPath);
                Directory.Delete(root, true);
            }
        }
    }
}
