#pragma warning disable CS0067

#if NETSTANDARD2_0 || NETFRAMEWORK
namespace Microsoft.CodeAnalysis
{
    [System.CodeDom.Compiler.GeneratedCode("Microsoft.CodeAnalysis.EmbeddedAttribute", "2.9.0.0")]
    [System.Diagnostics.DebuggerNonUserCode()]
    [System.Runtime.CompilerServices.CompilerGenerated()]
    internal sealed class EmbeddedAttribute : System.Attribute
    {
    }
}
#endif
