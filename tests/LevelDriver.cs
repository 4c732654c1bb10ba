using System.Collections.Generic;
using SydaTia.Game;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Tests
{
    /// <summary>
    /// What the level tests do again and again: start a level from Home, aim and shoot, and raise a
    /// ball's contact with a block as the physics engine would.
    /// </summary>
    public static class LevelDriver
    {
        // A touch up and to the right of the balls: the aim line meets the right wall, then the top wall.
        public static readonly Vector2 AIM = new Vector2(600, 700);

        public static LevelControl level
        {
            get { return LevelControl.S; }
        }

        public static List<Ball> Balls()
        {
            return GameRunner.Field<List<Ball>>(level.ballControl, "m_AllBallList");
        }

        public static List<BlockInfo> Blocks()
        {
            return level.blockControl.blockInfoHandler.blockInfoList;
        }

        public static Button LevelButton(GameRunner game, int id)
        {
            foreach (LevelCell cell in game.Panel<HomePanel>(UIID.HomePanel).GetComponentsInChildren<LevelCell>())
            {
                if (cell.ShowLevel == id)
                {
                    return cell.GetComponent<Button>();
                }
            }
            return null;
        }

        public static void WaitAiming(GameRunner game)
        {
            game.RunUntil(() => level.levelInnerStateID == LevelControl.LevelInnerStateID.Controlling);
        }

        public static void StartLevel(GameRunner game, int id)
        {
            game.Click(LevelButton(game, id));
            WaitAiming(game);
        }

        public static void Shoot(GameRunner game)
        {
            Device.TouchDown(AIM);
            game.Frames(1);
            Device.TouchUp(AIM);
            game.Frames(1);
        }

        public static void Hit(BlockInfo info)
        {
            GameRunner.Contact(info.GetBindBlock(), Balls()[0].gameObject);
        }
    }
}
