/*
 * Robot kinds, numbered in declaration order from NonProduction as 0.
 */
namespace UiPath.Models.Service.Models
{
    public enum RobotType
    {
        NonProduction,
        Attended,
        Unattended,
        Development,
        StudioX,
        Headless,
        StudioPro,
        TestAutomation
    }
}
