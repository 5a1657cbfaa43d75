/*
 * Sends one claim for all unclaimed mail of the given types, passing false as the third argument.
 */
using com.storm.message.mail;

namespace Logic
{
    /// <summary>
    /// 邮件管理: 一键领取
    /// </summary>
    public class MailManager
    {
        public static readonly MailManager SingleMail = new MailManager();

        /// <summary>
        /// 领取这些类型的全部未领取邮件(回复32006)
        /// </summary>
        public void Request_QuickExtract(MailMsgType[] types)
        {
            ExtractMailRequest request = new ExtractMailRequest();
            // The types are copied into the request's list in the order given.
            request.types.AddRange(types);
            GameRoot.instance.SendData((int)request.cmd, request, false);
        }
    }
}
