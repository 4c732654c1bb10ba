/*
 * Runs the level's ball volley: it fills a list from a pool, turns touch input or a slider percent
 * into an aim direction that ShootSigntLine previews, and then Update fires the balls one at a
 * time at a fixed interval. Each landing ball calls RecycleBall, which gathers it at the first
 * ball that landed (the head) and counts it. When every ball is back, or ForceFinishSimulation
 * pulls them all in, FinishSimulation ends the round, applies props and then signals the level
 * control after a delay. m_Shooting, m_Simulationing, m_HeadBall and m_RecycleBallCount carry this
 * round state between the touch handlers, Update and the recycle callbacks.
 */
namespace SydaTia.Game
{
    using Ixberex;
    using UnityEngine;
    using System;
    using HedgehogTeam.EasyTouch;
    using System.Collections.Generic;
    using DG.Tweening;

    public class BallControl : LevelComponment
    {
        [SerializeField] protected Transform m_BallRoot;
        [SerializeField] private Transform m_BottomEdge;
        [SerializeField] private Transform m_TopEdge;
        [SerializeField] private Ease m_EaseType;
        [SerializeField] private ShootSigntLine m_SignLine;

        protected BallInfo m_BallInfo;
        protected List<Ball> m_AllBallList;

        protected Camera m_GameplayCamera;
        protected ResLoader m_ResLoader;
        protected GameObjectPool m_Pool;

        /// <summary>
        /// True while balls are still waiting to be launched; Shoot() clears it after the last one.
        /// </summary>
        protected bool m_Shooting;
        /// <summary>
        /// True from Shoot(dir) until FinishSimulation. It blocks a second round end.
        /// </summary>
        protected bool m_Simulationing;

        /// <summary>
        /// Countdown to the next launch. It starts at -1 so the first ball fires on the first
        /// Update.
        /// </summary>
        protected float m_ShootingTime;
        protected Vector2 m_ShootingDir;

        protected float m_BottomEdgeY;
        protected float m_TopEdgeY;

        /// <summary>
        /// Number of balls that have landed this round. Between rounds it equals the list size and
        /// is the number shown on the label.
        /// </summary>
        protected int m_RecycleBallCount;
        protected int m_ShootIndex;

        protected bool m_ControllAble;
        /// <summary>
        /// First ball to land this round, and the launch point for the next one. It is null from
        /// Shoot until a ball lands; the input handlers fall back to the first ball in the list.
        /// </summary>
        protected Ball m_HeadBall;
        /// <summary>
        /// Radius read from the prefab; used as the resting y for balls placed at the root.
        /// </summary>
        protected float m_BallRadium;

        protected bool m_IsSliderMode;

        public bool controllAble
        {
            get {
                return m_ControllAble;
            }
            set
            {
                m_ControllAble = value;
            }
        }

        public bool isSimulationing { get { return m_Simulationing; } }
        public int recycleBallCount
        {
            get {
                return m_RecycleBallCount;
            }
            set
            {
                m_RecycleBallCount = value;
                // The label moves only when the count becomes 1, which is when the first ball
                // lands and becomes the head.
                UpdateBallCountLabel(m_RecycleBallCount == 1);
            }
        }

        public BallInfo ballInfo
        {
            get
            {
                return m_BallInfo;
            }
        }

        public int ballCount
        {
            get
            {
                // Reports 1 when there is no ball info, that is, before init or after clean.
                if (m_BallInfo == null)
                    return 1;

                return m_BallInfo.ballCount;
            }
        }

        protected override void OnLevelComponmentInit()
        {
            EasyTouch.On_TouchDown += OnTouchStart;
            EasyTouch.On_TouchUp += OnTouchEnd;

            EventSystem.S.Register(EventID.OnSimulationSpeedChange, OnSpeedUpdateEvent);
            m_GameplayCamera = GameplayMgr.S.gameplayRoot.gameplayCamera;
            levelControl.ballControl = this;
            m_AllBallList = new List<Ball>();
        }

        public override void OnLevelStart()
        {
            EasyTouch.instance.enable = true;
        }

