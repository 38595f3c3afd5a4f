/*
 * Collects assembly references and returns them all as loaded assemblies, for later compilation.
 */
using System.Activities.Expressions;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Reflection;

namespace UiPath.ActivityCompiler.Utils
{
    internal interface IReferencedAssembliesService
    {
        void AddAssemblies(IEnumerable<AssemblyReference> assemblyReferences);
        Assembly[] GetAllReferences();
    }
}
