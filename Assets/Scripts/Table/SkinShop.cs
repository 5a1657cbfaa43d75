/*
 * Skin rows giving the battle model, the home display model, the icon and the language id of the
 * name.
 */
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
            public string exterior;                 //主城展示的Spine模型
            public int name;                        //名字(语言id)
            public string icon;
        }
    }
}
