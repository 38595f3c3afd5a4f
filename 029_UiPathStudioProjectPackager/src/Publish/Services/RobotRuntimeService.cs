/*
 * Derives the robot runtime version from the Studio version; minor 10 drops the build number, so
 * 23.10.7 becomes 23.10.0, while 23.4.7 stays 23.4.7.
 */
namespace UiPath.Studio.ProjectPackager.Publish.Services;

internal class RobotRuntimeService(IStudioAssemblyInfo studioAssembly) : IRobotRuntimeService
{
    private const int LTS_MINOR = 10;

    public Version GetCompatibleRobotRuntime()
    {
        var currentVersion = studioAssembly.Version;
        if (currentVersion.Minor == LTS_MINOR)
            return new Version(currentVersion.Major, currentVersion.Minor, 0);
        return new Version(currentVersion.Major, currentVersion.Minor, currentVersion.Build);
    }
}
