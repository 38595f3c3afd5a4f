using System.Activities.Expressions;
using System.Collections.Generic;

namespace UiPath.WorkflowProcessor.Common.Comparers;

/// <summary>
/// Two assembly references are equal when their assemblies have the same simple name, whether the
/// reference holds the loaded assembly or only its name; versions and keys are ignored. References
/// with no name are all equal and hash to 0.
/// </summary>
public sealed class AssemblyReferenceComparer : IEqualityComparer<AssemblyReference>
{
    public static readonly AssemblyReferenceComparer Instance = new();

    public bool Equals(AssemblyReference x, AssemblyReference y) => NameOf(x) == NameOf(y);

    public int GetHashCode(AssemblyReference obj) => NameOf(obj)?.GetHashCode() ?? 0;

    private static string NameOf(AssemblyReference reference) =>
        reference?.Assembly?.GetName().Name ?? reference?.AssemblyName?.Name;
}
