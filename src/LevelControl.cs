/*
 * Owns the state of a single level: its id, score, death count, timing, speed scale and the list
 * of level components. It forwards every lifecycle step from GameplayMgr to those components. An
 * inner state machine repeats the turn cycle Prepare, Controlling, Simulation, Prepare, driven by
 * the OnPrepareFinish, OnControllingFinish and OnSimulationFinish callbacks. Update ticks this
 * machine, the skill system and the score tracker only while isLevelRunning is true.
 * InitLevelControl must run once before InitLevel, because it creates the model, the skill system
 * and the state machine.
 */
using UnityEngine;
using Ixberex;

namespace SydaTia.Game
{
    public class LevelControl : TMonoSingleton<LevelControl>
    {
        /// <summary>
        /// 每行含有的最多方块数量
        /// </summary>
        [SerializeField] private Ixberex.Vector2Int m_GridSize;



        /// <summary>
        /// 关卡组件配置
        /// </summary>
        [SerializeField] private LevelComponment[] m_LevelComponment;

        /// <summary>
        /// 状态追踪
        /// </summary>
        [SerializeField] private LevelStateTracker m_StateTracker;

        /// <summary>
        /// 速度缩放系数（用于加速模拟）
        /// </summary>
        private float m_SpeedScale = 1;
        public float speedScale
        {
            get { return m_SpeedScale; }
        }

        /// <summary>
        /// 存储层数关卡关卡数据
        /// </summary>
        private LevelModel m_LevelModel;

        /// <summary>
        /// Created in InitLevelControl. All its skills are removed on init and on clean.
        /// </summary>
        private SkillSystem m_SkillSystem;
        
        /// <summary>
        /// 关卡时间
        /// </summary>
        private long m_StartTime;

        /// <summary>
        /// 是否在运行中
        /// </summary>
        private bool m_IsRunning;

        /// <summary>
        /// 死亡次数
        /// </summary>
        private int m_DiedCount;

        /// <summary>
        /// 历史最高记录
        /// </summary>
        private int m_HistoryHighScore;

        /// <summary>
        /// 下一关的关卡ID
        /// </summary>
        private int m_NextLevelID;

        /// <summary>
        /// 当前关卡ID
        /// </summary>
        private int m_CurrentLevelID;

        /// <summary>
        /// 消除方块数量
        /// </summary>
        public int m_ClearBlockNum;

        /// <summary>
        /// 得分
        /// </summary>
        private int m_Score;

        /// <summary>
        /// 游戏时间
        /// </summary>
        private float m_PlayTime;
        public float PlayTime
        {
            get { return m_PlayTime; }
            set { m_PlayTime = value; }

        }
        /// <summary>
        /// 游戏时间
        /// </summary>
        private float m_LastPlayTime;
        public float PlayLastTime
        {
            get { return m_LastPlayTime; }
            set { m_LastPlayTime = value; }
        }

        private int m_ColorIndex;
        public int ColorIndex
        {
            get { return m_ColorIndex; }
            set { m_ColorIndex = value; }
        }

        #region Gameplay States
        /// <summary>
        /// 关卡内部状态机
        /// </summary>
        private LevelInnerStateMachine m_StateMachine;

        public enum LevelInnerStateID
        {
            NONE,

            Prepare,
            Controlling,
            Simulation
        }

        /// <summary>
        /// Base inner state whose hooks do nothing. Subclasses override only what they need.
        /// </summary>
        public class LevelInnerState : FSMState<LevelControl>
        {
            public LevelInnerStateID stateID { get; set; }

            public override void Enter(LevelControl mgr)
            {
            }

            public override void Exit(LevelControl mgr)
            {
            }

            public override void Execute(LevelControl mgr, float dt)
            {
            }
        }

