/*
 * Four distinct named numeric codes for chat cases; no two share a value.
 */
namespace com.storm.message.chat
{
    public enum ChatType_Desc
    {
        ChatType_NULL_DES = 131125, ChatTYPE_NOT_TEAM_DES = 131126, ChatType_NULL_Dialogue_Team_DES = 131127,
        ChatType_TROOPS_LEADER_INVITE = 131128
    }
}
