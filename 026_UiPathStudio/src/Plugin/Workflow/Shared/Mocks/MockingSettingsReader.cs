/*
 * Loads a project's mock configuration from Mocks/mock_config.json and answers questions about
 * which files are mocks and which workflows have mocks. It also copies source-workflow hashes from
 * .local/local_mock_config.json into the loaded entries, matched by mock file path. Two fields
 * hold the state every query shares: the project directory and the parsed settings.
 * InitializeProject must run first, because path conversion depends on the stored directory.
 * Unload clears both fields. Stored paths are project-relative, so incoming paths are made
 * relative before they are compared with IsPathEqual.
 */
using System.Diagnostics;
using System.IO.Abstractions;
using UiPath.Shared;
using UiPath.Shared.Extensions;
using UiPath.Studio.Plugin.Workflow.Contracts.Testing.Mocking;
using UiPath.Studio.Plugin.Workflow.Shared.Mocks.Models;
using UiPath.Studio.Plugin.Workflow.Testing.Contracts.Mocking;
using UiPath.Studio.Plugin.Workflow.Testing.Contracts.Mocking.Models;
using UiPath.Studio.Shared.Utilities;

namespace UiPath.Studio.Plugin.Workflow.Shared.Mocks;

public class MockingSettingsReader : IMockingSettingsReader
{
    private readonly IFileSystem _fileSystem;

    public MockingSettingsReader(IFileSystem fileSystem)
    {
        _fileSystem = fileSystem;
    }

    #region Protected members
    
    /// <summary>
    /// Both fields are set by InitializeProject and cleared by Unload; the path properties below
    /// and GetRelativePath are built from _projectDirectory.
    /// </summary>
    protected string? _projectDirectory;
    protected MockingSettings? _settings;

    protected string MockSettingsDirectory => GetMockSettingsDirectory(_projectDirectory);

    protected string MockSettingsFilePath => GetMockSettingsFilePath(_projectDirectory);

    protected string LocalMockSettingsFilePath => GetLocalMockSettingsFilePath(_projectDirectory);

    protected string GetMockSettingsDirectory(string projectPath)
        => _fileSystem.Path.Combine(projectPath, "Mocks");

    public string GetMockSettingsFilePath(string projectPath) =>
        _fileSystem.Path.Combine(GetMockSettingsDirectory(projectPath), "mock_config.json");

    protected string GetLocalMockSettingsFilePath(string projectPath) =>
        _fileSystem.Path.Combine(GetLocalDirectory(projectPath), "local_mock_config.json");

    protected string GetLocalDirectory(string projectPath) => _fileSystem.Path.Combine(projectPath, ".local");

    #endregion
    
    #region Public Members

    /// <summary>
    /// Get the file paths of the mocks
    /// </summary>
    public IEnumerable<string> GetMocksFilePaths(string projectPath)
    {
        // Every call reinitializes, so the config is read from disk again and any settings loaded
        // earlier are discarded.
        InitializeProject(projectPath);
        return _settings?.MockedWorkflows?.Select(m => m.MockFilePath) ?? Enumerable.Empty<string>();
    }

    /// <summary>
    /// Does not initialize, so it returns an empty sequence until a project is loaded; duplicate
    /// sources that differ only in case collapse into one entry.
    /// </summary>
    public IEnumerable<string> GetMockSourcesPaths()
        => _settings?.MockedWorkflows?.Select(m => m.SourceWorkflowPath).ToHashSet(PathComparer.OrdinalIgnoreCase) ?? Enumerable.Empty<string>();

    /// <summary>
    /// Called after loading
    /// </summary>
    public void InitializeProject(string projectFilePath)
    {
        // Clearing first means a failed read leaves no settings from a previous project behind.
        Unload();

        _projectDirectory = projectFilePath;
        // The given path is used as the project directory: the Mocks and .local folders are
        // combined directly under it.
        if (!ReadSettings())
        {
            // When the config is missing or unreadable, an empty list is installed, so queries
            // return nothing instead of hitting null settings.
            _settings = new()
            {
                MockedWorkflows = new(),
            };
        }
    }

    /// <summary>
    /// Called before unloading
    /// </summary>
    public void Unload()
    {
        _projectDirectory = null;
        _settings = null;
    }

    /// <summary>
    /// Current list of mocks for the opened project
    /// </summary>
    public IEnumerable<MockInfo> MockedWorkflows => _settings?.MockedWorkflows ?? Enumerable.Empty<MockInfo>();

    /// <summary>
    /// Get the mock info for a workflow file
    /// </summary>
    public IEnumerable<MockInfo> GetMockInfoForWorkflow(string filePath)
    {
        var list = new List<MockInfo>();
        // GetRelativePath runs inside the predicate for each entry. Callers such as HasMocks pass
        // a path that is already relative, so the conversion is applied twice.
        var mockInfo = _settings?.MockedWorkflows?.Where(m => m.SourceWorkflowPath.IsPathEqual(GetRelativePath(filePath)));
        if (mockInfo != null && mockInfo.Any())
        {
            list.AddRange(mockInfo);
        }

        return list;
    }

