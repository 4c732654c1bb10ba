/*
 * Displays one day of the weekly sign-in: its day number, its reward icon and amount, and whether
 * it is already claimed. Awake finds the child widgets by name, so the prefab must contain those
 * children. UpdateUI must run after Id is set, because Id selects both the TDSignTable row and the
 * day that is shown.
 */
using UnityEngine;
using UnityEngine.UI;
using Ixberex;


namespace SydaTia.Game
{
    public class SignPanelCell : MonoBehaviour
    {
        private Text m_DayLabel;
        private Image m_RewardImage;
        private Image m_AlreadyGetImage;
        private Text m_RewardNumLabel;

        private AbstractPage m_Page;

        private bool m_HasGot;    //是否领取  
        /// <summary>
        /// Stays -1 until assigned; UpdateUI uses it directly as the table key.
        /// </summary>
        private int m_Id = -1;        //天数索引  

        public bool HasGot
        {
            get { return m_HasGot; }
            set { m_HasGot = value; }
        }

        public int Id
        {
            get { return m_Id; }
            set { m_Id = value; }
        }

        void Awake()
        {
            m_DayLabel = transform.FindChild("dayText").GetComponent<Text>();
            m_RewardImage = transform.FindChild("rewardImage").GetComponent<Image>();
            m_RewardNumLabel = transform.FindChild("Text").GetComponent<Text>();
            m_AlreadyGetImage = transform.FindChild("gotImage").GetComponent<Image>();
        }

        void Start()
        {

        }
        public void UpdateUI(AbstractPage page)
        {
            m_Page = page;
            // The day shown is one-based: Id 0 shows day 1.
            m_DayLabel.text = string.Format("第 {0} 天", m_Id + 1);
            m_RewardImage.sprite = m_Page.FindSprite(TDSignTable.GetData(m_Id).icon, false);
            m_RewardNumLabel.text = TDSignTable.GetData(m_Id).rewardNum.ToString();

            // A day counts as claimed when its index is at or below signAbleIndex; with
            // signAbleIndex 2, days 0 to 2 show as claimed and days from 3 onward do not.
            if (TSingleton<SignSystem>.S.weekSignState.signAbleIndex < m_Id)
            {
                HasGot = false;
            }
            else
            {
                HasGot = true;
            }

            if (HasGot)
            {
                // Claimed days show the claimed mark and a dimmed reward icon.
                m_AlreadyGetImage.gameObject.SetActive(true);
                m_RewardImage.color = new Color(0.8f, 0.8f, 0.8f, 1.0f);
            }
            else
            {
                m_AlreadyGetImage.gameObject.SetActive(false);
                m_RewardImage.color = Color.white;
            }
        }

    }
}
