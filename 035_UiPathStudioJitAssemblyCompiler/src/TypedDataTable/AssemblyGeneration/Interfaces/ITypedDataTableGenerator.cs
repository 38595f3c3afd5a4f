/*
 * Installs typed data tables into a project directory, either all at once with cancellation or one
 * at a time. The single install takes a type, id, hash, request and resource manager, and returns
 * a CustomTypesAssembly.
 */
using System.Threading;
using System.Threading.Tasks;
using UiPath.Project.ProjectData;
using UiPath.Studio.JitAssemblyCompiler.TypedDataTable.Models;
using UiPath.StudioCommon.CustomEntities;

namespace UiPath.Studio.JitAssemblyCompiler.TypedDataTable.AssemblyGeneration.Interfaces;

public interface ITypedDataTableGenerator
{
    ValueTask InstallTypedDataTablesAsync(string projectDirectory, CancellationToken ct = default);
    /// <summary>
    /// existingIndex defaults to -1, while projectName and outputType default to null.
    /// </summary>
    ValueTask<CustomTypesAssembly> InstallTypedDataTableAsync(string projectDirectory, 
        System.Type kind, string idRef, string hash, UseTypedDataTableForActivityRequest request,  ResourceManagerDto resourceManager, int existingIndex = -1,
        string projectName = null, OutputType? outputType = null);
}
