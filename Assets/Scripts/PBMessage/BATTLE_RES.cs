/*
 * Battle outcome values WIN, LOST and FLAT, numbered 0 to 2.
 */
namespace PBMessage
{
    public enum BATTLE_RES
    {
        WIN = 0, LOST = 1, FLAT = 2
    }
}
