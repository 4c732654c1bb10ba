/*
 * Shared game constants: physics layer numbers, block and reward limits, string keys, day and
 * night colours, and scoring values. The colours are static fields because Color values cannot be
 * const.
 */
namespace SydaTia.Game
{
    using UnityEngine;
    public class Define
    {
        /// <summary>
        /// Layer numbers. ShootSigntLine builds its raycast mask as 1 &lt;&lt; LAYER_EDGE.
        /// </summary>
        public const int LAYER_BALL = 11;
        public const int LAYER_BLOCKS = 12;
        public const int LAYER_EDGE = 13;

        public const float BLOCK_MAX_COUNT = 50;
        public const int BLOCK_MAX_RANGE = 51;
        public const int REWARD_MAX_RANGE = 6;

        public const float REWARD_TRIGGER_FIRST = 120;
        public const float REWARD_TRIGGER_OFFSET = 230;

        public const string AD_ONE_MORE_LIFE = "MainRewardVideo";
        public const string AD_GAME_OVER = "MainInternitial";
        public const string AD_HOME_BANNER = "MainBanner";
        public const string AD_LEARD_BANNER = "LeardBanner";
        public const string AD_REWARD = "RewardVideo";
        public const string SCORE_RANK_NAME = "high_score_rank";

        /// <summary>
        /// Day colours are dark greys made from 0–255 components scaled into Unity's 0–1 range;
        /// night colours are plain white.
        /// </summary>
        public static Color dayColor = new Color(48f / 255f, 48f / 255f, 48f / 255f, 1);
        public static Color nightColor = Color.white;
        public static Color dayScoreColor = new Color(30f / 255f, 30f / 255f, 30f / 255f, 1);
        public static Color nightScoreColor = Color.white;

        public const int LEVEL_ENDLESS_ID = 1000001;
        public const int BLOCK_SCORE = 10;
        public const int TOTAl_SCORE_BAR = 5000;
        public const string SOUND_CLICK = "click";
        public const string SOUND_LIGHTING = "lighting";

        private static int s_BLOCK_GROUP_COUNT = -1;
        private static int s_REWARD_DESIGN_COUNT = -1;
    }
}
