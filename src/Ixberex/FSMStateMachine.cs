namespace Ixberex
{
    /// <summary>
    /// Holds the current state of a manager T. A change exits the old state, makes the new one
    /// current, enters it, then calls OnCurrentStateChange. A state may change the state from its
    /// Enter; the later change then wins.
    /// </summary>
    public class FSMStateMachine<T>
    {
        private readonly T m_Mgr;
        private FSMState<T> m_CurrentState;
        private FSMStateFactory<T> m_StateFactory;

        public FSMStateMachine(T mgr)
        {
            m_Mgr = mgr;
        }

        public FSMState<T> currentState
        {
            get { return m_CurrentState; }
        }

        public FSMStateFactory<T> stateFactory
        {
            set { m_StateFactory = value; }
        }

        /// <summary>
        /// Switches to the state registered for key. When it is already the current state, reset
        /// true exits and enters it again; reset false leaves it as it is.
        /// </summary>
        public void SetCurrentStateByID<K>(K key, bool reset = true)
        {
            if (m_StateFactory == null)
            {
                Log.e("FSMStateMachine: no state factory, cannot change to " + key);
                return;
            }

            FSMState<T> state = m_StateFactory.GetState(key);
            if (state == null)
            {
                Log.w("FSMStateMachine: no state registered for " + key);
                return;
            }

            if (state == m_CurrentState && !reset)
            {
                return;
            }

            ChangeState(state);
        }

        /// <summary>
        /// Switches to state; null leaves the current state and stays without one. Setting the
        /// current state again does nothing.
        /// </summary>
        public void SetCurrentState(FSMState<T> state)
        {
            if (state == m_CurrentState)
            {
                return;
            }

            ChangeState(state);
        }

        public void UpdateState(float dt)
        {
            if (m_CurrentState != null)
            {
                m_CurrentState.Execute(m_Mgr, dt);
            }
        }

        protected virtual void OnCurrentStateChange()
        {
        }

        private void ChangeState(FSMState<T> state)
        {
            if (m_CurrentState != null)
            {
                m_CurrentState.Exit(m_Mgr);
            }

            m_CurrentState = state;

            if (m_CurrentState != null)
            {
                m_CurrentState.Enter(m_Mgr);
            }

            OnCurrentStateChange();
        }
    }
}
