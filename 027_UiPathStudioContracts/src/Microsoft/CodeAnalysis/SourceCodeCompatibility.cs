/*
 * Supplies internal definitions of attributes that the C# compiler emits by name into metadata,
 * declared in the namespaces where it looks them up, so builds against frameworks that lack them
 * still compile. Each attribute only stores its constructor argument in a public readonly field
 * and has no other behavior.
 */
using System;

namespace Microsoft.CodeAnalysis
{

    // Polyfill attribute - don't remove - this needed for .NET 4.7.2 and .NET 5.0+ compatibility
    internal sealed class EmbeddedAttribute : Attribute { }

}

namespace System.Runtime.CompilerServices
{
    // Polyfill attributes - don't remove - these are needed for .NET 4.7.2 and .NET 5.0+ compatibility

    [AttributeUsage(AttributeTargets.Module, AllowMultiple = false, Inherited = false)]
    internal sealed class RefSafetyRulesAttribute : Attribute
    {
        public readonly int Version;

        public RefSafetyRulesAttribute(int c)
        {
            this.Version = c;
        }

    }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Event | AttributeTargets.Parameter | AttributeTargets.ReturnValue | AttributeTargets.GenericParameter, AllowMultiple = false, Inherited = false)]
    internal sealed class NullableAttribute : Attribute
    {
        public readonly byte[] NullableFlags;

        /// <summary>
        /// Wraps the single flag in a one-element array, so NullableFlags is an array whichever
        /// constructor is used.
        /// </summary>
        public NullableAttribute(byte c)
        {
            this.NullableFlags = new byte[]
            {
                c
            };
        }
 
        public NullableAttribute(byte[] c)
        {
            // Keeps the caller's array reference itself, so later changes to that array show
            // through NullableFlags.
            this.NullableFlags = c;
        }
    }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Method | AttributeTargets.Interface | AttributeTargets.Delegate, AllowMultiple = false, Inherited = false)]
    internal sealed class NullableContextAttribute : Attribute
    {
        public readonly byte Flag;

        public NullableContextAttribute(byte c)
        {
            this.Flag = c;
        }
    }
}
