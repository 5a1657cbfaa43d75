/*
 * Head image rows. GetModelById looks up the row through the shared id index and returns null for
 * an unknown id instead of throwing.
 */
namespace Table
{
    /// <summary>
    /// 头像表
    /// </summary>
    public class HeadDataTable : ConfigTable<HeadDataTable.Config>
    {
        public class Config : TableConfig
        {
            public string resourceAdress;           //头像图片
        }

        public Config GetModelById(int id)
        {
            int index;
            return indexMap.TryGetValue(id, out index) ? configs[index] : null;
        }
    }
}
