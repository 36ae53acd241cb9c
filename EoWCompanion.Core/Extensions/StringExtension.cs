/*
 * Invariant-culture string helpers: number checks and parsing, a trailing number from a tag, tag
 * stripping, base64 decoding to UTF-8, and hex hashing.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;

namespace EoWCompanion.Core.Extensions
{
    public static class StringExtension
    {
        public static bool IsInteger(this string value)
        {
            // Leading and trailing white space and a leading sign pass: " -3 " is valid, while
            // "1,000" and "1.5" fail.
            return int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out _);
        }

        public static int GetInteger(this string value)
        {
            // Throws FormatException where IsInteger returns false, so callers should check with
            // IsInteger first.
            return int.Parse(value, NumberStyles.Integer, CultureInfo.InvariantCulture);
        }

        public static bool IsNumeric(this string value)
        {
            // A decimal point and an exponent pass ("1e3" gives 1000), but thousands separators
            // fail, so "1,5" is not numeric.
            return double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out _);
        }

        public static double GetNumeric(this string value)
        {
            return double.Parse(value, NumberStyles.Float, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The number a map download tag ends with (e.g. "MAPS2" -> 2), 0 for a tag without one
        /// </summary>
        public static int GetOrderIDFromMapTag(this string tag)
        {
            // The match is anchored at the end, so "MAP2A" gives 0; a run of digits too large for
            // an int makes int.Parse throw OverflowException.
            var number = Regex.Match(tag ?? string.Empty, "[0-9]+$").Value;
            return number.Length > 0 ? int.Parse(number, CultureInfo.InvariantCulture) : 0;
        }

        public static string StripHTML(this string html)
        {
            // Removes everything from a "<" to the next ">"; entities such as "&amp;" stay as they
            // are.
            return string.IsNullOrEmpty(html) ? string.Empty : Regex.Replace(html, "<[^>]*>", string.Empty);
        }

        public static string Base64Decode(this string base64)
        {
            return Encoding.UTF8.GetString(Convert.FromBase64String(base64));
        }

        public static string GetHash(string value, HashAlgorithm algorithm)
        {
            // The using block disposes the algorithm passed in, so a caller cannot reuse that
            // instance afterwards.
            using (algorithm)
            {
                // Writes two lowercase hex characters per byte, so a SHA-256 hash gives 64
                // characters.
                return string.Concat(algorithm.ComputeHash(Encoding.UTF8.GetBytes(value)).Select(b => b.ToString("x2")));
            }
        }
    }
}
