/*
 * Declares two attribute types internally under the namespaces where the C# compiler looks them up
 * by full name; each allows one use per target and is not inherited.
 */
using System;
using System.Runtime.CompilerServices;

namespace Microsoft.CodeAnalysis
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Enum | AttributeTargets.Struct | AttributeTargets.Delegate | AttributeTargets.Assembly, Inherited = false, AllowMultiple = false)]
    internal sealed class EmbeddedAttribute : Attribute
    { }
}

namespace System.Runtime.CompilerServices
{
    /// <summary>
    /// C# uses this marker for readonly references, such as in parameters and ref readonly returns.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Parameter | AttributeTargets.ReturnValue, Inherited = false, AllowMultiple = false)]
    internal sealed class IsReadOnlyAttribute : Attribute
    { }
}
