using System;

namespace EoWCompanion.Core.Extensions
{
    public static class ArrayExtension
    {
        /// <summary>
        /// LENGTH elements from INDEX on; past the end of the array the rest stays default
        /// </summary>
        public static T[] SubArray<T>(this T[] data, int index, int length)
        {
            var result = new T[length];
            // E.g. 5 elements, index 3, length 4: two are copied and two stay default.
            Array.Copy(data, index, result, 0, Math.Max(0, Math.Min(length, data.Length - index)));
            return result;
        }
    }
}
