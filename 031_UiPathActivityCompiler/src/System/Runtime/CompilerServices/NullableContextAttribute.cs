using System;

namespace System.Runtime.CompilerServices
{
    [AttributeUsage(AttributeTargets.Class |
                    AttributeTargets.Method |
                    AttributeTargets.Struct |
                    AttributeTargets.Delegate |
                    AttributeTargets.Interface,
                    AllowMultiple = false,
                    Inherited = false)]
    internal sealed class NullableContextAttribute : Attribute
    {
        /// <summary>
        /// Unlike NullableAttribute, this holds one flag rather than an array.
        /// </summary>
        public readonly byte Flag;

        /// <summary>
        /// Intended to be used only by Roslyn when emitting an attribute into source metadata.
        /// </summary>
        public NullableContextAttribute(byte b)
        {
            // Stored as given, with no range check.
            Flag = b;
        }
    }
}
