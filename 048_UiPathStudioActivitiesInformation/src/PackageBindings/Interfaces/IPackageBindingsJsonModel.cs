using System.Collections.Generic;

namespace UiPath.Studio.ActivitiesInformation.PackageBindings.Interfaces
{
    /// <summary>A resource a package binds to (connection, queue, asset, ...), as the bindings file lists it.</summary>
    public interface IPackageBindingsJsonModel
    {
    }

    /// <summary>The bindings file of a package.</summary>
    public interface IPackageBindingsJsonFileModel
    {
        System.Version Version { get; }

        IReadOnlyCollection<IPackageBindingsJsonModel> Resources { get; }

        string ToJson();
    }
}
