using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// The object a skill is released from: told when a skill of it is released and removed,
    /// and bound to / unbound from the scene object that carries it.
    /// </summary>
    public interface ISkillReleaser
    {
        void OnSkillRelease(ISkill skill);

        void OnSkillRemove(ISkill skill);

        void Bind2Parent(Transform parent);

        void UnBind();
    }
}
