/*
 * Exposes a command that opens the package manager, events for its opening and closing, and calls
 * that manage or search a named dependency.
 */
using System;

namespace UiPath.Studio.Contracts
{
    public interface IOpenPackageManagerService
    {
        event EventHandler PackageManagerOpening;

        event EventHandler PackageManagerClosed;

        ICommandBase OpenPackageManagerCommand { get; }

        void ManageDependency(string name);

        void SearchDependency(string name);
    }
}