        public override void OnLevelInit()
        {
            m_BallInfo = levelControl.levelInfo.ballInfo;
            m_Simulationing = false;

            m_IsSliderMode = false;
            m_Shooting = false;
            m_HeadBall = null;

            m_AllBallList.Clear();

            InitBallPool();
            LoadBalls();

            // The round starts with every ball counted as ready.
            m_RecycleBallCount = m_AllBallList.Count;
            UpdateBallCountLabel(true);

            // Touches count only between the bottom edge plus one ball diameter and the top edge.
            // For example, an edge at -4 with radius 0.15 gives -3.7. This needs LoadBalls to have
            // created at least one ball.
            m_BottomEdgeY = m_BottomEdge.position.y + m_AllBallList[0].radium * 2;
            m_TopEdgeY = m_TopEdge.position.y;
        }

        public override void OnLevelClean()
        {
            EasyTouch.instance.enable = false;

            for (int i = m_AllBallList.Count - 1; i >= 0; i--)
            {
                m_Pool.Recycle(m_AllBallList[i].gameObject);
            }

            m_AllBallList.Clear();

            m_IsSliderMode = false;
            m_ControllAble = false;
            m_BallInfo = null;

            m_SignLine.gameObject.SetActive(false);
            WorldUIPanel.S.UpdateBallTextLabel(0);
        }

        public override void OnLevelPause()
        {
            // A time scale of zero freezes physics and the deltaTime-based launch countdown in
            // Update.
            Time.timeScale = 0;

            if (EasyTouch.instance.enable)
            {
                EasyTouch.instance.enable = false;
            }
        }

        public override void OnLevelResume()
        {
            Time.timeScale = 1;

            if (!EasyTouch.instance.enable)
            {
                EasyTouch.instance.enable = true;
            }
        }

        public override void OnLevelRevive()
        {
            // Reapplies props, which may add balls, and then counts the full list again.
            CheckAddNewBalls();
            m_RecycleBallCount = m_AllBallList.Count;
            UpdateBallCountLabel(true);
        }

        public void ForceFinishSimulation()
        {
            if (!isLevelRunning)
                return;

            if (!m_Simulationing)
                return;

            // Balls gather at the head if one has landed; otherwise they gather at the resting
            // point at the root's centre.
            Vector3 pos = new Vector3(0, m_BallRadium, 0);
            if (m_HeadBall != null)
            {
                pos = m_HeadBall.transform.localPosition;
            }

            float time = 0;
            // Every ball is pulled in, even ones that have already landed. The longest move time
            // is used, so with times of 0.3 and 0.8 the level is told after 0.8. The balls leave
            // simulation mode, so later OnHitBottom calls are ignored.
            for (int i = m_AllBallList.Count - 1; i >= 0; i--)
            {
                float moveTime = m_AllBallList[i].ForceFinishSimulation(pos, GameplayConfig.S.ballForceFinishSpeed, m_EaseType);
                if (moveTime > time)
                    time = moveTime;
            }

            FinishSimulation(time);
        }

        public void SetSliderMode(bool state)
        {
            m_IsSliderMode = state;
        }

        public void RecycleBall(Ball ball)
        {
            // The first ball back becomes the head. ResetBallPosition then snaps it to the floor
            // at its own x, and later balls tween to it.
            if (m_HeadBall == null)
            {
                m_HeadBall = ball;
            }

            ResetBallPosition(m_HeadBall, ball);

            // The pre-increment goes through the property setter, so the label updates. The round
            // ends when the last ball returns.
            if (++recycleBallCount == m_AllBallList.Count)
            {
                FinishSimulation(GameplayConfig.S.ballResetTime);
            }
        }

        protected void UpdateBallCountLabel(bool updatePosition)
        {
            WorldUIPanel.S.UpdateBallTextLabel(m_RecycleBallCount);

            if (!updatePosition)
                return;

            // The label sits over the head, or over the root's resting point if no ball has landed
            // yet.
            Vector3 pos = m_BallRoot.TransformPoint(new Vector3(0, m_BallRadium, 0));
            if (m_HeadBall != null)
            {
                pos = m_HeadBall.transform.position;
            }

            WorldUIPanel.S.UpdateBallTextLabelPosition(pos);
        }

        protected void FinishSimulation(float resetTime)
        {
            if (!m_Simulationing)
                return;

            m_Simulationing = false;
            m_Shooting = false;

            // Props are applied before recounting, so any balls they add are included in the
            // count.
            CheckAddNewBalls();

            m_RecycleBallCount = m_AllBallList.Count;
            UpdateBallCountLabel(true);

            // The level control is told only after resetTime, so the gathering tweens can play out
            // first.
            Timer.S.Post2Scale(OnSimulationFinishTick, resetTime);

            EventSystem.S.Send(EventID.OnSimulationEnd);
        }

        protected void CheckAddNewBalls()
        {
            levelControl.propControl.ApplyAllProps();
        }

