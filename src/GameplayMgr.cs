/*
 * Runs the outer level lifecycle as a state machine: init, start, playing, dying, revive, over and
 * clean. The public level methods request state changes, and each state's Enter calls the matching
 * LevelControl step and then broadcasts a level event. LevelStart and LevelRevive move straight on
 * to LevelPlaying. OnComAwake publishes the singleton and loads the gameplay root, while
 * OnComStart creates the state machine and the pools, so no level method works before OnComStart
 * has run. A counter shared by PauseLevel and ResumeLevel makes pauses nest.
 */
using System;
using UnityEngine;
using Ixberex;

namespace SydaTia.Game
{
    public class GameplayMgr : AbstractModule
    {
        /// <summary>
        /// Set to this instance in OnComAwake. LevelControl calls OnGameOver through this field.
        /// </summary>
        public static GameplayMgr S = null;

        public enum GameplayStateID
        {
            NONE,

            LevelInit,          // 关卡初始化
            LevelStart,         // 关卡开始
            LevelPlaying,       // 关卡游戏中
            LevelDying,         // 死亡等待
            LevelRevive,        // 关卡复活
            LevelOver,          // 关卡结束
            LevelClean          // 关卡清理
        }

        /// <summary>
        /// The base state does nothing on enter, exit or update. Subclasses override only the hooks
        /// they need.
        /// </summary>
        public class GameplayState : FSMState<GameplayMgr>
        {
            public GameplayStateID stateID { get; set; }

            public override void Enter(GameplayMgr mgr)
            {
            }

            public override void Exit(GameplayMgr mgr)
            {
            }

            public override void Execute(GameplayMgr mgr, float dt)
            {
            }
        }

        /// <summary>
        /// 关卡初始化状态
        /// </summary>
        public class GameplayState_LevelInit : GameplayState
        {
            public override void Enter(GameplayMgr mgr)
            {
                TMonoSingleton<LevelControl>.S.InitLevel();
                TSingleton<EventSystem>.S.Send(EventID.OnLevelInit);
            }
        }

        /// <summary>
        /// 关卡开始状态
        /// </summary>
        public class GameplayState_LevelStart : GameplayState
        {
            public override void Enter(GameplayMgr mgr)
            {
                TMonoSingleton<LevelControl>.S.StartLevel();
                TMonoSingleton<UIMgr>.S.OpenPanel<UIID>(UIID.GamePanel);
                TSingleton<EventSystem>.S.Send(EventID.OnLevelStart);
                // Requesting LevelPlaying from inside Enter means LevelStart lasts only as long as
                // this call.
                mgr.stateMachine.SetCurrentStateByID(GameplayStateID.LevelPlaying);
            }
        }

        /// <summary>
        /// 关卡游戏中状态
        /// </summary>
        public class GameplayState_LevelPlaying : GameplayState
        {
            public override void Enter(GameplayMgr mgr)
            {
                TMonoSingleton<LevelControl>.S.PlayingLevel();
            }

            public override void Execute(GameplayMgr mgr, float dt)
            {
            }
        }

        /// <summary>
        /// 关卡死亡等待状态
        /// </summary>
        public class GameplayState_LevelDying : GameplayState
        {
            /// <summary>
            /// Counts the time spent dying. Enter resets it to 0 on every death.
            /// </summary>
            private float m_DelayTime;

            public override void Enter(GameplayMgr mgr)
            {
                m_DelayTime = 0;
                TMonoSingleton<LevelControl>.S.DyingLevel();
            }

            public override void Execute(GameplayMgr mgr, float dt)
            {
                // Opens the revive panel once, after half a second. For example, with dt 0.2 the
                // value goes 0.2, 0.4, 0.6, so the panel opens on the third frame. After that the
                // value stays at or above 0.5, so the block never runs again until the next Enter.
                if (m_DelayTime < 0.5f)
                {
                    m_DelayTime += dt;

                    if (m_DelayTime >= 0.5f)
                    {
                        TMonoSingleton<UIMgr>.S.OpenPanel<UIID>(UIID.RevivePanel);
                        TSingleton<EventSystem>.S.Send(EventID.OnLevelDying);
                    }
                }
            }
        }

        /// <summary>
        /// 关卡复活状态
        /// </summary>
        public class GameplayState_LevelRevive : GameplayState
        {
            public override void Enter(GameplayMgr mgr)
            {
                TMonoSingleton<LevelControl>.S.ReviveLevel();
                // Requests the switch to LevelPlaying before the revive event is sent.
                mgr.stateMachine.SetCurrentStateByID(GameplayStateID.LevelPlaying);
                TSingleton<EventSystem>.S.Send(EventID.OnLevelRevive);
            }
        }

        /// <summary>
        /// 关卡结束状态
        /// </summary>
        public class GameplayState_LevelOver : GameplayState
        {
            public override void Enter(GameplayMgr mgr)
            {
                TMonoSingleton<LevelControl>.S.OverLevel();
                TSingleton<EventSystem>.S.Send(EventID.OnLevelOver);
            }
        }

