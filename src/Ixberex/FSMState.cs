namespace Ixberex
{
    /// <summary>
    /// One state of an FSMStateMachine&lt;T&gt;: entered, executed each update, exited.
    /// </summary>
    public class FSMState<T>
    {
        public virtual void Enter(T mgr)
        {
        }

        public virtual void Execute(T mgr, float dt)
        {
        }

        public virtual void Exit(T mgr)
        {
        }

        /// <summary>
        /// A fresh copy with the same field values, for factories that create a state per use.
        /// </summary>
        internal FSMState<T> CloneState()
        {
            return (FSMState<T>)MemberwiseClone();
        }
    }
}
