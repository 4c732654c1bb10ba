/*
 * Registers LevelControl's three in-level states (prepare, controlling and simulation) with the
 * base state factory. Each is stamped with its id so that LevelInnerStateMachine can report the
 * current id.
 */
using Ixberex;

namespace SydaTia.Game
{
    public class LevelInnerStateFactory : FSMStateFactory<LevelControl>
    {
        #region construct function
        public LevelInnerStateFactory(bool alwaysCreate)
            : base(alwaysCreate)
        {
            InitStateCreator();
        }
        #endregion

        #region InitStateCreator
        void InitStateCreator()
        {
            RegisterGameplayState(LevelControl.LevelInnerStateID.Prepare, new LevelControl.LevelInnerState_Prepare());
            RegisterGameplayState(LevelControl.LevelInnerStateID.Controlling, new LevelControl.LevelInnerState_Controlling());
            RegisterGameplayState(LevelControl.LevelInnerStateID.Simulation, new LevelControl.LevelInnerState_Simulation());
        }
        #endregion

        #region RegisterGameplayState : 注册一个gameplay状态
        void RegisterGameplayState(LevelControl.LevelInnerStateID id, LevelControl.LevelInnerState state)
        {
            // The id is set first so that currentStateID on the machine can read it back.
            state.stateID = id;
            RegisterState(id, state);
        }
        #endregion
    }
}
