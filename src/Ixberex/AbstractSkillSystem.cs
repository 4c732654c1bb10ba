using System.Collections.Generic;

namespace Ixberex
{
    /// <summary>
    /// The active skills of a level: Update drives them and removes the ones that have finished.
    /// </summary>
    public class AbstractSkillSystem
    {
        private readonly List<AbstractSkill> m_SkillList = new List<AbstractSkill>();
        private readonly List<AbstractSkill> m_UpdateList = new List<AbstractSkill>();

        public AbstractSkillSystem()
        {
        }

        /// <summary>
        /// Releases skill from releaser (may be null) and keeps it active until it finishes or is
        /// removed.
        /// </summary>
        public void AddSkill(AbstractSkill skill, ISkillReleaser releaser)
        {
            if (skill == null || m_SkillList.Contains(skill))
            {
                return;
            }

            m_SkillList.Add(skill);
            skill.Release(releaser);
        }

        public void RemoveSkill(AbstractSkill skill)
        {
            if (skill == null || !m_SkillList.Remove(skill))
            {
                return;
            }

            skill.Remove();
        }

        public void RemoveAllSkill()
        {
            while (m_SkillList.Count > 0)
            {
                RemoveSkill(m_SkillList[m_SkillList.Count - 1]);
            }
        }

        public void Update(float dt)
        {
            if (m_SkillList.Count == 0)
            {
                return;
            }

            m_UpdateList.Clear();
            m_UpdateList.AddRange(m_SkillList);
            for (int i = 0; i < m_UpdateList.Count; ++i)
            {
                AbstractSkill skill = m_UpdateList[i];
                // A skill removed by an earlier one in this update is skipped.
                if (!m_SkillList.Contains(skill))
                {
                    continue;
                }

                if (!skill.isSkillFinish)
                {
                    skill.OnSkillUpdate(dt);
                }

                if (skill.isSkillFinish)
                {
                    RemoveSkill(skill);
                }
            }

            m_UpdateList.Clear();
        }
    }
}
