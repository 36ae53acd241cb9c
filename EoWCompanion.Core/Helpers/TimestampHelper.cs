/*
 * Gives the current UTC time as whole seconds since the Unix epoch, unsigned.
 */
using System;

namespace EoWCompanion.Core.Helpers
{
    public static class TimestampHelper
    {
        public static ulong GetCurrentUnixTimestamp()
        {
            return (ulong)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        }
    }
}
