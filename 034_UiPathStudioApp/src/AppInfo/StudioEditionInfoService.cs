/*
 * Works out the Studio edition from an optional edition.json in the executing folder, which is
 * read and parsed once, on the first access of Edition. A true IsStudioConnected gives Enterprise
 * and a false one gives Community. A missing file, a missing property, a read error or a parse
 * failure all fall back to Enterprise.
 */
using System;
using System.IO.Abstractions;
using System.Text.Json;
using UiPath.Shared;
using UiPath.Studio.Contracts;
using UiPath.Studio.Contracts.Configuration;

namespace UiPath.Studio.App.AppInfo;

public sealed class StudioEditionInfoService : IStudioEditionInfo
{
    public const string EditionConfigFileName = "edition.json";
    private const StudioEdition DefaultEdition = StudioEdition.Enterprise;

    private readonly Lazy<EditionConfig> _edtionConfig;

    public StudioEditionInfoService(IPathConstants pathConstants, IFileSystem fileSystem)
    {
        _edtionConfig = new Lazy<EditionConfig>(
            () => ResolveEditionConfig(pathConstants, fileSystem)
        );
    }

    public StudioEdition Edition => GetStudioEdition();

    private StudioEdition GetStudioEdition() =>
        _edtionConfig.Value?.IsStudioConnected is { } isStudioConnected
            ? isStudioConnected
                ? StudioEdition.Enterprise
                : StudioEdition.Community
            : DefaultEdition;

    private static EditionConfig ResolveEditionConfig(IPathConstants pathConstants, IFileSystem fileSystem)
    {
        try
        {
            string configPath = fileSystem.Path.Combine(pathConstants.ExecutingFolder, EditionConfigFileName);
            if (!fileSystem.File.Exists(configPath))
            {
                return null;
            }

            // System.Text.Json matches property names case-sensitively by default, so the JSON key
            // must be spelled IsStudioConnected exactly.
            return JsonSerializer.Deserialize<EditionConfig>(fileSystem.File.ReadAllText(configPath));
        }
        catch (Exception ex)
        {
            // A failure is traced and then handled the same way as a missing file.
            ex.Trace();
            return null;
        }
    }

    internal class EditionConfig
    {
        public bool? IsStudioConnected { get; set; }
    }
}
