/*
 * Design options as written into operate.json. The profile goes through a custom converter, and
 * FileInfoCollection holds only file names.
 */
using System.Text.Json.Serialization;
using UiPath.Project;
using UiPath.Project.ProjectData;

namespace UiPath.Studio.ProjectPackager.Packager.PackageDescriptor.Models;

internal class DesignOptionsDto
{
    [JsonConverter(typeof(OperateProjectProfileConverter))]
    public ProjectProfile ProjectProfile { get; init; }

    public string[] FileInfoCollection { get; set; } = [];
}