        public class LevelInnerState_Prepare : LevelInnerState
        {
            /// <summary>
            /// Prepare asks the block control to set up the next line. The block side then calls
            /// OnPrepareFinish to move on to Controlling.
            /// </summary>
            public override void Enter(LevelControl mgr)
            {
                mgr.blockControl.PrepareNextLineBlocks();
            }
        }

        public class LevelInnerState_Controlling : LevelInnerState
        {
            public override void Enter(LevelControl mgr)
            {
                // The ball accepts player control only while the Controlling state is active,
                // because Exit turns it back off.
                mgr.ballControl.controllAble = true;
            }

            public override void Exit(LevelControl mgr)
            {
                mgr.ballControl.controllAble = false;
            }
        }

        public class LevelInnerState_Simulation : LevelInnerState
        {
            /// <summary>
            /// A positive value means time is still being counted toward the speed-up. A value of
            /// -1 means the speed-up has already fired for this simulation.
            /// </summary>
            protected float m_Duration;

            public override void Enter(LevelControl mgr)
            {
                // Starts at a small positive value rather than 0, so that the m_Duration > 0 check
                // in Execute passes from the first frame.
                m_Duration = 0.01f;
            }

            public override void Execute(LevelControl mgr, float dt)
            {
                if (m_Duration > 0)
                {
                    m_Duration += dt;

                    // For example, with speedUpTime 2 and dt 0.5 the value goes 0.51, 1.01, 1.51,
                    // 2.01. The simulation speeds up on the fourth frame, and then counting stops
                    // at -1.
                    if (m_Duration > TMonoSingleton<GameplayConfig>.S.speedUpTime)
                    {
                        m_Duration = -1;
                        mgr.SpeedUpSimulation();
                    }
                }
            }

            public override void Exit(LevelControl mgr)
            {
                // Leaving Simulation always restores normal speed and tells the boost control that
                // the simulation has finished.
                mgr.SpeedDownSimulation();
                mgr.boostControl.OnLevelSimulationFinish();
            }
        }
        #endregion

        public Ixberex.Vector2Int gridSize
        {
            get { return m_GridSize; }
        }

        public int historyHighScore
        {
            get { return m_HistoryHighScore; }
        }

        public BlockControl blockControl
        {
            get;
            set;
        }

        public BallControl ballControl
        {
            get;
            set;
        }

        public PropControl propControl
        {
            get;
            set;

        }

        public BoostControl boostControl
        {
            get;
            set;
        }

        public BlocksView blockView
        {
            get;
            set;
        }

        public bool isLevelRunning
        {
            get { return m_IsRunning; }
            set { m_IsRunning = value; }
        }

        public long levelStartTime
        {
            get { return m_StartTime; }
        }

        public int nextLevelID
        {
            get { return m_NextLevelID; }
            set { m_NextLevelID = value; }
        }

        public int currentLevelID
        {
            get { return m_CurrentLevelID; }
        }

        public int diedCount
        {
            get { return m_DiedCount; }
        }
  

        public LevelModel levelModel
        {
            get { return m_LevelModel; }
        }

        public LevelInfo levelInfo
        {
            get
            {
                return m_LevelModel.levelInfo;
            }
        }

        public TDLevel levelData
        {
            get { return m_LevelModel.levelData; }    
        }

        public LevelInnerStateID levelInnerStateID
        {
            get { return m_StateMachine.currentStateID; }
        }

        public int levelScore
        {
            get { return m_Score; }
        }

        public void OnReachBottom()
        {
            // Counts deaths for this level and hands off to GameplayMgr, which switches to
            // LevelDying.
            m_DiedCount += 1;
            GameplayMgr.S.OnGameOver(m_DiedCount);
        }

        public void OnPrepareFinish()
        {
            m_StateMachine.SetCurrentStateByID(LevelInnerStateID.Controlling);
        }

        public void OnControllingFinish()
        {
            m_StateMachine.SetCurrentStateByID(LevelInnerStateID.Simulation);
        }

