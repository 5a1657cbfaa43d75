/*
 * Holds one object of global constants rather than rows. constantConfig starts as an empty Config,
 * so it stays non-null even when the JSON leaves it out or the asset is missing.
 */
using Utils;

namespace Table
{
    /// <summary>
    /// 常量表
    /// </summary>
    public class ConstantTable
    {
        public Config constantConfig = new Config();

        public class Config
        {
            public FFloat flowerStartBeginTimeTip;  //棒球即将刷新的提示时间
            public float levelUpEffectKeepTime;     //升级特效时间
            public float critEffectKeepTime;        //暴击特效
            public string critEffectUrl;
            public string critBindBoneName;
            public string selfTipsRes;              //己方范围提示
            public string enemyTipsRes;             //敌方范围提示
        }
    }
}
