namespace com.storm.message.friend
{
    public enum FriendProtocol
    {
        SETTING_DO_NOT_DISTURB_RESPONSE = 31030
    }
}
