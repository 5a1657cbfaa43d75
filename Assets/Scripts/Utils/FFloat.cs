/*
 * A fixed-point number stored as a 64-bit integer scaled by 65536, which gives 16 fractional bits.
 * Construction from a float rounds to the nearest step. Arithmetic works on raw values, with a
 * 128-bit intermediate for multiply and divide, so operations between FFloats never touch floating
 * point. Comparison, equality and hashing all use the raw value.
 */
using System;

namespace Utils
{
    /// <summary>
    /// 定点数：帧同步逻辑用的确定性数值（16位小数），new FFloat(-1) 即 -1
    /// </summary>
    public struct FFloat : IEquatable<FFloat>
    {
        private const int FRACTION_BITS = 16;
        /// <summary>
        /// ONE is 65536, the raw value of 1.0; the smallest step is 1/65536, about 0.0000153.
        /// </summary>
        private const long ONE = 1L << FRACTION_BITS;

        private long __rawValue;

        public FFloat(int value)
        {
            // Shifting by 16 multiplies by 65536; for example, 3 becomes raw 196608 and -1 becomes
            // raw -65536.
            __rawValue = (long)value << FRACTION_BITS;
        }

        public FFloat(float value)
        {
            // Scales in double and rounds, with exact halves going to the even value as Math.Round
            // does by default; for example, 0.1f gives raw 6554.
            __rawValue = (long)Math.Round((double)value * ONE);
        }

        /// <summary>
        /// Skips scaling; the operators use it because their results are already raw.
        /// </summary>
        private static FFloat FromRaw(long rawValue)
        {
            FFloat result = new FFloat();
            result.__rawValue = rawValue;
            return result;
        }

        /// <summary>
        /// 定点原始值（用于哈希校验）
        /// </summary>
        public long rawValue
        {
            get { return __rawValue; }
        }

        /// <summary>
        /// 转为浮点数（给表现层用）
        /// </summary>
        public float toRoundFloat()
        {
            // Divides in double and then narrows to float, so raw 98304 gives 1.5.
            return (float)((double)__rawValue / ONE);
        }

        /// <summary>
        /// 取整数部分（向零截断）
        /// </summary>
        public int toInt()
        {
            // Integer division truncates toward zero; for example, raw -98304 (-1.5) gives -1, not
            // -2.
            return (int)(__rawValue / ONE);
        }

        public static implicit operator FFloat(int value)
        {
            return new FFloat(value);
        }

        /// <summary>
        /// Lets literals such as 0.5f be used wherever an FFloat is expected, with the same
        /// rounding as the float constructor.
        /// </summary>
        public static implicit operator FFloat(float value)
        {
            return new FFloat(value);
        }

        public static FFloat operator +(FFloat a, FFloat b)
        {
            // Both raw values share one scale, so they add directly; in the default unchecked
            // context, overflow of the 64-bit raw wraps around.
            return FromRaw(a.__rawValue + b.__rawValue);
        }

        public static FFloat operator -(FFloat a, FFloat b)
        {
            return FromRaw(a.__rawValue - b.__rawValue);
        }

        public static FFloat operator -(FFloat a)
        {
            return FromRaw(-a.__rawValue);
        }

        public static FFloat operator *(FFloat a, FFloat b)
        {
            // The product of two raw values carries 32 fractional bits, so it is widened to Int128
            // and shifted back by 16. For example, 1.5 * 2 is 98304 * 131072 >> 16 = 196608, which
            // is 3. The shift floors, so negative products round down.
            return FromRaw((long)(((Int128)a.__rawValue * b.__rawValue) >> FRACTION_BITS));
        }

        public static FFloat operator /(FFloat a, FFloat b)
        {
            // The dividend is shifted up by 16 in Int128 so the quotient keeps 16 fractional bits;
            // for example, 3 / 2 is (196608 << 16) / 131072 = 98304, which is 1.5. The integer
            // division truncates toward zero, and a zero divisor throws DivideByZeroException.
            return FromRaw((long)(((Int128)a.__rawValue << FRACTION_BITS) / b.__rawValue));
        }

        public static bool operator ==(FFloat a, FFloat b)
        {
            return a.__rawValue == b.__rawValue;
        }

        public static bool operator !=(FFloat a, FFloat b)
        {
            return a.__rawValue != b.__rawValue;
        }

        public static bool operator <(FFloat a, FFloat b)
        {
            return a.__rawValue < b.__rawValue;
        }

        public static bool operator >(FFloat a, FFloat b)
        {
            return a.__rawValue > b.__rawValue;
        }

        public static bool operator <=(FFloat a, FFloat b)
        {
            return a.__rawValue <= b.__rawValue;
        }

        public static bool operator >=(FFloat a, FFloat b)
        {
            return a.__rawValue >= b.__rawValue;
        }

        public bool Equals(FFloat other)
        {
            return __rawValue == other.__rawValue;
        }

        public override bool Equals(object obj)
        {
            // Any object that is not an FFloat, including null, compares unequal.
            return obj is FFloat && Equals((FFloat)obj);
        }

        public override int GetHashCode()
        {
            // The hash follows the raw value, so equal FFloats hash alike and work consistently as
            // dictionary keys.
            return __rawValue.GetHashCode();
        }

        public override string ToString()
        {
            // Prints the float form, so values closer together than float precision may print the
            // same.
            return toRoundFloat().ToString();
        }
    }
}
