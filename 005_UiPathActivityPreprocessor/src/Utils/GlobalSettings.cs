/*
 * Process-wide target framework, which InvokeWorkflowFactory reads to choose its error message.
 */
using UiPath.Shared;

namespace UiPath.ActivityPreprocessor.Utils;

public static class GlobalSettings
{
    public static TargetFramework TargetFramework { get; set; }
}
