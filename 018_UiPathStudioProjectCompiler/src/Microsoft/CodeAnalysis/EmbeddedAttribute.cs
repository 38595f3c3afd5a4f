using System;
using System.ComponentModel;

namespace Microsoft.CodeAnalysis
{
    /// <summary>
    /// Indicates code is embedded in the containing assembly.
    /// </summary>
    /// <remarks>
    /// This type may appear in many projects by acting as a shared body polyfill. It therefore uses
    /// an internal or no accessibility modifier.
    /// </remarks>
    [EditorBrowsable(EditorBrowsableState.Never)]
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Enum | AttributeTargets.Interface | AttributeTargets.Delegate)]
    internal sealed class EmbeddedAttribute : Attribute
    {
        /// <summary>
        /// Marks types embedded as private copies so they are not treated as the shared public
        /// type.
        /// </summary>
        public EmbeddedAttribute()
        {
        }
    }
}
