/*
 * Converts booleans to validation statuses and reads typed values from property dictionaries.
 */
using System.Collections.Generic;

namespace UiPath.Studio.App.Validation
{
    public static class ValidationExtensions
    {
        public static ValidationStatus ToValidationStatus(this bool? isValid)
        {
            // Null maps to Unset, so an unknown answer neither passes nor fails.
            return isValid.HasValue
                   ? isValid.GetValueOrDefault()
                     ? ValidationStatus.Valid
                     : ValidationStatus.Invalid
                   : ValidationStatus.Unset;
        }

        public static ValidationStatus ToValidationStatus(this bool result)
        {
            return result ? ValidationStatus.Valid : ValidationStatus.Invalid;
        }

        public static bool TryGetPropertyValue<T>(this Dictionary<string, object> propertyValues, string key, out T value, T defaultValue = default(T))
        {
            value = defaultValue;

            // A missing key, a stored null or a value of another type leaves value at defaultValue
            // and returns false.
            if (propertyValues.TryGetValue(key, out var valueObj) &&
                valueObj is T valueT)
            {
                value = valueT;
                return true;
            }

            return false;
        }
    }
}
