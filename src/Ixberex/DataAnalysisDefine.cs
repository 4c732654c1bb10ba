/*
 * Holds analytics event ids as string constants; the string value, not the constant name, is the
 * id the value carries.
 */
namespace Ixberex
{
    /// <summary>
    /// Analytics event ids.
    /// </summary>
    public static class DataAnalysisDefine
    {
        public const string SHOW_REWARD_VIDEO = "ShowRewardVideo";
        public const string LEVELID_SCORE = "LevelIDScore";
        public const string EVENTID_REVIVE = "Revive";
        public const string CHALLENGE_LEVENT = "ChallengeLevel";
    }
}
