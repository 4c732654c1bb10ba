namespace Ixberex
{
    /// <summary>
    /// A skill run by an AbstractSkillSystem: released from a releaser, updated each frame
    /// until it reports isSkillFinish, then removed.
    /// </summary>
    public class AbstractSkill : ISkill
    {
        private ISkillReleaser m_SkillReleaser;

        protected ISkillReleaser skillReleaser
        {
            get { return m_SkillReleaser; }
        }

        public bool isSkillFinish { get; protected set; }

        internal void Release(ISkillReleaser releaser)
        {
            m_SkillReleaser = releaser;
            isSkillFinish = false;
            OnSkillRelease();
            if (m_SkillReleaser != null)
            {
                m_SkillReleaser.OnSkillRelease(this);
            }
        }

        internal void Remove()
        {
            OnSkillRemove();
            ISkillReleaser releaser = m_SkillReleaser;
            m_SkillReleaser = null;
            if (releaser != null)
            {
                releaser.OnSkillRemove(this);
            }
        }

        /// <summary>
        /// Runs when the skill is added to a skill system, after skillReleaser is set.
        /// </summary>
        protected virtual void OnSkillRelease()
        {
        }

        /// <summary>
        /// Runs each AbstractSkillSystem.Update while the skill is active.
        /// </summary>
        protected internal virtual void OnSkillUpdate(float dt)
        {
        }

        /// <summary>
        /// Runs when the skill leaves its skill system, before the releaser is told.
        /// </summary>
        protected virtual void OnSkillRemove()
        {
        }
    }
}
