/*
 * A lottery machine element that can create a skill from its serialized name and parameter string,
 * and can be attached to or released from a parent. CreateSkill looks the name up in SkillFactory
 * and passes the parameter to the new skill. Bind2Parent reparents the object, turns its collider
 * on and resets its scale, while UnBind hands the object back to the pool.
 */
using SydaTia.Game;
using Ixberex;
using Ixberex.LotteryMachine;
using UnityEngine;
using DG.Tweening;

namespace SydaTia.Game
{
    public class SkillBlock : Ixberex.LotteryMachine.Element, ISkillReleaser
    {
        [SerializeField]
        protected string m_SkillName;

        [SerializeField]
        private string m_SkillParam;

        BoxCollider2D m_Collider = null;

        BoxCollider2D boxCollider
        {
            get
            {
                // The component is looked up once and cached; if it is missing, the field stays
                // null and the lookup repeats next time.
                if (m_Collider == null)
                {
                    m_Collider = GetComponent<BoxCollider2D>();
                }

                return m_Collider;
            }
        }

        void OnTriggerEnter2D(Collider2D collision)
        {
            
        }

        ////////////////////////////////////////////////////////////////////////////////////////
        /// Skill
        ////////////////////////////////////////////////////////////////////////////////////////
        protected BaseSkill CreateSkill()
        {
            // An empty name, or a name SkillFactory has no creator for, yields null, and SetParam
            // is then not called.
            if (string.IsNullOrEmpty(m_SkillName)) return null;

            // Classes registered through RegisterSkillClass are keyed by full type name, so for
            // them m_SkillName must include the namespace.
            var skill = SkillFactory.S.Create(m_SkillName);
            if (skill == null) return null;

            skill.SetParam(m_SkillParam);

            return skill;
        }

        #region OnSkillRelease
        public void OnSkillRelease(ISkill skill)
        {
            
        }
        #endregion

        #region OnSkillRemove
        public void OnSkillRemove(ISkill skill)
        {
            
        }
        #endregion

        #region Bind2Parent
        public void Bind2Parent(Transform parent)
        {
            transform.SetParent(parent);

            boxCollider.enabled = true;

            // Scale is reset after reparenting because SetParent, by default, adjusts local scale
            // to keep the world scale.
            transform.localScale = Vector3.one;
        }
        #endregion

        #region UnBind
        public void UnBind()
        {
            // Returns the object to the pool rather than destroying it, so it can be bound again
            // later.
            TMonoSingleton<GameObjectPoolMgr>.S.Recycle(gameObject);
        }
        #endregion
    }
}
