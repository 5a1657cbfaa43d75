/*
 * Base class for every row table. Json.NET fills configs, and after that the OnDeserialized hook
 * rebuilds indexMap, which maps each row id to its position in the list for constant-time lookups.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Table
{
    /// <summary>
    /// 行配置表：configs 为全部行，indexMap 为 id -> 行下标
    /// </summary>
    public class ConfigTable<TConfig> where TConfig : TableConfig
    {
        public List<TConfig> configs = new List<TConfig>();
        public Dictionary<int, int> indexMap = new Dictionary<int, int>();

        [OnDeserialized]
        private void OnLoaded(StreamingContext context)
        {
            indexMap.Clear();
            // When rows share an id, the later position overwrites the earlier one. A table made
            // with new rather than deserialized keeps an empty index.
            for (int i = 0; i < configs.Count; ++i) indexMap[configs[i].id] = i;
        }
    }
}
