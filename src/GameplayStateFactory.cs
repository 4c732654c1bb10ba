/*
 * Registers one instance of each GameplayMgr state under its id with the base state factory.
 * RegisterGameplayState stamps each state with its id before handing it over, and
 * GameplayStateMachine reads that id back as the current state id. The alwaysCreate flag goes
 * straight to the base class.
 */
using Ixberex;

namespace SydaTia.Game
{
    public class GameplayStateFactory : FSMStateFactory<GameplayMgr>
    {
        #region construct function
        public GameplayStateFactory(bool alwaysCreate)
            : base(alwaysCreate)
        {
            InitStateCreator();
        }
        #endregion

        #region InitStateCreator
        void InitStateCreator()
        {
            // Each state object is created once here and handed to the base factory.
            RegisterGameplayState(GameplayMgr.GameplayStateID.LevelInit, new GameplayMgr.GameplayState_LevelInit());
            RegisterGameplayState(GameplayMgr.GameplayStateID.LevelStart, new GameplayMgr.GameplayState_LevelStart());
            RegisterGameplayState(GameplayMgr.GameplayStateID.LevelPlaying, new GameplayMgr.GameplayState_LevelPlaying());
            RegisterGameplayState(GameplayMgr.GameplayStateID.LevelDying, new GameplayMgr.GameplayState_LevelDying());
            RegisterGameplayState(GameplayMgr.GameplayStateID.LevelRevive, new GameplayMgr.GameplayState_LevelRevive());
            RegisterGameplayState(GameplayMgr.GameplayStateID.LevelOver, new GameplayMgr.GameplayState_LevelOver());
            RegisterGameplayState(GameplayMgr.GameplayStateID.LevelClean, new GameplayMgr.GameplayState_LevelClean());
        }
        #endregion

        #region RegisterGameplayState : 注册一个gameplay状态
        void RegisterGameplayState(GameplayMgr.GameplayStateID id, GameplayMgr.GameplayState state)
        {
            // The id must be set on the state before registration so that currentStateID can read
            // it back.
            state.stateID = id;
            RegisterState(id, state);
        }
        #endregion
    }
}
