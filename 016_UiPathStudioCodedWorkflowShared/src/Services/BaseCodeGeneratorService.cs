/*
 * Generates source code through a subclass hook and can write it to disk, with a one-slot
 * semaphore so only one generation runs at a time per instance. GenerateCodeAsync resolves the
 * output path, then proceeds only if compilable user .cs files exist in the target or its
 * generated-content directory, or the override flag is set. It then consults the optional user
 * callback, calls GenerateCodeAsyncInternal and, when WriteToPath is set, writes the result to the
 * GetOutputPath location. Exceptions inside the locked section become failed responses.
 */
using System;
using System.IO.Abstractions;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using UiPath.Studio.CodedWorkflow.Shared.Interfaces;
using UiPath.Studio.CodedWorkflow.Shared.Models;
using UiPath.Studio.Shared;

namespace UiPath.Studio.CodedWorkflow.Shared.Services;

internal abstract class BaseCodeGeneratorService : ICodeGeneratorService
{
    private readonly ICodedWorkflowFileSystemService _codedWorkflowFileSystemService;
    /// <summary>
    /// Created with count 1, so concurrent GenerateCodeAsync calls on one instance wait for each
    /// other; each acquisition is released in the finally block.
    /// </summary>
    private readonly SemaphoreSlim _isGenerating;

    protected readonly IFileSystem _fileSystem;
    protected readonly ICodedWorkflowFileService _codedWorkflowFileService;
    protected readonly ICodedWorkflowDirectoryProviderService _directoryProviderService;
    protected abstract Task<string> GenerateCodeAsyncInternal(GenerateCodeOptions codeOptions);
    public abstract string GetOutputPath(string projectDirectory);

    protected BaseCodeGeneratorService(IFileSystem fileSystem,
        ICodedWorkflowFileSystemService codedWfFileSystem, ICodedWorkflowFileService codedWorkflowFileService,
        ICodedWorkflowDirectoryProviderService directoryProviderService)
    {
        _codedWorkflowFileSystemService = codedWfFileSystem;
        _isGenerating = new SemaphoreSlim(1);
        _fileSystem = fileSystem;
        _codedWorkflowFileService = codedWorkflowFileService;
        _directoryProviderService = directoryProviderService;
    }

    public async Task<GenerateCodeResponse> GenerateCodeAsync(GenerateCodeOptions codeOptions)
    {
        if(codeOptions.TargetDirectory == null)
        {
            throw new ArgumentNullException("Target directory cannot be null");
        }

        // Called before the try, so an exception thrown by GetOutputPath reaches the caller
        // instead of becoming a failed response.
        string outputPath = GetOutputPath(codeOptions.TargetDirectory);
        try
        {
            await _isGenerating.WaitAsync();

            // Checked left to right: the generated-content directory is only scanned when the
            // target has no matching files, and the override flag is only read when both scans
            // find nothing.
            if (CanGenerate(codeOptions.TargetDirectory) || CanGenerate(_directoryProviderService.GetGeneratedContentDirectoryDirectory(codeOptions.TargetDirectory)) || codeOptions.OverrideGenerationCheck)
            {
                if(codeOptions.CanGenerateUserHandler != null )
                {
                    var canGenerateSource = await codeOptions.CanGenerateUserHandler();

                    if (!canGenerateSource)
                    {
                        // Returning here still runs the finally block, so the semaphore is
                        // released.
                        return GenerateCodeResponse.Fail();
                    }
                }

                string sourceCode = await GenerateCodeAsyncInternal(codeOptions);
                if (codeOptions.WriteToPath)
                {
                    var targetDirectory = _fileSystem.Path.GetDirectoryName(outputPath);
                    // The parent directory is ensured before writing.
                    _fileSystem.EnforceDirectory(targetDirectory);
                    _codedWorkflowFileService.WriteFile(outputPath, sourceCode);
                }

                return new GenerateCodeResponse { Code = sourceCode, Success = true };
            }
        }
        catch (Exception ex)
        {
            return GenerateCodeResponse.Fail(ex.Message);
        }
        finally
        {
            _isGenerating.Release();
        }

        // Reached only when none of the three generation conditions held; the failure carries no
        // message.
        return GenerateCodeResponse.Fail();
    }

    public virtual bool CanGenerate(string projectDirectory)
    {
        // True as soon as at least one file matching "*.cs" is returned.
        return _codedWorkflowFileSystemService.GetCompilableUserDefinedProjectFiles(projectDirectory, "*.cs").Any();
    }
}
