/*
 * Lookup tables that map .NET types to JSON Schema details: rejected types, numeric minimum and
 * maximum bounds, integer versus number classification, and string formats for date and time
 * types.
 */
using System;
using System.Collections.Generic;
using Json.Schema;

namespace UiPath.StudioWeb.StudioCommon.SapIntegration
{
    internal static class SchemaMaps
    {
        public static readonly Type[] UnsupportedTypes = [typeof(object), typeof(Array)];

        /// <summary>
        /// Bounds are held as decimal so every integral maximum, such as ulong.MaxValue, fits
        /// exactly; decimal also appears among the integer types.
        /// </summary>
        public static readonly Dictionary<Type, (decimal, decimal)> DecimalRanges = new()
        {
            { typeof(byte), (0, byte.MaxValue) },
            { typeof(short), (short.MinValue, short.MaxValue) },
            { typeof(ushort), (ushort.MinValue, ushort.MaxValue) },
            { typeof(int), (int.MinValue, int.MaxValue) },
            { typeof(uint), (uint.MinValue, uint.MaxValue) },
            { typeof(long), (long.MinValue, long.MaxValue) },
            { typeof(ulong), (ulong.MinValue, ulong.MaxValue) },
            { typeof(decimal), (decimal.MinValue, decimal.MaxValue) }
        };

        /// <summary>
        /// Float and double bounds stay double because their range exceeds decimal's.
        /// </summary>
        public static readonly Dictionary<Type, (double, double)> DoubleRanges = new ()
        {
            { typeof(float), (float.MinValue, float.MaxValue) },
            { typeof(double), (double.MinValue, double.MaxValue) },
        };

        /// <summary>
        /// DateTime and DateTimeOffset share the date-time format.
        /// </summary>
        public static readonly Dictionary<Type, Format> FormatsMap = new ()
        {
            { typeof(DateTime), Formats.DateTime },
            { typeof(DateTimeOffset), Formats.DateTime },
            { typeof(TimeSpan), Formats.Duration },
            { typeof(DateOnly), Formats.Date },
            { typeof(TimeOnly), Formats.Time },
        };

        public static readonly Type[] IntegerTypes = [
            typeof(byte), typeof(short), typeof(ushort),
            typeof(int), typeof(uint), typeof(long),
            typeof(ulong), typeof(decimal)
            ];

        public static readonly Type[] NumberTypes = [ typeof(float), typeof(double) ];

        /// <summary>
        /// Returns null for any type missing from FormatsMap, such as string.
        /// </summary>
        public static Format GetFormat(Type type)
        {
            if (FormatsMap.TryGetValue(type, out var format))
            {
                return format;
            }

            return null;
        }
    }
}