        public void OnSimulationFinish()
        {
            m_StateMachine.SetCurrentStateByID(LevelInnerStateID.Prepare);
        }

        public void SpeedUpSimulation()
        {
            // A scale above 1 means the simulation is already sped up, so the event is not sent
            // again.
            if (m_SpeedScale > 1)
            {
                return;
            }

            m_SpeedScale = TMonoSingleton<GameplayConfig>.S.speedUpScale;
            TSingleton<EventSystem>.S.Send(EventID.OnSimulationSpeedChange);
        }

        public void SpeedDownSimulation()
        {
            // The event is sent only when the scale actually changes back to 1.
            if (m_SpeedScale > 1)
            {
                m_SpeedScale = 1;
                TSingleton<EventSystem>.S.Send(EventID.OnSimulationSpeedChange);
            }
        }

        public void InitLevelControl()
        {
            m_SkillSystem = new SkillSystem();
            m_LevelModel = new LevelModel();
            m_StateMachine = new LevelInnerStateMachine(this);

            // If no components were assigned in the Inspector, every LevelComponment on this
            // GameObject is used.
            if (m_LevelComponment == null || m_LevelComponment.Length == 0)
            {
                m_LevelComponment = GetComponents<LevelComponment>();
            }

            for (int i = 0; i < m_LevelComponment.Length; i++)
            {
                // Assigning the control runs each component's OnLevelComponmentInit.
                m_LevelComponment[i].levelControl = this;
            }
        }

        public void InitLevel()
        {
            // The id set through nextLevelID becomes the current level, and the model loads its
            // data.
            m_CurrentLevelID = m_NextLevelID;
            m_LevelModel.SetLevelID(m_CurrentLevelID);
            m_SkillSystem.RemoveAllSkill();
            m_IsRunning = false;
            m_DiedCount = 0;
            m_Score = 0;

            for (int i = 0; i < m_LevelComponment.Length; i++)
            {
                m_LevelComponment[i].OnLevelInit();
            }
        }

        public void StartLevel()
        {
            // The level stays not running during start, so Update does not tick anything until
            // PlayingLevel sets the flag.
            m_IsRunning = false;

            for (int i = 0; i < m_LevelComponment.Length; i++)
            {
                m_LevelComponment[i].OnLevelStart();
            }

            // Records the start time in seconds, exposed through levelStartTime.
            m_StartTime = Helper.GetCurrentTimeSecond();
            TMonoSingleton<DataAnalysisMgr>.S.LevelBegin(TMonoSingleton<LevelControl>.S.currentLevelID.ToString());

            // Every level begins its turn cycle in Prepare.
            m_StateMachine.SetCurrentStateByID(LevelInnerStateID.Prepare);
        }

        public void PlayingLevel()
        {
            m_IsRunning = true;

            for (int i = 0; i < m_LevelComponment.Length; i++)
            {
                m_LevelComponment[i].OnLevelPlaying();
            }
        }

        public void PauseLevel()
        {
            for (int i = 0; i < m_LevelComponment.Length; i++)
            {
                m_LevelComponment[i].OnLevelPause();
            }
        }

        public void ResumeLevel()
        {
            for (int i = 0; i < m_LevelComponment.Length; i++)
            {
                m_LevelComponment[i].OnLevelResume();
            }
        }

        public void OverLevel()
        {
            // Clears the running flag, runs each component's over hook, reports completion and the
            // score to analytics, then flushes the saved data.
            m_IsRunning = false;

            for (int i = 0; i < m_LevelComponment.Length; i++)
            {
                m_LevelComponment[i].OnLevelOver();
            }
            TMonoSingleton<DataAnalysisMgr>.S.LevelComplate(m_CurrentLevelID.ToString());
            TMonoSingleton<DataAnalysisMgr>.S.CustomEvent(DataAnalysisDefine.LEVELID_SCORE, levelScore.ToString());
            GameMgr.S.databaseModule.FlushData();
        }