        /// <summary>
        /// 关卡清空状态
        /// </summary>
        public class GameplayState_LevelClean : GameplayState
        {
            public override void Enter(GameplayMgr mgr)
            {
                TMonoSingleton<LevelControl>.S.CleanLevel();
                TSingleton<EventSystem>.S.Send(EventID.OnLevelClean);
            }
        }

        protected GameplayRoot m_GameplayRoot;
        private GameplayStateMachine m_StateMachine;

        /// <summary>
        /// Counts outstanding pauses. Each PauseLevel adds one and each ResumeLevel takes one away,
        /// and the level resumes only when the count returns to 0.
        /// </summary>
        private int m_PauseLock = 0;

        public GameplayMgr()
            : base()
        {
        }

        protected GameplayStateMachine stateMachine
        {
            get { return m_StateMachine; }
        }

        public GameplayRoot gameplayRoot
        {
            get { return m_GameplayRoot; }
        }

        protected override void OnComAwake()
        {
            S = this;
            LoadGameplayRoot();

            TSingleton<EventSystem>.S.Send(EventID.OnDayModeUpdate);
            TMonoSingleton<UIMgr>.S.OpenBottomPanel<UIID>(UIID.WorldUIPanel);
        }

        public override void OnComStart()
        {
            // Created here and not in OnComAwake, so InitLevel and the other level methods need
            // OnComStart to have run first.
            m_StateMachine = new GameplayStateMachine(this);

            InitBlockGroupPool();

            // OnApplicationFocusChange reads its first argument as a bool, so this event must be
            // sent with a bool first.
            TSingleton<EventSystem>.S.Register(EngineEventID.OnApplicationFocusChange, OnApplicationFocusChange);
        }

        public override void OnComUpdate(float dt)
        {
            m_StateMachine.UpdateState(dt);
        }

        public void ShareNewRecord2Social()
        {
            string shareContext = TSingleton<SocialMgr>.S.GetRandomLanguageConfig("ShareTitle");
            // If there is no share template, nothing is shared or logged.
            if (string.IsNullOrEmpty(shareContext))
            {
                return;
            }

            // The template receives the stored high score as its single format argument.
            string shareText = string.Format(shareContext, GameMgr.S.databaseModule.highScore.value);
            TSingleton<SocialMgr>.S.ShareTextWithURL(shareText, string.Empty, TSingleton<SocialMgr>.S.GetMarketDetailPageURL());

            Log.i("Share:" + shareText);
        }

        #region Level
        /// <summary>
        /// 打开无尽模式关卡
        /// </summary>
        public void OpenEndlessLevel()
        {
            TMonoSingleton<DataAnalysisMgr>.S.CustomEvent(DataAnalysisDefine.CHALLENGE_LEVENT);
            TMonoSingleton<LevelControl>.S.nextLevelID = Define.LEVEL_ENDLESS_ID;
            // Endless mode keeps the current ColorIndex instead of picking a new one as OpenLevel
            // does.
            TSingleton<EventSystem>.S.Send(EventID.OnChangeBgColor,TMonoSingleton<LevelControl>.S.ColorIndex);
            InitLevel();
            StartLevel();
        }
        /// <summary>
        /// Picks a random background colour index and sets the requested level as the next one. It
        /// then runs InitLevel and StartLevel back to back.
        /// </summary>
        public void OpenLevel(int level)
        {
            TMonoSingleton<LevelControl>.S.ColorIndex = RandomHelper.Range(0, 8);
            TMonoSingleton<LevelControl>.S.nextLevelID = level;
            TSingleton<EventSystem>.S.Send(EventID.OnChangeBgColor, TMonoSingleton<LevelControl>.S.ColorIndex);
            
            InitLevel();
            StartLevel();
            
        }


        /// <summary>
        /// 关卡状态初始化
        /// </summary>
        public void InitLevel()
        {
            // If a level is still active, meaning any state other than NONE or LevelClean, it is
            // cleaned first. This way the old level's LevelClean always runs before the new
            // LevelInit.
            if (m_StateMachine.currentStateID != GameplayStateID.NONE &&
                m_StateMachine.currentStateID != GameplayStateID.LevelClean)
            {
                m_StateMachine.SetCurrentStateByID(GameplayStateID.LevelClean, false);
            }

            m_StateMachine.SetCurrentStateByID(GameplayStateID.LevelInit, false);
            // Calls the components' resume hooks directly, without touching m_PauseLock.
            TMonoSingleton<LevelControl>.S.ResumeLevel();
        }

        /// <summary>
        /// 关卡开始
        /// </summary>
        public void StartLevel()
        {
            m_StateMachine.SetCurrentStateByID(GameplayStateID.LevelStart, false);
        }

        /// <summary>
        /// 关卡死亡
        /// </summary>
        public void OnGameOver(int diedCount)
        {
            Handheld.Vibrate();
            // Any death moves the game into LevelDying, whatever the current state.
            m_StateMachine.SetCurrentStateByID(GameplayStateID.LevelDying, false);
        }