    /// <summary>
    /// Get the mocks for a workflow file
    /// </summary>
    public IEnumerable<string> GetMocksForWorkflow(string filePath)
        => GetMockInfoForWorkflow(GetRelativePath(filePath)).Select(m => m.MockFilePath);
    
    /// <summary>
    /// Finds stale mocks. Example: if mocks A and B have recorded hashes h1 and h2 and the current
    /// hash is h1, only B's mock path is returned.
    /// </summary>
    public IEnumerable<string> GetMocksWithDifferentWorkflowHash(string originalWorkflowPath, string sourceWorkflowHash)
        => GetMockInfoForWorkflow(GetRelativePath(originalWorkflowPath))
            .Where(mockInfo => mockInfo.SourceWorkflowHash != sourceWorkflowHash)
            .Select(m => m.MockFilePath);

    /// <summary>
    /// Get the mock info for a mock file
    /// </summary>
    public MockInfo? GetMockInfoForMock(string filePath) =>
        _settings?.MockedWorkflows?.FirstOrDefault(w => w.MockFilePath.IsPathEqual(GetRelativePath(filePath)));

    /// <summary>
    /// Returns true if the file is a mock file, false otherwise
    /// </summary>
    public bool IsMock(string filePath) =>
        _settings?.MockedWorkflows?.FirstOrDefault(m => m.MockFilePath.IsPathEqual(GetRelativePath(filePath))) != null;

    /// <summary>
    /// Returns true if the folder is mock folder or it is located in mock folder
    /// </summary>
    public bool IsMockFolder(string folderPath) => _fileSystem.Directory.Exists(folderPath)
                                                   && (MockSettingsDirectory.IsPathEqual(folderPath) || MockSettingsDirectory.IsPathBaseOf(folderPath));

    /// <summary>
    /// Returns true if the file has mocks
    /// </summary>
    public bool HasMocks(string filePath) => GetMockInfoForWorkflow(GetRelativePath(filePath)).Any();

    /// <summary>
    /// Called for reloading the mocks information
    /// </summary>
    public void ReloadMocksInformation()
    {
        // The result of ReadSettings is ignored. If the config file has disappeared, the settings
        // loaded earlier stay in place.
        ReadSettings();
    }

    /// <summary>
    /// Compares against the config path combined from the project directory, not against a relative
    /// path.
    /// </summary>
    public bool IsMockConfigFile(string filePath) => filePath.IsPathEqual(MockSettingsFilePath);

    /// <summary>
    /// A file under the project directory becomes relative to it; any other path is returned as
    /// given, and empty input gives an empty string.
    /// </summary>
    protected string GetRelativePath(string filePath)
    {
        if (string.IsNullOrEmpty(filePath))
        {
            return string.Empty;
        }

        var relativePath = filePath;
        if (_projectDirectory!.IsPathBaseOf(filePath))
        {
            relativePath = filePath.GetPathRelativeTo(_projectDirectory);
        }

        return relativePath;
    }
    
    #endregion

    #region Private members

    /// <summary>
    /// Returns true once the main config is parsed, even if reading the local file fails; that
    /// failure only loses the hashes.
    /// </summary>
    private bool ReadSettings()
    {
        Trace.WriteLine($"Read settings from {MockSettingsFilePath}");
        // A missing file returns false without touching _settings, which InitializeProject and
        // ReloadMocksInformation both depend on.
        if (!_fileSystem.File.Exists(MockSettingsFilePath))
        {
            return false;
        }

        try
        {
            var json = _fileSystem.File.ReadAllText(MockSettingsFilePath);
            _settings = JsonProjectParser.DeserializeObject<MockingSettings>(json);

            // Read the local settings file to get the hash of the source workflow file
            if (_fileSystem.File.Exists(LocalMockSettingsFilePath))
            {
                try
                {
                    json = _fileSystem.File.ReadAllText(LocalMockSettingsFilePath);
                    // The local file maps mock file paths to hash data; lookups use each entry's
                    // MockFilePath exactly as stored as the key.
                    var localSettingsDict = JsonProjectParser.DeserializeObject<Dictionary<string, LocalMockInfo>>(json);
                    if (localSettingsDict?.Any() == true)
                    {
                        // Entries with no matching key keep whatever hash the main config gave
                        // them.
                        _settings.MockedWorkflows.ForEach(mockInfo =>
                        {
                            if (localSettingsDict.TryGetValue(mockInfo.MockFilePath, out var localMockInfo))
                            {
                                mockInfo.SourceWorkflowHash = localMockInfo.SourceWorkflowHash;
                            }
                        });
                    }
                }
                catch (Exception e)
                {
                    // Local-file errors are traced and swallowed so the main settings stay loaded.
                    e.Trace();
                }
            }

            return true;
        }
        catch (Exception e)
        {
            // Errors in the main read are traced, and InitializeProject then falls back to empty
            // settings.
            e.Trace();
            return false;
        }
    }

    /// <summary>
    /// Computes the hash of the workflow file.
    /// </summary>
    public string ComputeWorkflowHash(string originalWorkflowPath)
        => HashUtils.ComputeSHA256Hash(_fileSystem.File.ReadAllText(originalWorkflowPath));
    
    #endregion
}
