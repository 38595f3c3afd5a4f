/*
 * Static checks for release notes text; the private constructor keeps the class from being
 * instantiated.
 */
using UiPath.Studio.App.LocalizationResources;
using UiPath.Studio.Contracts.Utils;
using UiPath.Studio.App.Utils;


namespace UiPath.Studio.App.Validation
{
    public sealed class ReleaseNotesValidationRules
    {
        private ReleaseNotesValidationRules()
        {

        }

        /// <summary>
        /// Unenforced notes are always valid; enforced notes are valid only when non-empty, with
        /// error severity otherwise.
        /// </summary>
        internal static ValidationResult CheckEnforcedNotEmpty(string text, bool enforced)
        {
            if (!enforced)
            {
                return new ValidationResult(ValidationStatus.Valid);
            }

            return new ValidationResult(
                (!string.IsNullOrEmpty(text)).ToValidationStatus(),
                ExceptionMessages.ReleaseNotesEmpty,
                ValidationSeverity.Error);
        }

        /// <summary>
        /// Starts from the empty result so the check's status and message come back through the
        /// usual ConcatCheck merge.
        /// </summary>
        public static ValidationResult GetReleaseNotesValidationErrors(string releaseNotes, bool enforced = false) =>
            ValidationResult.EmptyResult.ConcatCheck(() => CheckEnforcedNotEmpty(releaseNotes, enforced));
    }
}
