using System.Collections.Generic;
using System.IO;
using System.IO.Abstractions;
using System.Linq;
using System.Threading.Tasks;
using UiPath.Shared;
using UiPath.Studio.Activities.Api.PackageBindings;
using UiPath.Studio.Contracts.FileSystem;
using UiPath.Studio.Plugin.Workflow.Shared.Api;
using UiPath.Studio.Shared;
using UiPath.Studio.Workflow.Shared.PackageBindings;
using UiPath.StudioWeb.StudioCommon.Bindings;
using UiPath.StudioWeb.StudioCommon.Bindings.Json;

namespace UiPath.Studio.ActivitiesMetadata.PackageBindings
{
    /// <summary>
    /// Implements <see cref="IPackageBindingsSerializer"/> in order to serialize the package bindings to .project\PackageBindingsMetadata.json
    /// </summary>
    public class PackageBindingsSerializer : IPackageBindingsSerializer
    {
        private readonly IFileSystem _fileSystem;
        private readonly IExtendedFileSystemProxy _fileSystemAccess;
        
        private readonly IPackageBindingsApiService _packageBindingsApiService;
        private readonly IPackageBindingsMetadataService _packageBindingsMetadataService;

        /// <summary>
        /// Creates a <see cref="PackageBindingsSerializer"/> object and sets up the class to work with the given arguments.
        /// </summary>
        /// <param name="fileSystem">Defines an interface for the System.IO.File type, which provides static methods for the creation, copying, deletion, moving, and opening of a single file.</param>
        /// <param name="packageBindingsApiService">Provides access to the manually registered binding options.</param>
        /// <param name="packagebindingsMetadataService">Provides access to the auto-generated binding options.</param>
        /// <param name="extendedFileSystemProxy">Provides access to the file system.</param>
        public PackageBindingsSerializer(IFileSystem fileSystem, IPackageBindingsApiService packageBindingsApiService, IPackageBindingsMetadataService packagebindingsMetadataService, IExtendedFileSystemProxy extendedFileSystemProxy = null)
        {
            _fileSystem = fileSystem;
            _fileSystemAccess = extendedFileSystemProxy;
            _packageBindingsApiService = packageBindingsApiService;
            _packageBindingsMetadataService = packagebindingsMetadataService;
        }

        /// <summary>
        /// Serializes the given binding defintions into the given JSON file.
        /// </summary>
        /// <param name="projectDirectory">Path to the project directory.</param>
        /// <param name="activityPackageBindings">Defines the package bindings for the given activities for a single activities package.</param>
        /// <returns>True if the operation is successful, false oterwise.</returns>
        public async Task<bool> SavePackageBindings(string projectDirectory,
            IEnumerable<ActivityPackageBindings> activityPackageBindings)
        {
            var combinedBindingDefs = AggregateRegistrations(activityPackageBindings);

            // Deal with API registrations, as we are using JSON definitions.
            combinedBindingDefs = TransformApiRegistrations(combinedBindingDefs);

            // Make them available for later reference.
            _packageBindingsMetadataService.Items = combinedBindingDefs;
            
            string path = _fileSystem.Path.Combine(_fileSystem.Path.Combine(projectDirectory, ".project"), "PackageBindingsMetadata.json");

            return await Save(combinedBindingDefs, path);
        }

        private async Task<bool> Save(ActivityPackageBindings bindingDefs, string filePath)
        {
            _fileSystem.EnforcePathDirectory(filePath);
            if (_fileSystemAccess != null)
            {
                var fileEnabledForEditing = await _fileSystemAccess.BeginEditAsync(filePath);
                if (!fileEnabledForEditing)
                {
                    return false;
                }
            }

            ExceptionMethods.ExecuteWithRetry(() =>
            {
                if (_fileSystem.File.Exists(filePath))
                {
                    _fileSystem.File.Delete(filePath);
                }

                using (var stream = _fileSystem.File.Open(filePath, FileMode.Create, FileAccess.Write))
                {
                    bindingDefs.Serialize(stream);
                }
            }, 10, 400, true, false);

            return true;
        }

        private ActivityPackageBindings AggregateRegistrations(IEnumerable<ActivityPackageBindings> activityPackageBindings)
        {
            var combinedBindingDefs = new ActivityPackageBindings { ActivityBindings = new SortedDictionary<string, List<BindingDef>>() };
            foreach (var bindingDefs in activityPackageBindings)
            {
                if (bindingDefs?.ActivityBindings == null)
                {
                    continue;
                }

                foreach (var bindingDef in bindingDefs.ActivityBindings)
                {
                    if (!combinedBindingDefs.ActivityBindings.ContainsKey(bindingDef.Key))
                    {
                        combinedBindingDefs.ActivityBindings[bindingDef.Key] = bindingDef.Value?.ToList() ?? new List<BindingDef>();
                    }
                    else
                    {
                        combinedBindingDefs.ActivityBindings[bindingDef.Key].AddRange(bindingDef.Value ?? new List<BindingDef>());
                    }
                }
            }
            return combinedBindingDefs;
        }

        private ActivityPackageBindings TransformApiRegistrations(ActivityPackageBindings bindingDefs)
        {
            foreach (var (activityKey, binding) in _packageBindingsApiService.EnumerateMetadata())
            {
                if (!bindingDefs.ActivityBindings.ContainsKey(activityKey))
                {
                    bindingDefs.ActivityBindings[activityKey] = GetDefinitions(binding);
                }
            }
            return bindingDefs;
        }

        private static List<BindingDef> GetDefinitions(IList<PackageBindingMetadata> apiMetadata)
        {
            return apiMetadata.Select(a =>
                new BindingDef
                {
                    Type = a.BindingType,
                    Description = GetValueDef(a.Description).Item2,
                    Key = GetValueDef(a.Key).Item2,
                    Values = GetValues(a.PropertiesMetadata),
                    Arguments = GetValues(a.Metadata)
                }).ToList();
        }

        private static ValueDefDictionary GetValues(IList<PropertyMetadata> meta)
        {
            if (meta == null || meta.Count == 0)
            {
                return null;
            }

            var dict = new ValueDefDictionary();
            foreach (var (contractName, valueDef) in meta.Select(GetValueDef))
            {
                dict[contractName] = valueDef;
            }

            return dict;
        }

        private static (string, ValueDef) GetValueDef(PropertyMetadata metadata)
        {
            if (metadata == null)
            {
                return (null, null);
            }

            return (metadata.ContractName, new ValueDef() { Value = metadata.PropertyName, ValueSource = StudioWeb.StudioCommon.Bindings.Json.ValueSource.Constant });
        }
    }
}
