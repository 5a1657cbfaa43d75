namespace com.storm.message.chat
{
    public enum ChatProtocol
    {
        CHAT_RESPONSE = 33002
    }
}
