/*
 * Entry point of the command-line compiler: Main turns on JSON log output, validates the three
 * arguments and reads the options file, then hands both option objects to the partial Compile step
 * and maps any exception to an exit code. ValidateArguments deserializes the same file twice, once
 * per option type, sets PathToCompile, normalizes OutputFolder, and rejects bad folders, library
 * names and versions with CliArgumentValidationException. Compile must set its ref flag to true;
 * when no implementation of the partial Compile is compiled in, C# removes the call, the flag
 * stays false and Main throws NotSupportedException.
 */
using System.Diagnostics;
using System.Runtime.Serialization.Json;
using UiPath.ActivityCompiler.Exceptions;
using UiPath.ActivityCompiler.Logging;
using UiPath.ActivityCompiler.Properties;
using ProjectCompilerOptions = UiPath.Studio.ProjectCompiler.Models.CompilerOptions;
using UiPath.WorkflowProcessor.Common.Exceptions;
using UiPath.WorkflowProcessor.Common.Logging;

namespace UiPath.ActivityCompiler.CommandLine;

/// <summary>
/// Start of the activity compiler: "studio --optionsFile &lt;file&gt;", the file holding the options
/// that 018's ProjectCompilerService wrote. Progress and errors go to standard output as the JSON
/// trace messages 018 reads.
/// </summary>
internal static partial class Program
{
    /// <summary>
    /// Returned instead of 1 when the failure is a NameDoesNotExistCSharpCompilationException, so
    /// the process's caller can tell that case from other failures by exit code alone.
    /// </summary>
    private const int NameNotFoundCSharpCompilationErrorExitCode = -2;

    internal static int Main(string[] args)
    {
        Logger.LogJsonMessages = true;
        // ConsoleTraceListener sends Trace output to standard output, beside the JSON messages the
        // Logger writes.
        Trace.Listeners.Add(new ConsoleTraceListener());
        try
        {
            LoggingManager.ExecuteMain(main =>
            {
                (CompilationOptions, ProjectCompilerOptions) options = default;
                // The lambda returns nothing, so the validated options reach the outer variable
                // through the closure.
                main.ExecutePreCompile(preCompile => preCompile.ExecuteValidateArguments(_ => options = ValidateArguments(args)));
                var compiled = false;
                Compile(options.Item1, options.Item2, main, ref compiled);
                if (!compiled)
                    throw new NotSupportedException("The compile step is not in this build (ActivityCompiler.csproj holds out Program.Compile.cs).");
            });
            return 0;
        }
        catch (Exception exception)
        {
            // The localized category goes with the message when the exception is a
            // UiPathLocalizedException; any other exception is written with a null category.
            new Logger(null).WriteError(exception.Message, (exception as UiPathLocalizedException)?.Category);
            // Every other failure, argument errors included, exits with 1; a run without an
            // exception exits with 0.
            return exception is NameDoesNotExistCSharpCompilationException ? NameNotFoundCSharpCompilationErrorExitCode : 1;
        }
    }

    static partial void Compile(CompilationOptions compilationOptions, ProjectCompilerOptions projectFiles, LoggingScope scope, ref bool compiled);

    /// <summary>
    /// Reads the options file named by the arguments twice: as 031's CompilationOptions and as the
    /// CompilerOptions 018 wrote, whose document lists and dependencies the compiler takes apart.
    /// </summary>
    internal static (CompilationOptions, ProjectCompilerOptions) ValidateArguments(string[] args)
    {
        // Exactly three arguments in fixed order, for example "studio --optionsFile opts.json";
        // any other count or order is rejected.
        if (args.Length != 3 || args[0] != "studio" || args[1] != "--optionsFile")
            throw new CliArgumentValidationException(Resources.Program_ValidateArguments_InvalidArguments);

        // A relative options path resolves against the current directory.
        var optionsFile = Path.GetFullPath(args[2]);
        if (!File.Exists(optionsFile))
            throw new CliArgumentValidationException(string.Format(Resources.Program_ValidateArguments_OptionsFileDoesNotExist, optionsFile));

        CompilationOptions options;
        ProjectCompilerOptions projectFiles;
        try
        {
            // Both reads parse the whole file; DataContractJsonSerializer skips JSON members a
            // type does not declare, so one file can fill both types.
            options = Read<CompilationOptions>(optionsFile);
            projectFiles = Read<ProjectCompilerOptions>(optionsFile);
        }
        catch (Exception exception)
        {
            // Any parse or I/O failure becomes an argument error naming the file, with the
            // original exception kept as the inner one.
            throw new CliArgumentValidationException(string.Format(Resources.Program_ValidateArguments_InvalidSettingsFile, optionsFile, exception.Message), exception);
        }

        // PathToCompile is set before the check below, which tests the raw ProjectDirectory for
        // emptiness and the resolved path for existence.
        options.PathToCompile = Path.GetFullPath(options.ProjectDirectory ?? string.Empty);
        if (string.IsNullOrEmpty(options.ProjectDirectory) || !Directory.Exists(options.PathToCompile))
            throw new CliArgumentValidationException(string.Format(Resources.Program_ValidateFolders_Specified_path_to_compile_invalid_, options.ProjectDirectory));

        // Whitespace-only names and names with any character invalid in a file name are rejected;
        // for example "My/Lib" fails.
        if (string.IsNullOrWhiteSpace(options.LibraryName) || options.LibraryName.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
            throw new CliArgumentValidationException(string.Format(Resources.Program_ValidateLibraryName_Invalid_characters_in_the_library_name_, options.LibraryName));

        // An empty version is allowed; otherwise it must parse as System.Version, so "1.0.2"
        // passes and "1.0.0-beta" fails.
        if (!string.IsNullOrEmpty(options.Version) && !Version.TryParse(options.Version, out _))
            throw new CliArgumentValidationException(string.Format(Resources.Program_ValidateVersion_Specified_version_is_invalid_, options.Version));

        try
        {
            // CreateDirectory also succeeds when the folder exists, and OutputFolder is replaced
            // by its full path; a null OutputFolder makes GetFullPath throw, which ends up in the
            // same error below.
            options.OutputFolder = Directory.CreateDirectory(Path.GetFullPath(options.OutputFolder)).FullName;
        }
        catch (Exception exception)
        {
            throw new CliArgumentValidationException(string.Format(Resources.Program_ValidateAndNormalizeFolders_Unable_to_create_output_folder_, options.OutputFolder), exception);
        }

        return (options, projectFiles);
    }

    private static T Read<T>(string path)
    {
        // The file is opened anew on each call, so reading both option types opens it twice.
        using var stream = File.OpenRead(path);
        return (T)new DataContractJsonSerializer(typeof(T)).ReadObject(stream);
    }
}
