/*
 * Unity component that requires a Collider and carries a single integer group index, defaulting to
 * 0.
 */
using UnityEngine;

namespace War.GameMode.Config
{
    [RequireComponent(typeof(Collider))]
    public class GrassAreaGroupConfig : MonoBehaviour
    {
        //配置索引
        public int groupId = 0;

        public GrassAreaGroupConfig()
        {
        }
    }
}
