/*
 * Gathers the grass area configs under a map object, including inactive ones; a null map yields an
 * empty array, so callers can loop without a null check.
 */
using UnityEngine;
using War.GameMode.Config;

namespace War
{
    /// <summary>
    /// 战斗场景（地图）里逻辑要用的配置
    /// </summary>
    public class WarScene
    {
        /// <summary>
        /// 草丛区域
        /// </summary>
        public GrassAreaGroupConfig[] grassGroupConfigTables;

        public WarScene(GameObject map)
        {
            grassGroupConfigTables = map == null ? new GrassAreaGroupConfig[0] : map.GetComponentsInChildren<GrassAreaGroupConfig>(true);
        }
    }
}
