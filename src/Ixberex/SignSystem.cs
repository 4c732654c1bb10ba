namespace Ixberex
{
    /// <summary>
    /// The daily sign. Its week state is kept in PlayerPrefs (see WeekSignState).
    /// </summary>
    public class SignSystem : TSingleton<SignSystem>
    {
        private WeekSignState m_WeekSignState;

        public WeekSignState weekSignState
        {
            get
            {
                if (m_WeekSignState == null)
                {
                    InitSignSystem();
                }
                return m_WeekSignState;
            }
        }

        /// <summary>
        /// Reads the saved week state; called by the start process when the modules start.
        /// </summary>
        public void InitSignSystem()
        {
            m_WeekSignState = new WeekSignState();
            m_WeekSignState.Load();

            Log.i(string.Format("Init[SignSystem] signAbleIndex:{0} isSignAble:{1}",
                m_WeekSignState.signAbleIndex, m_WeekSignState.isSignAble));
        }
    }
}
