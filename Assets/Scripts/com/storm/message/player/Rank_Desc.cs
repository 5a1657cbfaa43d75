/*
 * One code, 132031, under two spellings that compare equal.
 */
namespace com.storm.message.player
{
    public enum Rank_Desc
    {
        Union_ONLINE_DES = 132031, UNION_ONLINE_DES = Union_ONLINE_DES
    }
}
