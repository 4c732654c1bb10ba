/*
 * State machine for LevelControl's in-level states. It installs a LevelInnerStateFactory when
 * constructed, exposes the current state and its id, and broadcasts OnLevelInnerStateChange
 * whenever the base machine reports a state change.
 */
using Ixberex;

namespace SydaTia.Game
{
    public class LevelInnerStateMachine : FSMStateMachine<LevelControl>
    {
        #region LevelInnerStateMachine
        public LevelInnerStateMachine(LevelControl mgr) : base(mgr)
        {
            InitStateFactory();
        }
        #endregion

        #region currentLevelInnerState
        public LevelControl.LevelInnerState currentLevelInnerState
        {
            get { return currentState as LevelControl.LevelInnerState; }
        }
        #endregion

        #region currentStateID
        public LevelControl.LevelInnerStateID currentStateID
        {
            get
            {
                var state = currentLevelInnerState;
                // NONE covers both no current state and a state of another type.
                if (state == null) return LevelControl.LevelInnerStateID.NONE;

                return state.stateID;
            }
        }
        #endregion

        #region InitStateFactory
        void InitStateFactory()
        {
            stateFactory = new LevelInnerStateFactory(false);
        }
        #endregion

        #region OnCurrentStateChange
        protected override void OnCurrentStateChange()
        {
            // The event carries no arguments, so listeners must look up the new state themselves.
            TSingleton<EventSystem>.S.Send(EventID.OnLevelInnerStateChange);
        }
        #endregion
    }
}
