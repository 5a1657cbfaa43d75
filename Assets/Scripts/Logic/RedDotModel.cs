using System.Collections.Generic;

namespace Logic
{
    /// <summary>
    /// 红点数据: 未读邮件数, 可领取的荣誉之路奖励
    /// </summary>
    public class RedDotModel
    {
        /// <summary>
        /// Shared by all screens; the mail count and rank ids are read from this one instance.
        /// </summary>
        public static readonly RedDotModel Single = new RedDotModel();

        /// <summary>
        /// 未读邮件数
        /// </summary>
        public int Mail_RedDot;

        /// <summary>
        /// 可领取的段位奖励id
        /// </summary>
        public List<string> rankIdList = new List<string>();

        /// <summary>
        /// 置为true时主界面刷新红点
        /// </summary>
        public bool IsRefRedDot;
    }
}
