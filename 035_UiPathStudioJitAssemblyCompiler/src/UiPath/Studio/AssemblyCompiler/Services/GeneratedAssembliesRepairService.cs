/*
 * Copies assembly files into a project's root directory and records where each copy landed. It
 * also passes the service count and assembly path queries through to the injected provider
 * collection.
 */
using System;
using System.Collections.Generic;
using System.IO.Abstractions;
using UiPath.Project;
using UiPath.Studio.JitAssemblyCompiler.AssemblyGeneration.Interfaces;

namespace UiPath.Studio.AssemblyCompiler.Services;

public partial class GeneratedAssembliesRepairService : IGeneratedAssembliesRepairService
{
    protected readonly IFileSystem _fileSystem;
    protected IAssemblyProviderCollection _assemblyProviders;
    /// <summary>
    /// The copied target paths from every CopyAssembliesToRoot call accumulate here.
    /// </summary>
    protected readonly List<string> _tempFilesPaths = new List<string>();

    public GeneratedAssembliesRepairService(
        IFileSystem fileSystem, 
        IAssemblyProviderCollection assemblyProviders)
    {
        _fileSystem = fileSystem;
        _assemblyProviders = assemblyProviders;
    }

    public void CopyAssembliesToRoot(IWorkflowProject project, IEnumerable<string> originalAssemblyLocations)
        => _tempFilesPaths.AddRange(CopyToRootDirectory(_fileSystem, project, originalAssemblyLocations));

    public int GetNumberOfServices(IWorkflowProject project) => _assemblyProviders.Count(project);

    protected IEnumerable<string> GetAllResolvedAssemblies(IWorkflowProject project) =>
        _assemblyProviders.GetAssembliesPaths(project);

    private static List<string> CopyToRootDirectory(IFileSystem fileSystem, IWorkflowProject project, IEnumerable<string> assemblyFilePaths)
    {
        List<string> tempFiles = new List<string>();
        foreach (var dllPath in assemblyFilePaths)
        {
            // Only the file name is kept, so two sources with the same name land on one target and
            // the later copy wins; for example C:\cache\A.dll and project directory C:\proj give
            // C:\proj\A.dll.
            string assemblyName = fileSystem.Path.GetFileName(dllPath);
            string fileName = fileSystem.Path.Combine(project.ProjectDirectory, assemblyName);
            // A source file that does not exist is skipped, and the target is not recorded.
            if (string.IsNullOrEmpty(fileName) || !fileSystem.File.Exists(dllPath)) continue;

            // An existing file at the target is replaced.
            fileSystem.File.Copy(dllPath, fileName, overwrite: true);
            tempFiles.Add(fileName);
        }
        return tempFiles;
    }
}
