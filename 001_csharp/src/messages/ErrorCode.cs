namespace com.storm.message
{
    public enum ErrorCode
    {
        OK = 0, ERROR_NONE = OK, NONE = OK, SC_SUCCESS = OK, UNION_NO_RIGHT = 117, HEAD_NOT_OWNED = 121, FRIEND_ALREADY = 153,
        PLAYER_NOT_FOUND = 154, ROOM_NOT_LEADER = 131118, UNION_NOT_JOINED = 131127
    }
}
