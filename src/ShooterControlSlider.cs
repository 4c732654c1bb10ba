/*
 * Turns a UI slider into the aim control. Pressing enters slider mode on the ball control, and
 * dragging forwards each value as the shoot direction. Releasing while the pointer is still over
 * the slider shoots in the last direction and recenters the handle. Leaving the slider while
 * pressed drops slider mode and disables interaction until the pointer returns or is released. The
 * ball control is looked up lazily from LevelControl once that singleton exists, and every handler
 * does nothing while it is missing.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Ixberex;


namespace SydaTia.Game
{
    public class ShooterControlSlider : Slider
    {
        protected BallControl m_BallControl;


        /// <summary>
        /// Starts at 0.5, matching the centered handle set in Awake.
        /// </summary>
        protected float m_LastPrecent = 0.5f;
        protected bool m_IsInControl = false;


        private Image m_BgImage;

        private Image m_SliderImage;

        private BallControl ballControl
        {
            get
            {
                if (m_BallControl == null && TMonoSingleton<LevelControl>.S != null)
                {
                    m_BallControl = LevelControl.S.ballControl;
                }
                return m_BallControl;
            }
        }

        protected override void Awake()
        {
            base.Awake();
            onValueChanged.AddListener(OnValueChange);
            normalizedValue = 0.5f;

            // The child paths are fixed: the slider needs a Background image and a Handle image
            // under Handle Slide Area/GameObject.
            m_BgImage = transform.Find("Background").GetComponent<Image>();
            m_SliderImage = transform.Find("Handle Slide Area/GameObject/Handle").GetComponent<Image>();
            SetHighLight(false);
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
        }

        public override void OnPointerUp(PointerEventData eventData)
        {
            base.OnPointerUp(eventData);

            if (ballControl == null)
            {
                return;
            }

            interactable = true;

            if (!m_IsInControl)
            {
                return;
            }

            ballControl.SetSliderMode(false);
            // Shooting must come before recentering, because setting normalizedValue fires
            // OnValueChange, which would overwrite m_LastPrecent with 0.5.
            ballControl.ShootWithDir(m_LastPrecent);
            normalizedValue = 0.5f;
            SetHighLight(false);
        }

        public override void OnPointerDown(PointerEventData eventData)
        {
            base.OnPointerDown(eventData);

            if (ballControl == null)
            {
                return;
            }
            
            ballControl.SetSliderMode(true);
            SetHighLight(true);
        }

        private void SetHighLight(bool isHighlight)
        {
            if (isHighlight)
            {
                // Both sprites come from the GamePanel three parents up, so the slider must sit at
                // exactly that depth under the panel.
                m_BgImage.sprite = transform.parent.parent.parent.GetComponent<GamePanel>().FindSprite("control-1-2");
                m_SliderImage.transform.localScale = Vector3.one;
                m_BgImage.transform.localScale = new Vector3(1, 1.2f, 1);
                m_BgImage.color = new Color(1, 1, 1, 1);
            }
            else
            {
                m_BgImage.sprite = transform.parent.parent.parent.GetComponent<GamePanel>().FindSprite("control-1");
                m_SliderImage.transform.localScale = Vector3.one * 0.8f;
                m_BgImage.transform.localScale = Vector3.one;
                m_BgImage.color = new Color(1, 1, 1, 0.5f);
            }
        }

        public override void OnPointerExit(PointerEventData eventData)
        {
            base.OnPointerExit(eventData);

            if (ballControl == null)
            {
                return;
            }
            
            m_IsInControl = false;
            ballControl.SetSliderMode(false);

            // Disabling interaction while pressed keeps a drag from moving the value after the
            // pointer has left; OnPointerEnter or OnPointerUp turns it back on.
            if (currentSelectionState == SelectionState.Pressed)
            {
                interactable = false;
            }
        }

        public override void OnPointerEnter(PointerEventData eventData)
        {
            base.OnPointerEnter(eventData);

            if (ballControl == null)
            {
                return;
            }

            interactable = true;
            m_IsInControl = true;

            // Returning to the slider during the same press resumes slider mode.
            if (currentSelectionState == SelectionState.Pressed)
            {
                ballControl.SetSliderMode(true);
            }
        }

        protected void OnValueChange(float value)
        {
            if (ballControl == null)
            {
                return;
            }

            m_LastPrecent = value;
            ballControl.SetShootDir(m_LastPrecent);
        }
    }
}
