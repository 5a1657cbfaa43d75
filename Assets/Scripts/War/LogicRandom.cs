/*
 * Produces a repeatable stream of pseudo-random floats from a 32-bit seed using an xorshift step.
 * Any two instances with the same seed return the same values in the same order.
 */
namespace War
{
    /// <summary>
    /// 确定性随机数（各端同一种子得到同一序列）
    /// </summary>
    public class LogicRandom
    {
        private uint __state;

        public LogicRandom(uint seed)
        {
            // An all-zero state would stay zero under xorshift, so a zero seed is replaced by a
            // fixed nonzero one.
            __state = seed == 0 ? 0x9E3779B9u : seed;
        }

        private uint Next()
        {
            __state ^= __state << 13;
            __state ^= __state >> 17;
            __state ^= __state << 5;
            return __state;
        }

        /// <summary>
        /// [min, max] 之间的随机数
        /// </summary>
        public float NextFloat(float min, float max)
        {
            // The top 24 bits, from 0 to 16777215, divided by 16777215 give [0,1] inclusive, so
            // max itself can be returned.
            return min + (max - min) * ((Next() >> 8) / 16777215f);
        }
    }
}
