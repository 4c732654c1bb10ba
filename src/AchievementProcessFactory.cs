/*
 * Maps process names to creator delegates so that achievement processes can be built from a name
 * string. RegisterCreator keeps the first creator for a name and warns on repeats. Create runs the
 * creator on every request and returns whatever that delegate builds.
 */
using Ixberex;
using System.Collections.Generic;

namespace SydaTia.Game
{
    public class AchievementProcessFactory : TSingleton<AchievementProcessFactory>
    {
        #region AchievementProcessCreator
        public delegate AbstractAchievementProcess AchievementProcessCreator();

        Dictionary<string, AchievementProcessCreator> m_CreatorMap = new Dictionary<string, AchievementProcessCreator>();
        #endregion

        #region RegisterCreator
        public void RegisterCreator(string name, AchievementProcessCreator creator)
        {
            if (m_CreatorMap.ContainsKey(name))
            {
                Log.w("Already Add Creator for :" + name);
                return;
            }

            m_CreatorMap.Add(name, creator);
        }
        #endregion

        #region Create
        public AbstractAchievementProcess Create(string name)
        {
            AchievementProcessCreator creator = null;
            // An unknown name returns null, which AchievementModule logs and leaves as a null
            // slot.
            if (m_CreatorMap.TryGetValue(name, out creator))
            {
                return creator();
            }
            return null;
        }
        #endregion
    }
}
