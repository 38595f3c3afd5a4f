/*
 * Declares internal NullableContext, Nullable and RefSafetyRules attributes in
 * System.Runtime.CompilerServices, the names the C# compiler uses for nullable reference type
 * metadata and ref safety rules.
 */
namespace System.Runtime.CompilerServices
{
    [AttributeUsage(
        AttributeTargets.Class
        | AttributeTargets.Interface
        | AttributeTargets.Delegate
        | AttributeTargets.Struct
        | AttributeTargets.Method,
        AllowMultiple = false,
        Inherited = false)]
    internal sealed class NullableContextAttribute : Attribute
    {
        /// <summary>
        /// A single byte that sets the default nullability for the marked scope.
        /// </summary>
        public readonly byte Flag;

        public NullableContextAttribute(byte flag)
        {
            this.Flag = flag;
        }
    }

    [AttributeUsage(
        AttributeTargets.Class
        | AttributeTargets.Property
        | AttributeTargets.Field
        | AttributeTargets.Event
        | AttributeTargets.Parameter
        | AttributeTargets.ReturnValue
        | AttributeTargets.GenericParameter,
        AllowMultiple = false,
        Inherited = false)]
    internal sealed class NullableAttribute : Attribute
    {
        public readonly byte[] NullableFlags;

        /// <summary>
        /// The single-flag form is wrapped in a one-element array, so readers always see
        /// NullableFlags as an array.
        /// </summary>
        public NullableAttribute(byte flag)
        {
            this.NullableFlags = new byte[] { flag };
        }

        /// <summary>
        /// Stores the caller's array reference as is, with no copy, so later changes to that array
        /// show through NullableFlags.
        /// </summary>
        public NullableAttribute(byte[] flags)
        {
            this.NullableFlags = flags;
        }
    }

    /// <summary>
    /// Allowed once per module and not inherited.
    /// </summary>
    [AttributeUsage(AttributeTargets.Module, AllowMultiple = false, Inherited = false)]
    internal sealed class RefSafetyRulesAttribute : System.Attribute
    {
        /// <summary>
        /// The ref safety rules version number recorded for the module.
        /// </summary>
        public readonly int Version;

        public RefSafetyRulesAttribute(int version)
        {
            this.Version = version;
        }
    }
}
