using System;

namespace System.Runtime.CompilerServices
{
    [AttributeUsage(AttributeTargets.Class |
                    AttributeTargets.Event |
                    AttributeTargets.Field |
                    AttributeTargets.GenericParameter |
                    AttributeTargets.Parameter |
                    AttributeTargets.Property |
                    AttributeTargets.ReturnValue,
                    AllowMultiple = false,
                    Inherited = false)]
    internal sealed class NullableAttribute : Attribute
    {
        // This can be passed either a byte or a byte[] depending on the context.
        // This is desirable to save metadata space.
        public readonly byte[] NullableFlags;

        /// <summary>
        /// Intended to be used only by Roslyn when emitting an attribute into source metadata.
        /// </summary>
        public NullableAttribute(byte replicate)
        {
            // A single byte is wrapped in a one-element array, so NullableFlags is always an
            // array.
            NullableFlags = new[] { replicate };
        }

        public NullableAttribute(byte[] bytes)
        {
            // The caller's array is stored directly, without a copy or a length check.
            NullableFlags = bytes;
        }
    }
}
