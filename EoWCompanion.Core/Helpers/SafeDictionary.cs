using System.Collections.Generic;

namespace EoWCompanion.Core.Helpers
{
    // A dictionary whose indexer gives the default value for a key it doesn't hold.
    public class SafeDictionary<TKey, TValue> : Dictionary<TKey, TValue>
    {
        /// <summary>
        /// Hides rather than overrides: through a Dictionary or IDictionary reference a missing key
        /// still throws.
        /// </summary>
        public new TValue this[TKey key]
        {
            get { return TryGetValue(key, out var value) ? value : default(TValue); }
            set { base[key] = value; }
        }
    }
}
