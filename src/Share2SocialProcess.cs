/*
 * Achievement process whose tiers complete once the number of social shares reaches each entry's
 * condition1. It listens for share events while any tier is unfinished and rechecks the list on
 * each one.
 */
using Ixberex;

namespace SydaTia.Game
{
    public class Share2SocialProcess : AbstractAchievementProcess
    {
        #region CheckAchievement
        protected override bool CheckAchievement(TDAchievement data)
        {
            // Example: with 3 shares, entries needing 1 and 3 pass and an entry needing 5 does
            // not.
            return TSingleton<SocialMgr>.S.GetShareTime() >= data.condition1;
        }
        #endregion

        #region LoadTrigger
        protected override void LoadTrigger()
        {
            TSingleton<EventSystem>.S.Register(EngineEventID.OnShare2Social, OnShare2Social);
        }
        #endregion

        #region UnLoadTrigger
        protected override void UnLoadTrigger()
        {
            // CheckAllAchievements calls this once no entry is below COMPLATE, so sharing no
            // longer triggers checks.
            TSingleton<EventSystem>.S.UnRegister(EngineEventID.OnShare2Social, OnShare2Social);
        }
        #endregion

        #region OnShare2Social
        void OnShare2Social(int key, params object[] args)
        {
            CheckAllAchievements();
        }
        #endregion
    }
}
