/*
 * Limits a double to [min, max]; if min exceeds max, the result is max.
 */
using System;

namespace EoWCompanion.Core.Extensions
{
    public static class NumericExtension
    {
        public static double Clamp(this double value, double min, double max)
        {
            return Math.Min(max, Math.Max(min, value));
        }
    }
}
