/*
 * Bullet rows whose scriptType picks one of the BulletType flight modes. Speed, lifetime and
 * radius are fixed-point for the battle logic, while the effect durations stay float for display;
 * the effect paths use -1 for none.
 */
using Utils;

namespace Table
{
    /// <summary>
    /// 技能子弹表
    /// </summary>
    public class SkillBulletItemTable : ConfigTable<SkillBulletItemTable.Config>
    {
        /// <summary>
        /// 子弹的飞行方式（Config.scriptType）
        /// </summary>
        public enum BulletType
        {
            /// <summary>
            /// The explicit values are what scriptType stores as an int, so renumbering them would
            /// change how existing rows fly.
            /// </summary>
            TARGET_ROLE = 0,        //追踪目标角色
            TARGET_POSITION = 1,    //飞向目标位置
            FORWARD = 2             //向前直飞，碰到的第一个目标
        }

        public class Config : TableConfig
        {
            public int scriptType;
            public int modelType;                   //表现类型（ActorFactory.BulletActorType）
            public FFloat speed;
            public FFloat keepTime;
            public FFloat radius;
            public string modelRes;
            public string hitEffect;                //击中特效（-1 无）
            public float hitEffectKeepTime;
            public string timeEndEffect;            //到时间消失的特效（-1 无）
            public float timeEndKeepTime;
        }
    }
}
