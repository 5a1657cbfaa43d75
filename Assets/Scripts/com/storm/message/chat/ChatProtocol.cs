/*
 * Names two numeric chat message codes for responses.
 */
namespace com.storm.message.chat
{
    public enum ChatProtocol
    {
        CHAT_RESPONSE = 33002, BROADCAST_CHAT_RESPONSE = 33003
    }
}
