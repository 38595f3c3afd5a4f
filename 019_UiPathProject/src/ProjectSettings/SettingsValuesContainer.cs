/*
 * Caches settings values per key in two forms, raw strings and typed objects. Setting either form
 * discards the other for that key; TryGetValue returns a cached typed value when it has the
 * requested type, otherwise converts the raw string, caches the result and returns it. Every
 * member except CachedKeys works under one lock.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UiPath.Project.ProjectSettings
{
    public sealed class SettingsValuesContainer
    {
        private readonly Dictionary<string, object> _deserializedValues = new Dictionary<string, object>();
        private readonly object _rwLock = new object();
        private readonly Dictionary<string, string> _serializedValues = new Dictionary<string, string>();

        /// <summary>
        ///     Gets a snapshot of all the settings keys available in the container
        /// </summary>
        /// <remarks>
        ///     The content of this collection is unspecified and there is no guarantee regarding
        ///     the mutability of this collection
        /// </remarks>
        public IReadOnlyCollection<string> CachedKeys => _deserializedValues.Keys;

        public void SetSerializedValue(string key, string serializedValue)
        {
            lock (_rwLock)
            {
                _serializedValues[key] = serializedValue;
                // Dropping the typed copy forces the next read to convert the new string instead
                // of returning a stale value.
                _deserializedValues.Remove(key);
            }
        }

        public void SetValue<T>(string key, T value)
        {
            lock (_rwLock)
            {
                _deserializedValues[key] = value;
                // Once a typed value is set, a read asking for another type returns false, since
                // no string remains to convert.
                _serializedValues.Remove(key);
            }
        }

        public bool TryGetValue<T>(string key, out T value)
        {
            value = default;

            lock (_rwLock)
            {
                // A cached object of another type falls through to the string, so one key can be
                // read as int and later as string, each read replacing the cache.
                if (_deserializedValues.TryGetValue(key, out var dValue)
                    && dValue is T tValue)
                {
                    value = tValue;
                    return true;
                }

                if (_serializedValues.TryGetValue(key, out var sValue))
                {
                    // Any conversion failure, such as "abc" read as int, leaves value at default
                    // and returns false without touching the cache.
                    try
                    {
                        var valueType = typeof(T);
                        // For arrays the string is split on '|', e.g. "1|2|3" read as int[] gives
                        // {1, 2, 3}.
                        var valueToCache = valueType.IsArray ? DeserializeArray<T>(sValue, valueType) : DeserializeSingleValue<T>(sValue);

                        _deserializedValues[key] = valueToCache;
                        value = valueToCache;
                        return true;
                    }
                    catch
                    {
                        // catch the exception and return false, it's safer
                    }
                }
            }

            return false;
        }

        private static T DeserializeArray<T>(string serialized, Type argumentType)
        {
            var elementType = argumentType.GetElementType();
            var all = serialized
                .Split('|')
                .Select(tk => ConvertValue(tk, elementType))
                .ToArray();

            var dest = Array.CreateInstance(elementType, all.Length);
            for (var i = 0; i < dest.Length; i++)
            {
                dest.SetValue(all[i], i);
            }

            // dest already has the requested array type, so Convert.ChangeType hands it back
            // unchanged.
            return (T)Convert.ChangeType(dest, argumentType);
        }

        private static T DeserializeSingleValue<T>(string serialized)
        {
            var type = typeof(T);
            return (T)ConvertValue(serialized, type);
        }

        /// <summary>
        ///     Converts a string serialized value to the specified type
        /// </summary>
        /// <param name="serialized">The serialized value</param>
        /// <param name="type">The type</param>
        public static object ConvertValue(string serialized, Type type)
        {
            if (type.IsEnum)
            {
                // Enum.Parse accepts a member name or its numeric text.
                return Enum.Parse(type, serialized);
            }

            // Nullable targets convert to their underlying type, so "5" read as int? gives 5; the
            // invariant culture makes "1.5" parse the same under any machine locale.
            return Convert.ChangeType(serialized, Nullable.GetUnderlyingType(type) ?? type, CultureInfo.InvariantCulture);
        }
    }
}
