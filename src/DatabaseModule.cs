/*
 * Keeps persistent player records in PlayerPrefs. Three HighRecordInt records (high score, max
 * level and ad views) cache an int that only rises through its setter, sending an event on each
 * rise, and are written back by FlushData when the app loses focus. The other flags and totals
 * reread PlayerPrefs on every get and write on every set, while the night mode flag is read once
 * and then cached.
 */
using Ixberex;
using UnityEngine;

namespace SydaTia.Game
{
    public class DatabaseModule : AbstractModule
    {
        /// <summary>
        /// An int record that grows only through its setter; Reset is the one way to lower it, and
        /// Reset sends no event.
        /// </summary>
        public class HighRecordInt
        {
            string m_RecordKey;
            EventID m_EventID;
            int m_Value;

            public HighRecordInt(string key, EventID eventID)
            {
                m_RecordKey = key;
                m_EventID = eventID;
                LoadData();
            }

            public int value
            {
                get { return m_Value; }
                set
                {
                    // Lower or equal values are ignored. Example: at 120, setting 90 does nothing,
                    // while setting 150 stores 150 and sends the event.
                    if(m_Value < value)
                    {
                        m_Value = value;
                        TSingleton<EventSystem>.S.Send(m_EventID);
                    }
                }
            }

            public void LoadData()
            {
                // A missing key reads as 0.
                m_Value = PlayerPrefs.GetInt(m_RecordKey, 0);
            }

            public void FlushData()
            {
                // Changes made through value stay in memory until this runs.
                PlayerPrefs.SetInt(m_RecordKey, m_Value);
            }

            public void Reset()
            {
                m_Value = 0;
            }
        }

        public HighRecordInt highScore { get; set; }
        public HighRecordInt maxLevel { get; set; }

        public HighRecordInt viewAdVideo { get; set; }

        public const string DIAMOND_KEY = "dia_k_12";
        public const string STAR_KEY = "star_k_12";

        const string DAY_MODE = "day_mode";
        const string HAS_GET_DIAMOND1 = "getdiamond1";
        const string HAS_GET_DIAMOND2 = "getdiamond2";
        const string TOTAL_SCORE = "totalscore";
        const string HAS_RATE = "hasRate";
        const string HAS_SHOW_RATE = "hasshowRate";

        /// <summary>
        /// -1 marks the night mode flag as not yet read; the diamond flags are refreshed on every
        /// get.
        /// </summary>
        private int m_NightMode = -1;
        private int m_HasGetDiamond1 = -1;
        private int m_HasGetDiamond2 = -1;
        private int m_TotalScore = 0;
        private int m_HasRate = 0;
        private int m_HasShowRate = 0;

        public bool isNightMode
        {
            get
            {
                if(m_NightMode < 0)
                {
                    // A stored 1 means night mode and 0 means day; with no stored value, night
                    // mode is on.
                    m_NightMode = PlayerPrefs.GetInt(DAY_MODE, 1);
                }
                return m_NightMode == 1;
            }
            set
            {
                if (value)
                {
                    m_NightMode = 1;
                }
                else
                {
                    m_NightMode = 0;
                }
                // Persisted immediately and announced through OnDayModeUpdate.
                PlayerPrefs.SetInt(DAY_MODE, m_NightMode);
                TSingleton<EventSystem>.S.Send(EventID.OnDayModeUpdate);
            }
        }

        public int HasGetDiamond1
        {
            get
            {
                // No stored value reads as -1.
                m_HasGetDiamond1 = PlayerPrefs.GetInt(HAS_GET_DIAMOND1, -1);
                return m_HasGetDiamond1;
            }
            set
            {
                PlayerPrefs.SetInt(HAS_GET_DIAMOND1, value);
                m_HasGetDiamond1 = value;
            }
        }

        public int HasGetDiamond2
        {
            get
            {
                m_HasGetDiamond2 = PlayerPrefs.GetInt(HAS_GET_DIAMOND2, -1);
                return m_HasGetDiamond2;
            }
            set
            {
                PlayerPrefs.SetInt(HAS_GET_DIAMOND2, value);
                m_HasGetDiamond2 = value;
            }
        }

        public int TotalScore
        {
            get
            {
                // The getter always rereads PlayerPrefs, so the field holds only a copy of the
                // last read or write.
                m_TotalScore = PlayerPrefs.GetInt(TOTAL_SCORE, 0);
                return m_TotalScore;
            }
            set
            {
                m_TotalScore = value;
                PlayerPrefs.SetInt(TOTAL_SCORE, m_TotalScore);
            }
        }

        public int HasRate
        {
            get
            {
                m_HasRate = PlayerPrefs.GetInt(HAS_RATE, 0);
                return m_HasRate;
            }
            set
            {
                m_HasRate = value;
                PlayerPrefs.SetInt(HAS_RATE, m_HasRate);
            }
        }

        public int HasShowRate
        {
            get
            {
                m_HasShowRate = PlayerPrefs.GetInt(HAS_SHOW_RATE, 0);
                return m_HasShowRate;
            }
            set
            {
                m_HasShowRate = value;
                PlayerPrefs.SetInt(HAS_SHOW_RATE, m_HasShowRate);
            }
        }

        public override void OnComStart()
        {
            // The records are built here, so highScore, maxLevel, viewAdVideo and FlushData must
            // not be used before OnComStart.
            LoadData();
            TSingleton<EventSystem>.S.Register(EngineEventID.OnApplicationFocusChange, OnApplicationFocusChange);
        }

        void OnApplicationFocusChange(int key, params object[] args)
        {
            // args[0] carries the new focus state; data is flushed only when focus is lost.
            var focus = (bool)args[0];
            if(!focus)
            {
                FlushData();
            }
        }

        public void FlushData()
        {
            highScore.FlushData();
            maxLevel.FlushData();
            viewAdVideo.FlushData();
        }

        /// <summary>
        /// Only memory is cleared here; the stored values change at the next FlushData.
        /// </summary>
        public void DeleteData()
        {
            highScore.Reset();
            maxLevel.Reset();
            // maxLevel goes to 0 and is then raised to 1, which also sends OnMaxLevelChange; 1 is
            // its floor.
            maxLevel.value = 1;
            viewAdVideo.Reset();
        }

        void LoadData()
        {
            highScore = new HighRecordInt("HighScore", EventID.OnHighScoreChange);
            viewAdVideo = new HighRecordInt("ViewAdVideo", EventID.NONE);
            maxLevel = new HighRecordInt("MaxLevel", EventID.OnMaxLevelChange);
            // Lifts a stored 0 to 1 and keeps any higher stored level; a rise also sends
            // OnMaxLevelChange.
            maxLevel.value = 1;
        }
    }
}
