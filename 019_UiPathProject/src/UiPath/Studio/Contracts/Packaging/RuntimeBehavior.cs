/*
 * Lists runtime behavior modes, with None as the zero default value.
 */
namespace UiPath.Studio.Contracts.Packaging
{
    public enum RuntimeBehavior
    {
        None,
        LowestApplicable,
        Strict,
        Default,
        FixedDependency,
        Detect,
    }
}
