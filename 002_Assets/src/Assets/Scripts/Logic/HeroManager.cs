using System.Collections.Generic;

namespace Logic
{
    /// <summary>
    /// 玩家的英雄, key为英雄id
    /// </summary>
    public class HeroManager
    {
        public Dictionary<string, HeroInfo> HeroMap = new Dictionary<string, HeroInfo>();
    }
}
