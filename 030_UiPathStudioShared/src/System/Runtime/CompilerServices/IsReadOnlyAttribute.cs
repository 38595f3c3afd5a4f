#pragma warning disable CS0067

#if NETSTANDARD2_0 || NETFRAMEWORK
namespace System.Runtime.CompilerServices
{
    [System.CodeDom.Compiler.GeneratedCode("Microsoft.CodeAnalysis.EmbeddedAttribute", "2.9.0.0")]
    [System.Diagnostics.DebuggerNonUserCode()]
    [System.Runtime.CompilerServices.CompilerGenerated()]
    [Microsoft.CodeAnalysis.Embedded()]
    internal sealed class IsReadOnlyAttribute : System.Attribute
    {
    }
}
#endif
