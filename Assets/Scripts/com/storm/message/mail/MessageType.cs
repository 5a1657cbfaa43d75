/*
 * Each value is one above the cmd of the mail request of matching name.
 */
namespace com.storm.message.mail
{
    public enum MessageType
    {
        SC_MAIL_LIST = 32002, SC_READ_MAIL = 32004, SC_EXTRACT_MAIL = 32006, SC_REMOVE_MAIL = 32008
    }
}
