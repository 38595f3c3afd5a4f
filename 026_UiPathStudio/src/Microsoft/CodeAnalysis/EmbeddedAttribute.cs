namespace Microsoft.CodeAnalysis
{
    /// <summary>
    /// Indicates code is embedded in the compiler. This allows the source to
    /// consume new features in the runtime/framework, but be retargetted to
    /// older versions. The name and namespace are known by the compiler and
    /// should not be changed.
    /// </summary>
    internal sealed class EmbeddedAttribute : System.Attribute
    {
    }
}
