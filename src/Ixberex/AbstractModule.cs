using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// A component of GameMgr (added with GameMgr.AddCom). Awake, Start and Update are handed on
    /// to OnComAwake, OnComStart and OnComUpdate(Time.deltaTime).
    /// </summary>
    public class AbstractModule : MonoBehaviour
    {
        public AbstractModule()
        {
        }

        private void Awake()
        {
            OnComAwake();
        }

        private void Start()
        {
            OnComStart();
        }

        private void Update()
        {
            OnComUpdate(Time.deltaTime);
        }

        protected virtual void OnComAwake()
        {
        }

        public virtual void OnComStart()
        {
        }

        public virtual void OnComUpdate(float dt)
        {
        }
    }
}
