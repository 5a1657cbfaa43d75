/*
 * Friend-add kind with a single member, player, at value 0.
 */
namespace com.storm.message.friend
{
    public enum AddFriedType
    {
        ADDFRIED_TYPE_PLAYER = 0
    }
}
