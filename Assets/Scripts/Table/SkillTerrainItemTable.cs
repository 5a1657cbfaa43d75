/*
 * Terrain item rows for props, traps and area effects. Lifetime, check interval and radius are
 * fixed-point for the battle logic, and the effect fields hold resource paths, with -1 meaning
 * none.
 */
using Utils;

namespace Table
{
    /// <summary>
    /// 地形道具表（道具、陷阱、效果）
    /// </summary>
    public class SkillTerrainItemTable : ConfigTable<SkillTerrainItemTable.Config>
    {
        public class Config : TableConfig
        {
            public int scriptType;                  //道具脚本类型
            public ScriptValue[] scriptValues;
            public FFloat keepTime;                 //持续时间（小于0永久存在）
            public FFloat tickElapse;               //逻辑检测间隔
            public FFloat radius;                   //作用半径
            public int targetCount;
            public bool teamDamage;
            public int attackType;
            public string modelRes;
            public string removeEffectUrl;          //消失特效（-1 无）
            public FFloat removeEffectKeepTime;
            public string triggerModelRes;          //触发时目标身上的特效（-1 无）
            public FFloat triggerModelKeepTime;
            public string triggerBindBone;
        }
    }
}
