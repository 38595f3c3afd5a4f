/*
 * Loads a project's mock configuration and answers which workflows are mocked and by which mock
 * files. `InitializeProject` must run first: it clears earlier state, records the project
 * directory and fills `_settings` from `Mocks/mock_config.json`. It then overlays per-mock source
 * hashes from `.local/local_mock_config.json`. The query methods turn incoming paths into
 * project-relative ones and match them against that list, ignoring path case. Before
 * initialization, or after `Unload`, they return empty results or null rather than failing.
 */
using System.IO.Abstractions;

using UiPath.Shared;
using UiPath.Shared.Extensions;
using UiPath.Studio.Shared.Utilities;
using UiPath.Studio.Workflow.Shared.Mocks.Interfaces;
using UiPath.Studio.Workflow.Shared.Mocks.Models;

namespace UiPath.Studio.Workflow.Shared.Mocks
{
    public class MockingSettingsReader : IMockingSettingsReader
    {
        private readonly IFileSystem _fileSystem;

        /// <summary>
        /// Set only by `InitializeProject` and cleared by `Unload`; every relative-path computation
        /// and derived settings path depends on it.
        /// </summary>
        protected string _projectDirectory;
        /// <summary>
        /// Null until a project is initialized; an empty list of mocked workflows stands in when
        /// the config file is missing or unreadable.
        /// </summary>
        protected MockingSettings _settings;

        protected string MockSettingsDirectory => GetMockSettingsDirectory(_projectDirectory);
        protected string MockSettingsFilePath => GetMockSettingsFilePath(_projectDirectory);
        protected string LocalMockSettingsFilePath => GetLocalMockSettingsFilePath(_projectDirectory);

        public MockingSettingsReader(IFileSystem fileSystem)
        {
            _fileSystem = fileSystem;
        }

        protected string GetMockSettingsDirectory(string projectPath)
        {
            return _fileSystem.Path.Combine(projectPath, "Mocks");
        }

        public string GetMockSettingsFilePath(string projectPath)
        {
            return _fileSystem.Path.Combine(GetMockSettingsDirectory(projectPath), "mock_config.json");
        }

        protected string GetLocalMockSettingsFilePath(string projectPath)
        {
            return _fileSystem.Path.Combine(GetLocalDirectory(projectPath), "local_mock_config.json");
        }

        protected string GetLocalDirectory(string projectPath)
        {
            return _fileSystem.Path.Combine(projectPath, ".local");
        }

        /// <summary>
        /// Side effect: this re-initializes the reader for `projectPath`, replacing whatever
        /// project was loaded before.
        /// </summary>
        public IEnumerable<string> GetMocksFilePaths(string projectPath)
        {
            InitializeProject(projectPath);

            return _settings?.MockedWorkflows?.Select(m => m.MockFilePath) ?? Enumerable.Empty<string>();
        }

        public IEnumerable<string> GetMockSourcesPaths()
        {
            // Collapses duplicates with a case-insensitive path comparer, so two mocks of the same
            // source yield that source once.
            return _settings?.MockedWorkflows?.Select(m => m.SourceWorkflowPath).ToHashSet(PathComparer.OrdinalIgnoreCase) ?? Enumerable.Empty<string>();
        }

        public void InitializeProject(string projectFilePath)
        {
            Unload();
            _projectDirectory = projectFilePath;

            // A `false` result covers both a missing file and a parse failure, and either leaves
            // the project with an empty mock list.
            if (!ReadSettings())
            {
                _settings = new MockingSettings()
                {
                    MockedWorkflows = new()
                };
            }
        }

        public void Unload()
        {
            _projectDirectory = null;
            _settings = null;
        }

        public IEnumerable<MockInfo> MockedWorkflows => _settings?.MockedWorkflows ?? Enumerable.Empty<MockInfo>();

        public IEnumerable<MockInfo> GetMockInfoForWorkflow(string filePath)
        {
            List<MockInfo> mocksInformation = new List<MockInfo>();
            // `filePath` may be absolute or already relative; either form is matched against the
            // stored `SourceWorkflowPath`.
            var workflows = _settings?.MockedWorkflows?.Where(m => m.SourceWorkflowPath.IsPathEqual(GetRelativePath(filePath)));

            if (workflows?.Any() ?? false)
            {
                mocksInformation.AddRange(workflows);
            }

            // Always a fresh list, empty when nothing matches or no settings are loaded.
            return mocksInformation;
        }

