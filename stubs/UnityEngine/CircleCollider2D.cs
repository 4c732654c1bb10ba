// Stand-in for UnityEngine's CircleCollider2D (engine stand-in, not the real engine).
namespace UnityEngine
{
    public class CircleCollider2D : Collider2D
    {
        [SerializeField] private float m_Radius = 0.5f;
    }
}
