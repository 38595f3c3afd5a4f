/*
 * Derives the robot runtime version compatible with the running Studio assembly from that
 * assembly's version.
 */
namespace UiPath.WorkflowCompiler.Core.Services;

internal class RobotRuntimeService : IRobotRuntimeService
{
    private const int LTS_MINOR = 10;
    private readonly IStudioAssemblyInfo _studioAssembly;

    public RobotRuntimeService(IStudioAssemblyInfo studioAssembly)
    {
        _studioAssembly = studioAssembly;
    }

    public Version GetCompatibleRobotRuntime()
    {
        var studioRuntime = _studioAssembly.Version;
        // With minor 10 the build is reset, so 23.10.5 gives 23.10.0, while 23.4.5 stays 23.4.5;
        // the revision is dropped in both cases.
        if (studioRuntime.Minor == LTS_MINOR)
        {
            return new Version(studioRuntime.Major, studioRuntime.Minor, 0);
        }
        return new Version(studioRuntime.Major, studioRuntime.Minor, studioRuntime.Build);
    }
}
