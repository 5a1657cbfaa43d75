/*
 * Union join policy; FREE_TO_JOIN, being 0, is the unset default.
 */
namespace com.storm.message.friend
{
    public enum UnionAddType
    {
        FREE_TO_JOIN = 0, APPLY_TO_JOIN = 1, NOT_JOIN = 2
    }
}
