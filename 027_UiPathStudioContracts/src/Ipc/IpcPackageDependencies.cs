/*
 * Pairs a package with the names of the packages it depends on.
 */
using System.Collections.Generic;

namespace UiPath.Studio.Contracts.Ipc
{
    public sealed class IpcPackageDependencies
    {
        public string Package { get; set; }
        public IReadOnlyCollection<string> Dependencies { get; set; }
    }
}
