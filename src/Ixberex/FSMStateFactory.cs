using System;
using System.Collections.Generic;

namespace Ixberex
{
    /// <summary>
    /// Maps state ids (enum or int) to states. With alwaysCreate, each GetState gives a fresh copy
    /// of the registered state; otherwise the registered instance itself is reused.
    /// </summary>
    public class FSMStateFactory<T>
    {
        private readonly bool m_AlwaysCreate;
        private readonly Dictionary<int, FSMState<T>> m_StateMap = new Dictionary<int, FSMState<T>>();

        public FSMStateFactory(bool alwaysCreate)
        {
            m_AlwaysCreate = alwaysCreate;
        }

        /// <summary>
        /// A second registration for the same id replaces the first.
        /// </summary>
        public void RegisterState<K>(K key, FSMState<T> state)
        {
            if (state == null)
            {
                Log.w("FSMStateFactory: null state for " + key);
                return;
            }

            m_StateMap[Convert.ToInt32(key)] = state;
        }

        /// <summary>
        /// The state registered for key, or null when none is.
        /// </summary>
        public FSMState<T> GetState<K>(K key)
        {
            FSMState<T> state;
            if (!m_StateMap.TryGetValue(Convert.ToInt32(key), out state))
            {
                return null;
            }

            return m_AlwaysCreate ? state.CloneState() : state;
        }
    }
}
