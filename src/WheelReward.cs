/*
 * One wheel slot: Init sets its icon, count text and angle, and RewardItem spawns copies of the
 * icon that fly off and are destroyed.
 */
using DG.Tweening;
using Ixberex;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class WheelReward : MonoBehaviour
    {
        [SerializeField]
        private Image m_RewardImage;

        [SerializeField]
        private Text m_RewardNumText;

        private int m_RewardNum;

        public void Init(AbstractPanel panel, string rewardImage, int rewardNum, int index)
        {
            // m_RewardNum is overwritten by RewardItem's clamp and restored here on the next open.
            m_RewardNum = rewardNum;
            m_RewardImage.sprite = panel.FindSprite(rewardImage, false);
            m_RewardNumText.text = rewardNum.ToString();   
            // Steps of 45 degrees from -67.5: index 0 sits at -67.5 and index 7 at 247.5.
            gameObject.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, -67.5f + 45 * index));
        }

        public void RewardItem()
        {
            // Caps the flying copies at 1 to 3: a reward of 50 spawns 3, and a reward of 0 spawns
            // 1.
            m_RewardNum = Mathf.Clamp(m_RewardNum, 1, 3);

            for (int i = 0; i < m_RewardNum; i++)
            {
                float 
                    randX = 0f, 
                    randY = 0f;

                // The first copy starts exactly on the icon; later ones get a random offset.
                if (i > 0)
                {
                    randX = RandomHelper.Range(-0.15f, 0.3f);
                    randY = RandomHelper.Range(-0.15f, 0.3f);
                }

                GameObject go = GameObject.Instantiate(m_RewardImage.gameObject); 
                go.transform.localScale = Vector3.one / 100;
                go.name = "RewardItem";
                go.transform.localRotation = Quaternion.identity;
                go.transform.position = m_RewardImage.transform.position + new Vector3(randX, randY, 0);
                go.transform.SetParent(m_RewardImage.transform);
                // Each copy moves to a fixed local point after a random 0.1 to 0.6 s delay, on
                // unscaled time, and destroys itself on arrival.
                go.transform.DOLocalMove(new Vector3(-320 + randX, 320 + randY, 0), 0.5f).OnComplete(() =>
                   {
                       GameObject.Destroy(go);
                   }).SetUpdate(true).SetDelay(RandomHelper.Range(0.1f, 0.6f));
            }
        }
    }
}
