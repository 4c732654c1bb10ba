// Stand-in for UnityEngine's TrailRenderer (engine stand-in, not the real engine).
namespace UnityEngine
{
    // Keeps its settings and the trail points added to it; the stand-in does not record movement by itself.
    public class TrailRenderer : Renderer
    {
        [SerializeField] private float m_Time = 5f;
        [SerializeField] private bool m_Emitting = true;
        [SerializeField] private float m_MinVertexDistance = 0.1f;
        [SerializeField] private float m_WidthMultiplier = 1f;
        // Replaced (never changed in place), so copies of the component do not share points.
        private Vector3[] m_Positions = new Vector3[0];

        // How long a trail point lasts, in seconds.
        public float time
        {
            get { return m_Time; }
            set { m_Time = value; }
        }

        public bool emitting
        {
            get { return m_Emitting; }
            set { m_Emitting = value; }
        }

        public float minVertexDistance
        {
            get { return m_MinVertexDistance; }
            set { m_MinVertexDistance = value; }
        }

        public float widthMultiplier
        {
            get { return m_WidthMultiplier; }
            set { m_WidthMultiplier = value; }
        }

        public int positionCount
        {
            get { return m_Positions.Length; }
        }

        public Vector3 GetPosition(int index)
        {
            return m_Positions[index];
        }

        public void AddPosition(Vector3 position)
        {
            Vector3[] positions = new Vector3[m_Positions.Length + 1];
            m_Positions.CopyTo(positions, 0);
            positions[positions.Length - 1] = position;
            m_Positions = positions;
        }

        // Removes every point of the trail.
        public void Clear()
        {
            m_Positions = new Vector3[0];
        }
    }
}
