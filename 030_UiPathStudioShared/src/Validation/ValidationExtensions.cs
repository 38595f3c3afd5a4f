/*
 * Converts boolean outcomes into ValidationStatus values: true becomes Valid, false becomes
 * Invalid, and a null nullable becomes Unset.
 */
namespace UiPath.Studio.Shared.Validation
{
    public static class ValidationExtensions
    {
        /// <summary>
        /// Lets lifted comparisons such as path?.Length &lt; n map a null operand to Unset instead
        /// of Invalid.
        /// </summary>
        public static ValidationStatus ToValidationStatus(this bool? isValid)
        {
            if (isValid.HasValue)
            {
                if (isValid.Value)
                {
                    return ValidationStatus.Valid;
                }

                return ValidationStatus.Invalid;
            }

            return ValidationStatus.Unset;
        }

        public static ValidationStatus ToValidationStatus(this bool result)
        {
            if (result == false)
            {
                return ValidationStatus.Invalid;
            }

            return ValidationStatus.Valid;
        }
    }
}
