/*
 * Unity component holding a relive delay, player start positions and item positions.
 */
using UnityEngine;

namespace War.GameMode.Config
{
    public class TryConfig : MonoBehaviour
    {
        public float reliveTime = 2.0f;
        public Vector3[] initPositions;
        public Vector3[] addItemPositions;
    }
}