        public void CleanLevel()
        {
            m_SkillSystem.RemoveAllSkill();
            m_IsRunning = false;

            for (int i = 0; i < m_LevelComponment.Length; i++)
            {
                m_LevelComponment[i].OnLevelClean();
            }

            // Clears the inner state, so the next StartLevel begins from a fresh Prepare.
            m_StateMachine.SetCurrentState(null);
        }

        public void DyingLevel()
        {
            m_IsRunning = false;

            for (int i = 0; i < m_LevelComponment.Length; i++)
            {
                m_LevelComponment[i].OnLevelDying();
            }
            TMonoSingleton<DataAnalysisMgr>.S.LevelFailed(m_CurrentLevelID.ToString(), "Dead");
        }

        public void ReviveLevel()
        {
            m_IsRunning = true;
            // Calls the block handler's DestroyLastLine before the components' revive hooks run.
            blockControl.blockInfoHandler.DestroyLastLine(2);
            for (int i = 0; i < m_LevelComponment.Length; i++)
            {
                m_LevelComponment[i].OnLevelRevive();
            }

            // After the configured ball reset time, OnReviveLevelTimeTick moves the turn cycle to
            // Controlling so the player can act again.
            TMonoSingleton<Timer>.S.Post2Really(OnReviveLevelTimeTick, TMonoSingleton<GameplayConfig>.S.ballResetTime);
        }

        protected void OnReviveLevelTimeTick(int count)
        {
            OnPrepareFinish();
            TMonoSingleton<DataAnalysisMgr>.S.CustomEvent(DataAnalysisDefine.EVENTID_REVIVE);
        }

        public void AddScore(int score = 0)
        {
            // Adds m_ClearBlockNum multiplied by BLOCK_SCORE. For example, 3 cleared blocks with a
            // block score of 10 add 30. Listeners are then told that the score changed.
            m_Score += TMonoSingleton<LevelControl>.S.m_ClearBlockNum * Define.BLOCK_SCORE;
      
            TSingleton<EventSystem>.S.Send(EventID.OnLevelScoreUpdate);
        }
        protected void Update()
        {
            // Nothing ticks while the level is not running, which covers the start, dying and over
            // stages.
            if (!isLevelRunning)
            {
                return;
            }

            m_StateMachine.UpdateState(UnityEngine.Time.deltaTime);

            if (m_SkillSystem != null)
            {
                m_SkillSystem.Update(UnityEngine.Time.deltaTime);
            }

            // Checks the score every frame, so a beyond-user tip appears in the frame the score
            // passes its target.
            m_StateTracker.Tracker();
            if (m_CurrentLevelID == Define.LEVEL_ENDLESS_ID)
            {
                // Play time is tracked only in endless mode, as the time since the scene loaded
                // minus PlayLastTime.
                m_PlayTime = UnityEngine.Time.timeSinceLevelLoad - m_LastPlayTime;
            }
          
        }

        /// <summary>
        /// Converts the score into 0 to 3 stars using the three thresholds from the level table. A
        /// score must be strictly above a threshold to earn that star. For example, with thresholds
        /// 100, 200 and 300: a score of 100 gives 0, 150 or 200 gives 1, 250 gives 2, and 301 gives
        /// 3.
        /// </summary>
        public int CalcStarNum()
        {
            int score = levelScore;
            int star1 = TDLevelTable.GetData(TMonoSingleton<LevelControl>.S.currentLevelID).score1;
            int star2 = TDLevelTable.GetData(TMonoSingleton<LevelControl>.S.currentLevelID).score2;
            int star3 = TDLevelTable.GetData(TMonoSingleton<LevelControl>.S.currentLevelID).score3;
            if (score > star1 && score <= star2) { return 1; }
            if (score > star2 && score <= star3) { return 2; }
            if (score > star3 ) { return 3; }
            return 0;
        }
    }
}
