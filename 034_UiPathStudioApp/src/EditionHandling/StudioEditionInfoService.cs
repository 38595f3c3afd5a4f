/*
 * Reports the Studio edition from an optional edition.json file in the executing folder, which is
 * read at most once, on the first access to Edition. A true IsStudioConnected flag yields
 * Professional and false yields Community. A missing file, a read or parse failure, or an absent
 * flag all fall back to Professional.
 */
using System;
using System.IO.Abstractions;
using System.Text.Json;
using UiPath.Shared;
using UiPath.Studio.Contracts;
using UiPath.Studio.Contracts.Configuration;

namespace UiPath.Studio.App.EditionHandling
{
    public sealed class StudioEditionInfoService : IStudioEditionInfo
    {
        public const string EditionConfigFileName = "edition.json";
        private const StudioEdition DefaultEdition = StudioEdition.Professional;
        private readonly Lazy<EditionConfig> _edtionConfig = null;

        public StudioEditionInfoService(IPathConstants pathConstants, IFileSystem fileSystem)
        {
            // The lambda captures both dependencies, so nothing touches the file system until
            // Edition is first read. The result, even null, is then reused for the life of the
            // instance.
            _edtionConfig = new Lazy<EditionConfig>(() => ResolveEditionConfig(pathConstants, fileSystem));
        }

        public StudioEdition Edition => GetStudioEdition();

        private StudioEdition GetStudioEdition()
        {
            // The null-conditional turns a null config into null, which, like a missing flag,
            // falls to the discard arm.
            return _edtionConfig.Value?.IsStudioConnected switch
            {
                true => StudioEdition.Professional,
                false => StudioEdition.Community,
                _ => DefaultEdition
            };
        }

        private static EditionConfig ResolveEditionConfig(IPathConstants pathConstants, IFileSystem fileSystem)
        {
            try
            {
                string configFilePath = fileSystem.Path.Combine(pathConstants.ExecutingFolder, EditionConfigFileName);
                if (fileSystem.File.Exists(configFilePath))
                {
                    return JsonSerializer.Deserialize<EditionConfig>(fileSystem.File.ReadAllText(configFilePath));
                }
                return null;
            }
            catch (Exception ex)
            {
                // The error is passed to Trace and swallowed, so a bad file only falls back to the
                // default edition.
                ex.Trace();
                return null;
            }
        }

        internal class EditionConfig
        {
            public bool? IsStudioConnected { get; set; }
        }
    }
}
