namespace UiPath.Workflow.Operations.Handling
{
    /// <summary>The registered <see cref="IInvalidXamlNodesFinder"/>.</summary>
    public sealed class InvalidXamlNodesFinder : IInvalidXamlNodesFinder
    {
    }
}
