/*
 * Builds a rule that fails with the caller's message when the named property's value is already in
 * the given collection.
 */
using System.Collections.Generic;
using System.Linq;

namespace UiPath.Studio.Shared.Validation
{
    public static class ItemInCollectionValidationRules
    {
        public static ValidationRule GetItemNotInCollectionRule<T>(string itemMember, IEnumerable<T> collection, string errorMessage)
        {
            // The lambda captures the collection reference, so each check enumerates whatever it
            // holds at that moment.
            return new ValidationRule(parameters => CheckItemNotInCollection(parameters, itemMember, collection, errorMessage));
        }

        private static ValidationResult CheckItemNotInCollection<T>(Dictionary<string, object> parameters, string itemMember, IEnumerable<T> collection, string errorMessage)
        {
            if (!parameters.TryGetValue(itemMember, out var itemObject))
                return ValidationResult.InternalErrorResult;

            // A value of another type makes this cast throw instead of giving an internal error
            // result.
            var item = (T)itemObject;
            var isValid = !collection.Contains(item);
            return new ValidationResult(isValid.ToValidationStatus(), errorMessage, ValidationSeverity.Error);
        }
    }
}
