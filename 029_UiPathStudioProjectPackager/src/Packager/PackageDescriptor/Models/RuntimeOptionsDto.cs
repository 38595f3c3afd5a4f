/*
 * Runtime settings copied into operate.json. IsNonProd stays nullable, so an unset value passes
 * through as null.
 */
using UiPath.Project;
using UiPath.Project.ProjectData;

namespace UiPath.Studio.ProjectPackager.Packager.PackageDescriptor.Models;

internal class RuntimeOptionsDto
{
    public bool IsAttended { get; set; }
    public bool? IsNonProd { get; set; }
    public bool RequiresUserInteraction { get; set; }
    public string RobotVersion { get; set; }
}
