/*
 * A panel that holds a login button and a close button; OnUIInit adds no listeners, so this code
 * gives neither button any action.
 */
using Ixberex;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class FacebookLoginPanel : AbstractPanel
    {
        [SerializeField]
        private Button m_LoginButton;

        [SerializeField]
        private Button m_CloseButton;

        protected override void OnUIInit()
        {
        }
    }

}
