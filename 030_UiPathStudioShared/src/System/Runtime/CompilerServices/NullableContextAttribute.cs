#pragma warning disable CS0067

#if NETSTANDARD2_0 || NETFRAMEWORK
namespace System.Runtime.CompilerServices
{
    [System.CodeDom.Compiler.GeneratedCode("Microsoft.CodeAnalysis.EmbeddedAttribute", "2.9.0.0")]
    [System.Diagnostics.DebuggerNonUserCode()]
    [System.Runtime.CompilerServices.CompilerGenerated()]
    [Microsoft.CodeAnalysis.Embedded()]
    [System.AttributeUsage(System.AttributeTargets.Class | System.AttributeTargets.Delegate | System.AttributeTargets.Interface | System.AttributeTargets.Method | System.AttributeTargets.Struct, AllowMultiple = false, Inherited = false)]
    internal sealed class NullableContextAttribute : System.Attribute
    {
        public readonly Byte Flag;

        public NullableContextAttribute(Byte value)
        {
            Flag = value;
        }
    }
}
#endif
