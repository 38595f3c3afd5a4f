// Stand-in for the robot's UiPath.Constants assembly: the project constants that workflow
// expressions read ("UiPath.Constants.Project.Location"). The compiler passes this assembly to
// every workflow compilation as a reference.
namespace UiPath.Constants;

public static class Project
{
    /// <summary>The folder of the running project: the robot starts a process in it.</summary>
    public static string Location => Environment.CurrentDirectory;
}
