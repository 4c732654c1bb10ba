// Stand-in for UnityEngine.EventSystems' UIBehaviour (engine stand-in, not the real engine).
namespace UnityEngine.EventSystems
{
    // Base of the UI components. The engine calls these messages on it like on any MonoBehaviour.
    public abstract class UIBehaviour : MonoBehaviour
    {
        protected UIBehaviour()
        {
        }

        protected virtual void Awake()
        {
        }

        protected virtual void OnEnable()
        {
        }

        protected virtual void Start()
        {
        }

        protected virtual void OnDisable()
        {
        }

        protected virtual void OnDestroy()
        {
        }

        // Enabled on an active object.
        public virtual bool IsActive()
        {
            return enabled && gameObject != null && gameObject.activeInHierarchy;
        }

        public bool IsDestroyed()
        {
            return this == null;
        }
    }
}
