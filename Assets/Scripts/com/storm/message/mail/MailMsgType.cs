/*
 * Mail kinds; SYSTEM is an alias of Reward, both 2, so they compare equal.
 */
namespace com.storm.message.mail
{
    public enum MailMsgType
    {
        Comm = 1, Reward = 2, SYSTEM = Reward
    }
}