        protected void OnSimulationFinishTick(int count)
        {
            levelControl.OnSimulationFinish();
        }

        protected void InitBallPool()
        {
            // Pools are keyed by prefab name, so a level that uses the same ball type keeps the
            // existing pool.
            TDBall data = TDBallTable.GetData(m_BallInfo.ballID);
            string poolName = data.prefabName;

            if(m_Pool != null)
            {
                if (m_Pool.poolName == poolName)
                    return;

                // When the ball type changes, the old pool and its loaded resources are released
                // before a new one is built.
                m_Pool.RemoveAllObject(true, false);
                m_ResLoader.ReleaseAllRes();
                m_Pool = null;
            }

            if(m_ResLoader == null)
            {
                m_ResLoader = ResLoader.Allocate("BallControl");
            }

            m_ResLoader.Add2Load(data.spriteName);
            GameObject prefab = m_ResLoader.LoadSync(poolName) as GameObject;
            m_Pool = GameObjectPoolMgr.S.CreatePool(poolName, prefab, 1000, 10);

            m_BallRadium = prefab.GetComponent<Ball>().radium;
        }

        /// <summary>
        /// Spawns a ball at a world point and tweens it to the head, or to the root's resting
        /// point. The landed count is not raised here; FinishSimulation recounts from the list.
        /// </summary>
        public void AddNewBall(Vector3 worldPosition)
        {
            Ball newBall = CreateBall();
            m_AllBallList.Add(newBall);
            m_BallInfo.ballCount++;

            newBall.transform.position = worldPosition;
            ResetBallPosition(m_HeadBall, newBall);
        }

        /// <summary>
        /// Adds balls straight to the gathering point and raises both the ball info and the ready
        /// count. Only the label text is refreshed.
        /// </summary>
        public void AddNewBall(int count)
        {
            for (int i = 0; i < count; i++)
            {
                Ball newBall = CreateBall();
                ResetBallPosition(m_HeadBall, newBall);
                m_AllBallList.Add(newBall);
            }

            m_BallInfo.ballCount += count;

            m_RecycleBallCount += count;
            UpdateBallCountLabel(false);
        }

        /// <summary>
        /// Removes balls from the end of the list. count must not exceed the list size.
        /// </summary>
        public void RemoveBall(int count)
        {
            m_BallInfo.ballCount -= count;
            
            m_RecycleBallCount -= count;

            int index = m_AllBallList.Count - 1;
            for (; count > 0; count--)
            {
                m_Pool.Recycle(m_AllBallList[index].gameObject);
                m_AllBallList.RemoveAt(index);
                index--;
            }

            UpdateBallCountLabel(false);
        }

        public void ShootWithDir(float precent)
        {
            if (!CheckIsShootAble())
                return;

            // Slider path: the percent is turned into an angle instead of using a touch point.
            Vector2 nextDir = Precent2ShootDir(precent);
            Shoot(nextDir);
        }

        public void SetShootDir(float precent)
        {
            if (!isLevelRunning)
                return;

            if (!m_ControllAble)
                return;

            // No head yet means no ball has landed, so aiming starts from the first ball.
            if (m_HeadBall == null)
            {
                m_HeadBall = m_AllBallList[0];
            }

            Vector2 nextDir = Precent2ShootDir(precent);
            Vector2 ori = m_HeadBall.transform.position;
            m_SignLine.SetOriAndDirection(ori, nextDir, m_HeadBall.radium);
        }

        protected void LoadBalls()
        {
            // Creates only the shortfall between ballCount and the list. The loop runs count
            // times, and zero or a negative value creates nothing.
            int count = ballCount - m_AllBallList.Count;
            while (--count >= 0)
            {
                Ball newBall = CreateBall();
                m_AllBallList.Add(newBall);
            }
        }

        protected Ball CreateBall()
        {
            GameObject ballObj = m_Pool.Allocate();
            Ball ball = ballObj.GetComponent<Ball>();

            // Parenting with worldPositionStays false, then placing the ball on the root's centre
            // at resting height.
            ball.transform.SetParent(m_BallRoot, false);
            ball.transform.localPosition = new Vector3(0, m_BallRadium, 0);
            ball.transform.localRotation = Quaternion.identity;

            return ball;
        }

