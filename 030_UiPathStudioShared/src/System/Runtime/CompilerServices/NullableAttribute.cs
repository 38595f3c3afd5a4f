#pragma warning disable CS0067

#if NETSTANDARD2_0 || NETFRAMEWORK
namespace System.Runtime.CompilerServices
{
    [System.CodeDom.Compiler.GeneratedCode("Microsoft.CodeAnalysis.EmbeddedAttribute", "2.9.0.0")]
    [System.Diagnostics.DebuggerNonUserCode()]
    [System.Runtime.CompilerServices.CompilerGenerated()]
    [Microsoft.CodeAnalysis.Embedded()]
    [System.AttributeUsage(System.AttributeTargets.Class | System.AttributeTargets.Property | System.AttributeTargets.Field | System.AttributeTargets.Event | System.AttributeTargets.Parameter | System.AttributeTargets.ReturnValue | System.AttributeTargets.GenericParameter, AllowMultiple = false, Inherited = false)]
    internal sealed class NullableAttribute : System.Attribute
    {
        public readonly Byte[] NullableFlags;

        public NullableAttribute(Byte value)
        {
            NullableFlags = new Byte[] { value };
        }
        public NullableAttribute(Byte[] value)
        {
            NullableFlags = value;
        }
    }
}
#endif
