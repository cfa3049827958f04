using UnityEngine;
namespace myFishsGame
{
    public class myFishs : MonoBehaviour
    {
        /// <summary>
        /// Eating tests use &gt;, so this order (lv0 lowest) is the food chain.
        /// </summary>
        public enum fishLvState { lv0, lv1, lv2, lv3 };
        public static int currentLvlPlaying;
        // Use this for initialization
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

        }
    }
}
