/*
 * Ranking kinds CUP and UNION; there is no zero member.
 */
namespace com.storm.message.player
{
    public enum RankType
    {
        CUP = 1, UNION = 2
    }
}
