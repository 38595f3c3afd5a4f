/*
 * Saves global variable definitions to the project's JSON file, reusing the path and serialization
 * helpers of its base class. A save first checks its argument, then serializes the definitions,
 * asks the optional editing proxy for permission, and writes the file. Any failure after the
 * argument check is traced and reported as false rather than thrown.
 */
using System;
using System.Collections.Generic;
using System.IO.Abstractions;
using System.Threading.Tasks;
using UiPath.Shared;
using UiPath.Studio.Shared;
using UiPath.Studio.Contracts.FileSystem;

namespace UiPath.Studio.Workflow.Shared.GlobalVariables
{
    public class GlobalVariablesFileWriter : GlobalVariablesSerializer, IGlobalVariablesFileWriter, IGlobalVariablesFileReader
    {
        private readonly IExtendedFileSystemProxy _fileSystemAccess;

        public GlobalVariablesFileWriter(IFileSystem fileSystem, Func<IExtendedFileSystemProxy> fileSystemAccessFactory) : base(fileSystem)
        {
            // The factory is called once here. If it returns null, saves skip the edit-permission
            // step.
            _fileSystemAccess = fileSystemAccessFactory();
        }

        public Task<bool> SaveGlobalVariablesJson(string projectDirectory, IEnumerable<GlobalVariableDefinition> variables)
        {
            // This check sits outside the async method so that a null argument throws straight to
            // the caller. Inside, the catch would turn it into a false result.
            if (variables == null)
            {
                throw new ArgumentNullException(nameof(variables));
            }

            return SaveGlobalVariablesJsonInternal(projectDirectory, variables);
        }

        private async Task<bool> SaveGlobalVariablesJsonInternal(string projectDirectory, IEnumerable<GlobalVariableDefinition> variables)
        {
            try
            {
                var jsonPath = GenerateJsonPath(projectDirectory);
                _fileSystem.EnforcePathDirectory(jsonPath);

                var json = Serialize(variables);

                // When the proxy refuses the edit, nothing is written and the caller gets false.
                if (_fileSystemAccess is not null && !await _fileSystemAccess.BeginEditAsync(jsonPath))
                {
                    return false;
                }

                _fileSystem.File.WriteAllText(jsonPath, json);
                return true;
            }
            catch (Exception e)
            {
                e.Trace();
                return false;
            }
        }
    }
}
