/*
 * Three chat channels; the SCT_ names are aliases that share the values 1, 2 and 3.
 */
namespace com.storm.message.chat
{
    public enum ChatType
    {
        CHAT_TYPE_WORLD = 1, CHAT_TYPE_ROOM = 2, CHAT_TYPE_UNION = 3, SCT_WORLD = CHAT_TYPE_WORLD,
        SCT_PVP_TEAM = CHAT_TYPE_ROOM, SCT_GUILD = CHAT_TYPE_UNION
    }
}
