namespace Ixberex
{
    /// <summary>
    /// Holds the resources shared by the whole game for its whole run.
    /// </summary>
    public class ResHolder : TSingleton<ResHolder>
    {
        private readonly ResLoader m_Loader = ResLoader.Allocate("ResHolder");

        public ResLoader loader
        {
            get
            {
                return m_Loader;
            }
        }

        /// <summary>
        /// Queues a resource; loader.LoadSync() loads the queue.
        /// </summary>
        public void AddRes(string name)
        {
            m_Loader.Add2Load(name);
        }
    }
}
