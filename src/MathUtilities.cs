namespace Utilities
{
    public static class MathUtilities
    {
        /// <summary>
        /// True when min <= value < max.
        /// </summary>
        public static bool InRange(float value, float min, float max)
        {
            return value >= min && value < max;
        }
    }
}