        private void OnTouchStart(Gesture ges)
        {
            if (!isLevelRunning)
                return;

            if (!m_ControllAble)
                return;

            if (m_IsSliderMode)
                return;

            Vector2 pos = m_GameplayCamera.ScreenToWorldPoint(ges.position);
            // Touches outside the play band hide the sight line and do nothing else.
            if (pos.y <= m_BottomEdgeY || pos.y >= m_TopEdgeY)
            {
                m_SignLine.gameObject.SetActive(false);
                return;
            }

            if (m_HeadBall == null)
            {
                m_HeadBall = m_AllBallList[0];
            }

            Vector2 ori = m_HeadBall.transform.position;
            // The aim vector is the touch point minus the head's position; Shoot normalizes it.
            Vector2 dir = pos - ori;
            m_SignLine.SetOriAndDirection(ori, dir, m_HeadBall.radium);
        }

        protected bool CheckIsShootAble()
        {
            if (!isLevelRunning)
                return false;

            if (!m_ControllAble)
                return false;

            if (m_AllBallList.Count == 0)
                return false;

            return true;
        }

        private void OnTouchEnd(Gesture ges)
        {
            if (!CheckIsShootAble())
                return;

            if (m_IsSliderMode)
                return;

            Vector2 pos = m_GameplayCamera.ScreenToWorldPoint(ges.position);
            // Releasing outside the play band cancels the shot.
            if (pos.y <= m_BottomEdgeY || pos.y >= m_TopEdgeY)
                return;

            if (m_HeadBall == null)
            {
                m_HeadBall = m_AllBallList[0];
            }

            Vector2 ori = m_HeadBall.transform.position;
            Shoot(pos - ori);
        }

        protected void Shoot(Vector2 dir)
        {
            m_SignLine.gameObject.SetActive(false);

            // Only sets up the round; Update launches the balls one at a time.
            m_ShootingDir = dir.normalized;
            m_Shooting = true;
            m_Simulationing = true;
            m_ShootingTime = -1f;
            // The setter sets the label to 0 without moving it.
            recycleBallCount = 0;
            m_ShootIndex = 0;

            // The head is cleared so the first ball to land becomes the next launch point.
            m_HeadBall = null;

            levelControl.OnControllingFinish();
            EventSystem.S.Send(EventID.OnSimulationBegin);
        }

        protected Vector2 Precent2ShootDir(float precent)
        {
            // Linear map from 175° down to 5°: 0 gives 175° (almost left), 0.5 gives 90° (straight
            // up) and 1 gives 5° (almost right). The result is a unit vector.
            float radian = (175 - 170 * precent) * Mathf.Deg2Rad;
            return new Vector2(Mathf.Cos(radian), Mathf.Sin(radian));
        }

        protected void OnSpeedUpdateEvent(int key, params object[] args)
        {
            // Every ball's current velocity is multiplied by the level's speed scale; balls not in
            // flight ignore it.
            float speed = levelControl.speedScale;

            for (int i = m_AllBallList.Count - 1; i >= 0; i--)
            {
                m_AllBallList[i].SpeedUp(speed);
            }
        }

        void Update()
        {
            if (!isLevelRunning)
                return;

            if (m_Shooting)
            {
                // After each launch the countdown resets to ballShootOffset, so balls leave one
                // interval apart.
                m_ShootingTime -= Time.deltaTime;

                if (m_ShootingTime <= 0)
                {
                    Shoot();
                    m_ShootingTime = GameplayConfig.S.ballShootOffset;
                }
            }
        }

        protected void Shoot()
        {
            // Past the last ball only launching stops; m_Simulationing stays set until every ball
            // has returned.
            if(m_ShootIndex >= m_AllBallList.Count)
            {
                m_Shooting = false;
                return;
            }

            Ball ball = m_AllBallList[m_ShootIndex++];
            // Every ball gets the same direction and the current speed scale.
            ball.Shoot(m_ShootingDir, levelControl.speedScale);
        }

        protected void ResetBallPosition(Ball head, Ball target)
        {
            // The head itself snaps at once to resting height at its own x.
            if (head == target)
            {
                Vector3 position = head.transform.localPosition;
                position.y = m_BallRadium;
                target.Move2LocalPositionAsTime(position, -1, m_EaseType);
            }
            else
            {
                // Other balls tween over ballResetTime to the head, or to the root's resting point
                // when there is no head.
                Vector3 position = new Vector3(0, m_BallRadium, 0);
                if (head != null)
                {
                    position = head.transform.localPosition;
                }

                target.Move2LocalPositionAsTime(position, GameplayConfig.S.ballResetTime, m_EaseType);
            }
        }
    }
}
