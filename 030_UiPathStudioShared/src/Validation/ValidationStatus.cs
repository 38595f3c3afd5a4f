/*
 * States of a validation run, with Unset at 0 as the default value.
 */
namespace UiPath.Studio.Shared.Validation
{
    public enum ValidationStatus
    {
        Unset,
        InternalError,
        Valid,
        Invalid,
        InProgress
    }
}
