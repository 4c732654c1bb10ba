namespace Ixberex
{
    /// <summary>
    /// Base of a save-data class handled by DataClassHandler. Only public fields and properties
    /// of the subclass are saved; the dirty recorder is private and never saved.
    /// </summary>
    public class IDataClass
    {
        private DataDirtyRecorder m_DirtyRecorder;

        /// <summary>
        /// Called on a fresh save (no file yet) to set up the empty data. The base has nothing to
        /// set up.
        /// </summary>
        public virtual void InitWithEmptyData()
        {
        }

        /// <summary>
        /// Called once the data is ready, after it was read from the file or set up empty.
        /// The base has nothing to finish.
        /// </summary>
        public virtual void OnDataLoadFinish()
        {
        }

        /// <summary>
        /// True when a change was reported since the last save. Without a recorder the data
        /// counts as never changed.
        /// </summary>
        public bool IsDirty()
        {
            return m_DirtyRecorder != null && m_DirtyRecorder.isDirty;
        }

        /// <summary>
        /// Clears the recorder's flag after the data was written.
        /// </summary>
        public void ResetDirty()
        {
            if (m_DirtyRecorder != null)
            {
                m_DirtyRecorder.ResetDirty();
            }
        }

        protected void SetDirtyRecorder(DataDirtyRecorder recorder)
        {
            m_DirtyRecorder = recorder;
        }

        protected void SetDataDirty()
        {
            if (m_DirtyRecorder != null)
            {
                m_DirtyRecorder.SetDirty();
            }
        }
    }
}
