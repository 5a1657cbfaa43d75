/*
 * Enum holding one named code, Friend_PLAYER_IS_IN_ROOM, with value 131129.
 */
namespace com.storm.message.friend
{
    public enum Friend_Desc
    {
        Friend_PLAYER_IS_IN_ROOM = 131129
    }
}
