/*
 * Turns coded workflow sources that declare an entry point into generated activity source files
 * under the project's execution install directory. The constructor parses the given sources once
 * and keeps only those that yield a CodedWorkflowWithEntryPoint, so the set is fixed for the
 * instance. Each GenerateEnrichedEntryPoints call writes one file per kept workflow, mirroring its
 * folder relative to the project directory, and returns the written paths. The mode only chooses
 * the generator class and does not affect paths or names.
 */
using System.IO.Abstractions;
using UiPath.Project;
using UiPath.Studio.CodedWorkflow.Shared.Extensions;
using UiPath.Studio.CodedWorkflow.Shared.Models;
using UiPath.Studio.ProjectCompiler.Interfaces;
using UiPath.Studio.ProjectCompiler.Models;
using UiPath.Studio.CodedWorkflow.Shared.Interfaces;
using UiPath.Studio.ProjectCompiler.Utilities;
using UiPath.WorkflowProcessor.Common.Preprocessing;

namespace UiPath.Studio.ProjectCompiler.Services;
public class EntryPointEnricherService : IEntryPointEnricherService
{
    private readonly IFileSystem _fileSystem;
    private readonly IWorkflowProject _project;
    private readonly List<ICodedWorkflowWithEntryPoint> _files = new List<ICodedWorkflowWithEntryPoint>();

    public EntryPointEnricherService(IFileSystem fileSystem, IWorkflowProject project, IEnumerable<CodeSourceFile> sourceFiles)
    {
        _fileSystem = fileSystem;
        _project = project;

        ParseSourceFiles(sourceFiles);
    }

    private void ParseSourceFiles(IEnumerable<CodeSourceFile> sourceFiles)
    {
        foreach (var file in sourceFiles)
        {
            // Sources with no syntax root, or whose parse result is not the concrete
            // CodedWorkflowWithEntryPoint, are skipped silently and produce no output.
            if (file.RootSyntaxNode is not null && file.RootSyntaxNode.ParseEntryPoint(file.FilePath) is CodedWorkflowWithEntryPoint fileWithEntryPoint)
            {
                _files.Add(fileWithEntryPoint);
            }
        }
    }

    public IEnumerable<string> GenerateEnrichedEntryPoints(EntrypointEnricherMode mode)
    {
        _fileSystem.Directory.CreateDirectory(_project.ExecutionInstallDirectory);

        // The trailing ToList makes every write happen during this call, once, rather than on each
        // later enumeration.
        return _files.Select(file =>
        {
            // For project /p and file /p/Sub/Main.cs this is "Sub"; a file at the project root
            // gives an empty string, so output lands directly in the install directory.
            var relativeFile = Path.GetDirectoryName(Path.GetRelativePath(_project.ProjectDirectory, file.FilePath))!;

            var originalClassName = Path.GetFileNameWithoutExtension(file.FilePath);

            var entryPointClassName = $"{file.ClassName}Activity";

            // Main.cs declaring class Main yields Main+MainActivity.cs.
            var entryPointFileName = $"{originalClassName}+{entryPointClassName}.cs";

            var fullEntryPointFilePath = Path.Combine(_project.ExecutionInstallDirectory, relativeFile, entryPointFileName);

            _fileSystem.Directory.CreateDirectory(_fileSystem.Path.GetDirectoryName(fullEntryPointFilePath)!);
            
            // switch case on mode
            // Generate the sources code
            var generatedFileContent = mode switch
            {
                EntrypointEnricherMode.V1 => new EntryPointActivityGenerator(file, entryPointClassName, _project).Generate(),
                _ => new EntryPointActivityGeneratorV2(file, entryPointClassName, _project).Generate()
            };
            
            // A later call with the same sources overwrites the same paths.
            _fileSystem.File.WriteAllText(fullEntryPointFilePath, generatedFileContent);
            return fullEntryPointFilePath;
        }).ToList();
    }


    /// <summary>
    /// Has the constructor's parameter list, so instances can be created with a project and source
    /// set chosen per use.
    /// </summary>
    public delegate EntryPointEnricherService Factory(IFileSystem fileSystem, IWorkflowProject project, IEnumerable<CodeSourceFile> sourceFiles);
}
