/*
 * Pairs a value of any type with an unsigned timestamp.
 */
namespace EoWCompanion.Core.DependencyServices
{
    public class CloudRecord<T>
    {
        public T Value { get; set; }

        public ulong Timestamp { get; set; }
    }
}
