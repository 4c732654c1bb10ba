/*
 * Scene component that exposes the gameplay camera assigned in the Inspector.
 */
using UnityEngine;

namespace SydaTia.Game
{
    public class GameplayRoot : MonoBehaviour
    {
        [SerializeField] private Camera m_GameplayCamera;
        public Camera gameplayCamera
        {
            get { return m_GameplayCamera; }
        }


    }
}
