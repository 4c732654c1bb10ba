namespace Ixberex
{
    /// <summary>
    /// Shared change flag of one save: the data objects report their changes here, and
    /// DataClassHandler saves only while it is set.
    /// </summary>
    public class DataDirtyRecorder
    {
        private bool m_IsDirty;

        public bool isDirty
        {
            get
            {
                return m_IsDirty;
            }
        }

        public void SetDirty()
        {
            m_IsDirty = true;
        }

        public void ResetDirty()
        {
            m_IsDirty = false;
        }
    }
}
