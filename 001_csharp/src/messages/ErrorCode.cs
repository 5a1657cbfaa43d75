namespace com.storm.message
{
    public enum ErrorCode
    {
        OK = 0, ERROR_NONE = OK, NONE = OK, SC_SUCCESS = OK
    }
}
