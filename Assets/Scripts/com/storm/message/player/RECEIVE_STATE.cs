/*
 * Receive states numbered 0 to 2; NOT_RECEIVE, being 0, is the unset default.
 */
namespace com.storm.message.player
{
    public enum RECEIVE_STATE
    {
        NOT_RECEIVE = 0, RECEIVE = 1, HAS_RECEIVED = 2
    }
}