        /// <summary>
        /// 关卡复活
        /// </summary>
        public void ReviveLevel()
        {
            m_StateMachine.SetCurrentStateByID(GameplayStateID.LevelRevive, false);
        }

        /// <summary>
        /// 关卡结束
        /// </summary>
        public void OverLevel()
        {
            // Only a level that is dying can end here. ForceOverLevel covers ending from
            // LevelPlaying.
            if (m_StateMachine.currentStateID != GameplayStateID.LevelDying)
            {
                return;
            }

            m_StateMachine.SetCurrentStateByID(GameplayStateID.LevelOver, false);
        }

        /// <summary>
        /// 关卡清理
        /// </summary>
        public void CleanLevel()
        {
            // The world UI and effects are cleared on every call, even when the state check below
            // returns early.
            WorldUIPanel.S.Clear();
            TMonoSingleton<EffectControl>.S.Clear();

            if (m_StateMachine.currentStateID != GameplayStateID.LevelOver)
            {
                return;
            }

            m_StateMachine.SetCurrentStateByID(GameplayStateID.LevelClean, false);
        }

        public void PauseLevel()
        {
            // The count goes up even when the level is not playing, so every PauseLevel call must
            // be matched by a ResumeLevel call.
            ++m_PauseLock;

            if (m_StateMachine.currentStateID != GameplayStateID.LevelPlaying)
            {
                return;
            }

            if (TMonoSingleton<LevelControl>.S.isLevelRunning)
            {
                TMonoSingleton<LevelControl>.S.PauseLevel();
            }
        }

        public void ResumeLevel()
        {
            --m_PauseLock;

            // For example, two pauses give a count of 2. The first resume brings it to 1 and does
            // nothing. The second brings it to 0 and resumes the level components.
            if (m_PauseLock == 0)
            {
                TMonoSingleton<LevelControl>.S.ResumeLevel();
            }
        }

        public void ForceOverLevel()
        {
            if (m_StateMachine.currentStateID != GameplayStateID.LevelPlaying)
            {
                return;
            }

            m_StateMachine.SetCurrentStateByID(GameplayStateID.LevelOver, false);
        }

        #endregion

        private void LoadGameplayRoot()
        {
            // The root is looked up only once. Later calls do nothing once a root is held.
            if (m_GameplayRoot == null)
            {
                // An instance already in the scene is preferred. The prefab is loaded from
                // resources only when none exists.
                GameplayRoot gameplayRoot = FindObjectOfType<GameplayRoot>();
                if (gameplayRoot == null)
                {
                    gameplayRoot = LoadGameplayRootFromRes();
                }

                m_GameplayRoot = gameplayRoot;

                if (m_GameplayRoot == null)
                {
                    Log.e("Error:GameplayRoot Is Null.");
                    return;
                }

                // The level and effect controls are set up only after a root has been found or
                // loaded.
                InitGameplayControls();
            }
        }

        protected void InitGameplayControls()
        {
            TMonoSingleton<LevelControl>.S.InitLevelControl();
            TMonoSingleton<EffectControl>.S.InitEffectControl();
        }

        /// <summary>
        /// Loads the "GameplayRoot" asset synchronously and instantiates it. The loader is recycled
        /// on every exit path. It returns null if the asset is missing or is not a GameObject.
        /// </summary>
        protected GameplayRoot LoadGameplayRootFromRes()
        {
            string gameplayPath = "GameplayRoot";
            ResLoader loader = ResLoader.Allocate("GameplayMgr");
            loader.Add2Load(gameplayPath);
            loader.LoadSync();

            IRes res = TMonoSingleton<ResMgr>.S.GetRes(gameplayPath);
            if (res == null || res.asset == null)
            {
                loader.Recycle2Cache();
                return null;
            }

            GameObject gameplayAsset = res.asset as GameObject;
            if (gameplayAsset == null)
            {
                loader.Recycle2Cache();
                return null;
            }

            GameObject go = Instantiate(gameplayAsset);
            loader.Recycle2Cache();
            // Returns null if the instantiated object has no GameplayRoot component.
            return go.GetComponent<GameplayRoot>();
        }

        /// <summary>
        /// Opens the float message panel, then fills the effect pools and the block pools.
        /// </summary>
        private void InitBlockGroupPool()
        {
            TMonoSingleton<UIMgr>.S.OpenTopPanel<EngineUI>(EngineUI.FloatMessagePanel);
            TMonoSingleton<EffectControl>.S.InitPool();
            TSingleton<BlockFactory>.S.InitPool();
        }

        private void OnApplicationFocusChange(int key, params object[] args)
        {
            // Casts the first event argument to bool, so a sender that passes anything else will
            // make this cast throw.
            bool hasFocus = (bool)args[0];
            if (hasFocus == false)
            {
                if (m_StateMachine.currentStateID != GameplayStateID.LevelPlaying)
                {
                    return;
                }
            }
        }
    }
}
