/*
 * Lazily creates one shared manager. On the first request for a table type, it loads a Resources
 * TextAsset named after that type, parses it with Json.NET plus a fixed-point converter, and
 * caches the result per type. Later calls for the same type return the same cached object, so a
 * change made through one reference is seen by every caller.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;
using Utils;

namespace Table
{
    /// <summary>
    /// 配置表管理器：按类型名从 Resources/Table/&lt;表名&gt;.json 加载并缓存配置表
    /// </summary>
    public class GameTableManager
    {
        private static GameTableManager __instance;
        private Dictionary<Type, object> __tables = new Dictionary<Type, object>();
        private JsonSerializerSettings __settings;

        public static GameTableManager instance
        {
            get
            {
                if (__instance == null) __instance = new GameTableManager();
                return __instance;
            }
        }

        private GameTableManager()
        {
            __settings = new JsonSerializerSettings();
            __settings.Converters.Add(new FFloatConverter());
        }

        /// <summary>
        /// 得到配置表（首次使用时加载）
        /// </summary>
        public T GetTable<T>() where T : new()
        {
            object table;
            if (!__tables.TryGetValue(typeof(T), out table))
            {
                TextAsset asset = Resources.Load<TextAsset>("Table/" + typeof(T).Name);
                // A missing asset produces an empty table instead of an error; for example,
                // without Table/SkillTable you get a SkillTable with no rows. That empty table is
                // cached as well and is not reloaded later.
                table = asset == null ? new T() : JsonConvert.DeserializeObject<T>(asset.text, __settings);
                __tables.Add(typeof(T), table);
            }
            return (T)table;
        }

        /// <summary>
        /// 表中的定点数以 JSON 数字书写
        /// </summary>
        private class FFloatConverter : JsonConverter<FFloat>
        {
            public override FFloat ReadJson(JsonReader reader, Type objectType, FFloat existingValue, bool hasExistingValue, JsonSerializer serializer)
            {
                // Whatever numeric token Json.NET read, long or double, is converted to float
                // before fixing. So 1.5 becomes raw 98304 and a whole 3 becomes raw 196608.
                return new FFloat(Convert.ToSingle(reader.Value));
            }

            public override void WriteJson(JsonWriter writer, FFloat value, JsonSerializer serializer)
            {
                // Writes the float form back, so a round trip keeps any value that a float can
                // represent.
                writer.WriteValue(value.toRoundFloat());
            }
        }
    }
}
