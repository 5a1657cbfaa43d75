/*
 * Holds one script parameter from a table as an integer and a fixed-point value. Clone returns a
 * shallow MemberwiseClone copy so runtime edits stay off the table's instance.
 */
namespace Utils
{
    /// <summary>
    /// 表里的脚本参数（整数值和定点数值）
    /// </summary>
    public class ScriptValue
    {
        public int nValue;
        public FFloat fValue;

        /// <summary>
        /// 复制一份（运行时修改不影响表）
        /// </summary>
        public ScriptValue Clone()
        {
            return (ScriptValue)MemberwiseClone();
        }
    }
}
