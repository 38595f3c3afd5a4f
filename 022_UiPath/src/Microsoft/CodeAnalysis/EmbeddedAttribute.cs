using System;

#nullable enable
namespace Microsoft.CodeAnalysis
{
    /// <summary>
    /// Indicates that a class has been copied and embedded from another assembly.
    /// This allows dependents to use internal APIs when they can't use InternalsVisibleTo.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Roslyn", "RS0016:Only enable if API files are present", Justification = "This API is only used for embedded code, not for directly used APIs.")]
    internal sealed class EmbeddedAttribute : Attribute
    {
        public EmbeddedAttribute()
        {
        }
    }
}
