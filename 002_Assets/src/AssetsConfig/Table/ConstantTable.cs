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
        }
    }
}
