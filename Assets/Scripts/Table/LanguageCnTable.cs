/*
 * Text rows keyed by language id, plus a language-code map that Json.NET fills alongside configs.
 */
using System.Collections.Generic;

namespace Table
{
    /// <summary>
    /// 语言表: 文字(按id), languageDic为语言代码 -> 国旗图标("des"为默认语言)
    /// </summary>
    public class LanguageCnTable : ConfigTable<LanguageCnTable.Config>
    {
        public Dictionary<string, string> languageDic = new Dictionary<string, string>();

        public class Config : TableConfig
        {
            public string text;
        }
    }
}
