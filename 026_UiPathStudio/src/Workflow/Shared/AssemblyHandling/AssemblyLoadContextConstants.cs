namespace UiPath.Studio.Workflow.Shared.AssemblyHandling;

public static class AssemblyLoadContextConstants
{
    /// <summary>
    /// Constant containing the load context name of the custom Activities <see cref="AssemblyLoadContext"/>.
    /// </summary>
    public const string ActivitiesLoadContextName = "Activities Assembly Load Context";
}
