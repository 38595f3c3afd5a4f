/*
 * Robot kinds with explicit integer values that are listed out of numeric order; NonProduction is
 * zero, so it is the default.
 */
namespace UiPath.Service.Api
{
    public enum RobotType
    {
        Attended = 1,
        Unattended = 2,
        Development = 3,
        StudioX = 4,
        StudioPro = 6,
        AutomationKit = 10,
        NonProduction = 0,
        Headless = 5,
        TestAutomation = 7,
        AutomationCloud = 8,
        Serverless = 9
    }
}
