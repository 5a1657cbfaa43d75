namespace Table
{
    /// <summary>
    /// 配置表的一行（以 id 索引）
    /// </summary>
    public class TableConfig
    {
        /// <summary>
        /// Row id; tables keep a separate id-to-index map, as WarModeTable.GetModelById uses.
        /// </summary>
        public int id;
    }
}
