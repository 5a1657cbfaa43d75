/*
 * A toggle click handler that only writes a separator line to the log.
 */
using UnityEngine;

namespace Home
{
    namespace TreeRoom
    {
        public class TreeClickToggle : MonoBehaviour
        {
            public void clickToggle()
            {
                Debug.Log("===============================");
            }
        }
    }
}
