namespace com.storm.message
{
    public enum ErrorCode
    {
        OK = 0, ERROR_NONE = OK, NONE = OK, SC_SUCCESS = OK,
        CUP_NOT_ENOUGH = 139041, REWARD_RECEIVED = 139042, MONTH_CARD_NOT_BOUGHT = 139043, MONTH_CARD_RECEIVED_TODAY = 139044,
        HERO_NOT_OWNED = 139045
    }
}
