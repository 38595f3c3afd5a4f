/*
 * Enumerates the places a job can be started from, with implicit values starting at zero.
 */
namespace UiPath.Models;

public enum JobSource
{
    RobotAPI,
    CommandLine,
    Assistant,
    Studio,
    StudioX,
    StudioPro,
    Orchestrator,
    Apps,
    RobotNetAPI,
    StudioBusiness
}
