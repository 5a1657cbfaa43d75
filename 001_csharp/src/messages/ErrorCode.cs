namespace com.storm.message
{
    public enum ErrorCode
    {
        OK = 0, ERROR_NONE = OK, NONE = OK, SC_SUCCESS = OK,
        HEAD_NOT_OWNED = 121, UNION_NOT_JOINED = 131127
    }
}
