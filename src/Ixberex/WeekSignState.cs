using System;
using System.Globalization;
using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// The daily sign over a week of seven days (indexes 0 to 6), kept in PlayerPrefs:
    /// the index of the last day signed and the calendar date it was signed on. One day can be
    /// signed per calendar date. The week goes on from the last signed day (a missed date skips
    /// nothing), and after day 6 a new week starts at day 0.
    /// signAbleIndex is the last day signed (-1 when none this week), so the days up to it are
    /// taken and the day that can be signed is signAbleIndex + 1.
    /// </summary>
    public class WeekSignState
    {
        public const int DAY_COUNT = 7;

        public const string KEY_LAST_SIGN_INDEX = "SignSystem_LastSignIndex";
        public const string KEY_LAST_SIGN_DATE = "SignSystem_LastSignDate";

        private const string DATE_FORMAT = "yyyy-MM-dd";

        private int m_LastSignIndex = -1;
        private DateTime m_LastSignDate = DateTime.MinValue;
        private bool m_HasSigned;

        /// <summary>
        /// Reads the state from PlayerPrefs. No key, or a date that cannot be read, means never
        /// signed.
        /// </summary>
        public void Load()
        {
            int lastIndex = PlayerPrefs.GetInt(KEY_LAST_SIGN_INDEX, -1);
            string dateText = PlayerPrefs.GetString(KEY_LAST_SIGN_DATE, string.Empty);

            DateTime date;
            if (lastIndex >= 0
                && DateTime.TryParseExact(dateText, DATE_FORMAT, CultureInfo.InvariantCulture, DateTimeStyles.None, out date))
            {
                m_HasSigned = true;
                m_LastSignIndex = Math.Min(lastIndex, DAY_COUNT - 1);
                m_LastSignDate = date;
            }
            else
            {
                m_HasSigned = false;
                m_LastSignIndex = -1;
                m_LastSignDate = DateTime.MinValue;
            }
        }

        /// <summary>
        /// True when today's date is later than the date of the last sign (or there was none).
        /// </summary>
        public bool isSignAble
        {
            get
            {
                if (!m_HasSigned)
                {
                    return true;
                }
                return DateTime.Now.Date > m_LastSignDate;
            }
        }

        /// <summary>
        /// The last day signed, -1 to 6: the days up to it are taken and the day after it is the
        /// one to sign. A week finished on an earlier date: -1.
        /// </summary>
        public int signAbleIndex
        {
            get
            {
                if (!m_HasSigned || (isSignAble && m_LastSignIndex >= DAY_COUNT - 1))
                {
                    return -1;
                }

                return m_LastSignIndex;
            }
        }

        /// <summary>
        /// Signs today's day (signAbleIndex + 1) and saves it. Does nothing when today is already
        /// signed.
        /// </summary>
        public void Sign()
        {
            if (!isSignAble)
            {
                Log.w("SignSystem: today is already signed.");
                return;
            }

            int dayIndex = signAbleIndex + 1;
            DateTime today = DateTime.Now.Date;

            m_LastSignIndex = dayIndex;
            m_LastSignDate = today;
            m_HasSigned = true;

            PlayerPrefs.SetInt(KEY_LAST_SIGN_INDEX, dayIndex);
            PlayerPrefs.SetString(KEY_LAST_SIGN_DATE, today.ToString(DATE_FORMAT, CultureInfo.InvariantCulture));
            PlayerPrefs.Save();

            Log.i(string.Format("SignSystem: day {0} signed.", dayIndex));
        }
    }
}
