/*
 * Base for game skills that adds a cached view of the releaser as a SkillBlock and a hook for a
 * parameter string.
 */
using Ixberex;
using Ixberex.LotteryMachine;

namespace SydaTia.Game
{
    public class BaseSkill : AbstractSkill
    {
        SkillBlock m_SkillBlock = null;

        public SkillBlock skillBlock
        {
            get
            {
                // The cast is cached once it succeeds; it stays null, and is retried on each
                // access, while the releaser is not a SkillBlock.
                if (m_SkillBlock == null)
                {
                    m_SkillBlock = skillReleaser as SkillBlock;
                }

                return m_SkillBlock;
            }
        }

        #region SetParam
        /// <summary>
        /// SkillBlock.CreateSkill passes its configured parameter here; the default ignores it.
        /// </summary>
        public virtual void SetParam(string param)
        {

        }
        #endregion
    }
}
