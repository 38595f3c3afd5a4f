/*
 * Loads the data variation metadata of one project from "config.json" in the project's variations
 * folder and answers which type each variation file has. InitializeForProject must run first,
 * because it sets the folder path that GetMetadataFilePath needs, and that method throws a
 * RecoverableException while the path is empty. If the folder does not exist, nothing is loaded
 * and _settings is left as it was. A missing config file is replaced with empty metadata in
 * memory, and the OnNewSettingsCreated hook runs so subclasses can act on the new settings.
 */
using System;
using System.Collections.Generic;
using System.IO.Abstractions;
using System.Linq;
using UiPath.Shared;
using UiPath.Shared.Extensions;
using UiPath.Studio.Contracts;
using UiPath.Studio.Workflow.Shared.DataVariation.Interfaces;
using UiPath.Studio.Workflow.Shared.DataVariation.Models;
using UiPath.Studio.Workflow.Shared.LocalizationResources;

namespace UiPath.Studio.Workflow.Shared.DataVariation
{
#pragma warning disable RS0030 // Do not used banned APIs
    public class DataVariationMetadataReader : IDataVariationMetadataReader
    {
        private readonly IFileSystem _fileSystem;
        protected string _dataVariationFolderPath;
        /// <summary>
        /// Null until metadata is loaded; while it is null, Metadata is null and every lookup
        /// returns None.
        /// </summary>
        protected DataVariationMetadata _settings;

        public DataVariationMetadataReader(IFileSystem fileSystem)
        {
            _fileSystem = fileSystem;
        }

        public IEnumerable<DataVariationFileInfo> Metadata => _settings?.DataVariationFileInfo;

        public void InitializeForProject(string projectDirectory)
        {
            _dataVariationFolderPath = projectDirectory.GetDataVariationFolderPath();

            if (!_fileSystem.Directory.Exists(_dataVariationFolderPath))
            {
                return;
            }

            LoadMetadata();
        }

        public DataVariationType GetDataVariationType(string dataVariationPath)
        {
            if (dataVariationPath.IsNullOrEmpty())
            {
                return DataVariationType.None;
            }

            // Paths are matched with IsPathEqual, and the first matching entry wins.
            var foundDataVariationType = Metadata?.FirstOrDefault(x => x.FilePath.IsPathEqual(dataVariationPath));

            if (foundDataVariationType is not null)
            {
                return foundDataVariationType.DataVariationType;
            }

            return DataVariationType.None;
        }

        private void LoadMetadata()
        {
            if (!ReadSettings())
            {
                _settings = new DataVariationMetadata();

                OnNewSettingsCreated();
            }
        }

        protected virtual void OnNewSettingsCreated()
        {
        }

        private bool ReadSettings()
        {
            // Cleared first, so a missing file leaves it null until LoadMetadata creates new
            // settings.
            _settings = null;

            var path = GetMetadataFilePath();

            if (!_fileSystem.File.Exists(path))
            {
                return false;
            }

            try
            {
                var fromJson = _fileSystem.File.ReadAllText(path);
                _settings = JsonProjectParser.DeserializeObject<DataVariationMetadata>(fromJson);
            }
            catch (Exception ex)
            {
                ex.Trace();

                // A parse failure is traced and still reported as a successful read, so
                // LoadMetadata neither creates new settings nor runs the hook, and _settings stays
                // null.
                return true;
            }

            return true;
        }

        protected string GetMetadataFilePath()
        {
            if (string.IsNullOrEmpty(_dataVariationFolderPath))
            {
                throw new RecoverableException(LocalizationResources.strings.DataVariation_FolderNotSet_Error);
            }

            return _fileSystem.Path.Combine(_dataVariationFolderPath, "config.json");
        }
    }
}
#pragma warning restore RS0030 // Do not used banned APIs
