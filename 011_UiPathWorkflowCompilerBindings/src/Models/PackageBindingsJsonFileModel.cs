/*
 * Wraps one InternalPackageBindingsJsonFileData object. It exposes that object's resources and
 * version through the file-model interface and serializes the same object to JSON.
 */
#nullable disable
using System.Text.Json.Serialization;

using UiPath.Studio.ActivitiesInformation.PackageBindings.Interfaces;
using UiPath.Studio.ActivitiesInformation.PackageBindings.Models;
using UiPath.Shared;

namespace UiPath.WorkflowCompiler.Bindings.Models;

public sealed class PackageBindingsJsonFileModel : IPackageBindingsJsonFileModel
{
    /// <summary>
    /// Both forwarding properties are ignored by System.Text.Json, so serializing this model writes
    /// only BindingsData.
    /// </summary>
    [JsonIgnore]
    IReadOnlyCollection<IPackageBindingsJsonModel> IPackageBindingsJsonFileModel.Resources => BindingsData.Resources;

    [JsonIgnore]
    public Version Version => BindingsData.Version;

    public string ToJson()
    {
        return JsonProjectParser.SerializeObject(BindingsData);
    }

    public InternalPackageBindingsJsonFileData BindingsData { get; set; } = new();
}
