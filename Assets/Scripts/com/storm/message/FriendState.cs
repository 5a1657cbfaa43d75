/*
 * Friend presence values; STATE_INFLINE is an alias equal to Offline, value 0.
 */
namespace com.storm.message
{
    public enum FriendState
    {
        Offline = 0, Online = 1, Free = 2, InRoom = 3, Battling = 4, STATE_INFLINE = Offline
    }
}
