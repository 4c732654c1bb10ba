namespace Ixberex
{
    /// <summary>
    /// A plain singleton: created on first use of S, which then runs OnSingletonInit once.
    /// </summary>
    public class TSingleton<T> where T : TSingleton<T>, new()
    {
        protected static T m_Instance;

        public static T S
        {
            get
            {
                if (m_Instance == null)
                {
                    // Stored before OnSingletonInit, so code it calls that reaches S gets this
                    // instance instead of making a second one.
                    m_Instance = new T();
                    m_Instance.OnSingletonInit();
                }

                return m_Instance;
            }
        }

        public virtual void OnSingletonInit()
        {
        }
    }
}
