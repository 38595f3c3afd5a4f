using System.Collections.Generic;

namespace UiPath.Shared
{
    public static class DictionaryExtensions
    {
        /// <summary>
        /// The value stored under the key; a new one is stored first when there is none.
        /// </summary>
        public static TValue GetOrCreate<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key) where TValue : new()
        {
            if (!dictionary.TryGetValue(key, out var value))
                dictionary[key] = value = new TValue();
            return value;
        }
    }
}
