using System.Activities.DesignViewModels;
using System.Activities.ViewModels.Interfaces;
using System.Data;
using System.Diagnostics.CodeAnalysis;

namespace UiPath.Studio.JitAssemblyCompiler.TypedDataTable.Models;

/// <summary>
/// Contains the dependencies to decide if a typed DataTable should be generated for an activity and which class to use for it
/// </summary>
[ExcludeFromCodeCoverage]
public record UseTypedDataTableForActivityRequest
{
    /// <summary>The name of the resource manager used for the table</summary>
    public string ResourceManagerName { get; init; }

    /// <summary>DataTable columns from the bundle</summary>
    public IReadOnlyList<DataColumn> Columns { get; init; }

    /// <summary>The assembly name for the resource manager</summary>
    public string ResourceManagerAssemblyName { get; init; }

    /// <summary>The view model used for the activity</summary>
    public IDesignerPropertiesViewModel ViewModel { get; init; }

    /// <summary>List of extension used for the row data</summary>
    public IReadOnlyList<DataColumn> RowExtensionProperties { get; init; }

    /// <summary>List of currently referenced assemblies. This is needed in order to check what classes are available for use</summary>
    public IReadOnlyCollection<System.Reflection.Assembly> ReferencedAssemblies { get; init; }

    /// <summary>Extensions property for DataTable Nested Extension</summary>
    public IReadOnlyList<NestedRowExtension> NestedRowExtensionProperties { get; init; }

    /// <summary>Force the property usage: True - always override the type for nested types or extensions; False - always create headers from scratch for every row</summary>
    public bool ForceNewType { get; init; }

    /// <summary>Represents a DataTable Bundle</summary>
    public DataTableBundle Bundle { get; init; }
}
