namespace Table
{
    /// <summary>
    /// 皮肤表
    /// </summary>
    public class SkinShop : ConfigTable<SkinShop.Config>
    {
        public class Config : TableConfig
        {
            public string warRes;                   //战斗模型
        }
    }
}
