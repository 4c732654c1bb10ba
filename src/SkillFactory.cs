/*
 * Builds skills by name from registered creator delegates. RegisterSkillClass wraps a class's
 * public parameterless constructor in a creator keyed by the full type name. RegisterCreator
 * accepts any delegate under any name but keeps only the first for each name. Create runs the
 * creator each time, or returns null for an unknown name.
 */
using Ixberex;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SydaTia.Game
{
    public class SkillFactory : TSingleton<SkillFactory>
    {
        #region SkillCreator
        public delegate BaseSkill SkillCreator();
        Dictionary<string, SkillCreator> m_CreatorMap = new Dictionary<string, SkillCreator>();
        #endregion

        #region OnSingletonInit
        public override void OnSingletonInit()
        {
            
        }
        #endregion

        #region RegisterSkillClass
        public void RegisterSkillClass(Type type)
        {
            Type[] types = new Type[0];
            var constructor = type.GetConstructor(types);
            // Types without a public parameterless constructor are skipped without a warning.
            if (constructor == null) return;

            RegisterCreator(type.FullName, () =>
            {
                // For a type that is not a BaseSkill, the cast makes this creator return null.
                return constructor.Invoke(null) as BaseSkill;
            });
        }
        #endregion

        #region RegisterCreator
        public void RegisterCreator(string name, SkillCreator creator)
        {
            // A duplicate keeps the original creator and only logs a warning.
            if (m_CreatorMap.ContainsKey(name))
            {
                Ixberex.Log.w("Already Add Creator for :" + name);
                return;
            }

            m_CreatorMap.Add(name, creator);
        }
        #endregion

        #region Create
        public BaseSkill Create(string name)
        {
            SkillCreator creator = null;
            if (m_CreatorMap.TryGetValue(name, out creator))
            {
                return creator();
            }

            return null;
        }
        #endregion
    }
}