        public IEnumerable<string> GetMocksForWorkflow(string filePath)
        {
            return GetMockInfoForWorkflow(GetRelativePath(filePath)).Select(m => m.MockFilePath);
        }

        public IEnumerable<string> GetMocksWithDifferentWorkflowHash(string originalWorkflowPath, string sourceWorkflowHash)
        {
            // Compares hashes as plain strings, so a mock with no hash from the local file counts
            // as different from any non-null hash.
            return GetMockInfoForWorkflow(GetRelativePath(originalWorkflowPath))
                .Where(mockInfo => mockInfo.SourceWorkflowHash != sourceWorkflowHash)
                .Select(m => m.MockFilePath);
        }

        public MockInfo GetMockInfoForMock(string filePath)
        {
            return _settings?.MockedWorkflows?.FirstOrDefault(w => w.MockFilePath.IsPathEqual(GetRelativePath(filePath)));
        }

        public bool IsMock(string filePath)
        {
            return _settings?.MockedWorkflows?.FirstOrDefault(m => m.MockFilePath.IsPathEqual(GetRelativePath(filePath))) != null;
        }

        public bool IsMockFolder(string folderPath)
        {
            // True only for an existing directory that is the project's `Mocks` folder or lies
            // beneath it.
            return _projectDirectory != null && _fileSystem.Directory.Exists(folderPath) && ( MockSettingsDirectory.IsPathEqual(folderPath) || MockSettingsDirectory.IsPathBaseOf(folderPath));
        }

        public bool HasMocks(string filePath)
        {
            return GetMockInfoForWorkflow(GetRelativePath(filePath)).Any();
        }

        public void ReloadMocksInformation()
        {
            // When the config file is gone or fails to parse, the previously loaded settings stay
            // in place, since `_settings` is only assigned after a successful deserialize.
            ReadSettings();
        }

        public bool IsMockConfigFile(string filePath)
        {
            return _projectDirectory != null && filePath.IsPathEqual(MockSettingsFilePath);
        }

        /// <summary>
        /// Null or empty input gives an empty string; a path under the project directory is made
        /// relative to it, and any other path comes back unchanged.
        /// </summary>
        protected string GetRelativePath(string filePath)
        {
            if(string.IsNullOrEmpty(filePath))
            {
                return string.Empty;
            }

            var relativePath = filePath;
            if(_projectDirectory.IsPathBaseOf(filePath))
            {
                relativePath = filePath.GetPathRelativeTo(_projectDirectory);
            }
            return relativePath;
        }

        private bool ReadSettings()
        {
            System.Diagnostics.Trace.WriteLine($"Read settings from {MockSettingsFilePath}");
            if (!_fileSystem.File.Exists(MockSettingsFilePath))
            {
                return false;
            }

            try
            {
                string json = _fileSystem.File.ReadAllText(MockSettingsFilePath);
                _settings = JsonProjectParser.DeserializeObject<MockingSettings>(json);
                // Errors in the local overrides file are traced and swallowed, so the main
                // settings still count as read and the method returns `true`.
                if (_fileSystem.File.Exists(LocalMockSettingsFilePath))
                {
                    try
                    {
                        json = _fileSystem.File.ReadAllText(LocalMockSettingsFilePath);
                        var localSettingsDict = JsonProjectParser.DeserializeObject<Dictionary<string, LocalMockInfo>>(json);
                        if (localSettingsDict?.Any() == true)
                        {
                            _settings.MockedWorkflows.ForEach(mockInfo => {
                                // Keys must match `MockFilePath` exactly as stored, with the
                                // dictionary's default case-sensitive comparison.
                                if (localSettingsDict.TryGetValue(mockInfo.MockFilePath, out var localMockInfo))
                                {
                                    mockInfo.SourceWorkflowHash = localMockInfo.SourceWorkflowHash;
                                }
                            });
                        }
                    }
                    catch (Exception ex)
                    {
                        ex.Trace();
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                ex.Trace();
                return false;
            }
        }

        public string ComputeWorkflowHash(string originalWorkflowPath)
        {
            // Hashes the file's text content, which is the value compared against stored hashes in
            // `GetMocksWithDifferentWorkflowHash`.
            return HashUtils.ComputeSHA256Hash(_fileSystem.File.ReadAllText(originalWorkflowPath));
        }
    }
}
