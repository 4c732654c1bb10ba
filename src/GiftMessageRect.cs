using UnityEngine;

namespace SydaTia.Game
{
    public class GiftMessageRect : MonoBehaviour
    {
        public GiftMessageRect()
        {

        }

        // Start is called before the first frame update
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

        }
    }
}
