/*
 * Wraps the generic state machine for GameplayMgr, installing a GameplayStateFactory at
 * construction and exposing the current state in its gameplay type and id.
 */
using Ixberex;

namespace SydaTia.Game
{
    public class GameplayStateMachine : FSMStateMachine<GameplayMgr>
    {
        #region GameplayStateMachine
        public GameplayStateMachine(GameplayMgr mgr) : base(mgr)
        {
            InitStateFactory();
        }
        #endregion

        #region currentGameplayState
        public GameplayMgr.GameplayState currentGameplayState
        {
            get { return currentState as GameplayMgr.GameplayState; }
        }
        #endregion

        #region currentStateID
        public GameplayMgr.GameplayStateID currentStateID
        {
            get
            {
                var state = currentGameplayState;
                // NONE stands for no current state, or for one that is not a
                // GameplayMgr.GameplayState.
                if (state == null) return GameplayMgr.GameplayStateID.NONE;

                return state.stateID;
            }
        }
        #endregion

        #region InitStateFactory
        void InitStateFactory()
        {
            // Created in the constructor, so the factory exists before any state change is
            // requested.
            stateFactory = new GameplayStateFactory(false);
        }
        #endregion
    }
}
