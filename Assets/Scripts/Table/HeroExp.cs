/*
 * Experience rows keyed by level, read through the shared ConfigTable id index.
 */
namespace Table
{
    /// <summary>
    /// 英雄经验表(id为等级)
    /// </summary>
    public class HeroExp : ConfigTable<HeroExp.Config>
    {
        public class Config : TableConfig
        {
            public int exp1;                        //升到下一级所需经验
        }
    }
}
