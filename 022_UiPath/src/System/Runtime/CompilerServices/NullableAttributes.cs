/*
 * Declares the compiler's nullable-metadata attributes as internal types; each constructor only
 * records the byte value or values it is given, and no other logic is present.
 */
namespace System.Runtime.CompilerServices
{
#pragma warning disable CS0436 // Type conflicts with imported type

    [System.Diagnostics.CodeAnalysis.SuppressMessage("Roslyn", "RS0016:Only enable if API files are present", Justification = "This API is added in case it's ever hit for non-embedded scenarios.")]
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Event | AttributeTargets.Parameter | AttributeTargets.ReturnValue | AttributeTargets.GenericParameter, AllowMultiple = false, Inherited = false)]
    internal sealed partial class NullableAttribute : Attribute
    {
        /// <summary>
        /// A single byte is wrapped in a one-element array, so both constructors leave
        /// NullableFlags as an array.
        /// </summary>
        public NullableAttribute(byte b) { NullableFlags = new byte[] { b }; }
        /// <summary>
        /// The given array is stored by reference as NullableFlags, with no check for null or
        /// empty.
        /// </summary>
        public NullableAttribute(byte[] b) { NullableFlags = b; }
    }

    [System.Diagnostics.CodeAnalysis.SuppressMessage("Roslyn", "RS0016:Only enable if API files are present", Justification = "This API is added in case it's ever hit for non-embedded scenarios.")]
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Method | AttributeTargets.Interface | AttributeTargets.Delegate, AllowMultiple = false, Inherited = false)]
    internal sealed partial class NullableContextAttribute : Attribute
    {
        public NullableContextAttribute(byte b) { Flag = b; }
    }
}
