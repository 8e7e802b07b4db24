/*
 * Extension comparisons with a fixed tolerance: strict tests need a gap wider than Epsilon, and
 * non-strict tests accept values within it.
 */
namespace UnityUtilities
{
    /// <summary>
    /// Float comparisons that treat values closer than Epsilon as equal.
    /// </summary>
    public static class FloatExtensions
    {
        /// <summary>
        /// The tolerance is absolute, not relative: from 256 up it is under half a float step, so b
        /// + Epsilon rounds back to b.
        /// </summary>
        private const float Epsilon = 1e-5f;

        public static bool GreaterThan(this float a, float b)
        {
            return a > b + Epsilon;
        }

        public static bool LessThan(this float a, float b)
        {
            return a < b - Epsilon;
        }

        public static bool GreaterThanOrEquals(this float a, float b)
        {
            return a >= b - Epsilon;
        }

        public static bool LessThanOrEquals(this float a, float b)
        {
            return a <= b + Epsilon;
        }
    }
}
