/*
 * Builds a rule that fails when the named entry's value is already present in a given collection,
 * for example to reject a duplicate name.
 */
namespace UiPath.Studio.App.Validation
{
    public static class ItemInCollectionValidationRules
    {
        public static ValidationRule GetItemNotInCollectionRule<T>(string itemMember, IEnumerable<T> collection, string errorMessage)
        {
            return new ValidationRule(parameters => CheckItemNotInCollection(parameters, itemMember, collection, errorMessage));
        }

        private static ValidationResult CheckItemNotInCollection<T>(Dictionary<string, object> parameters, string itemMember, IEnumerable<T> collection, string errorMessage)
        {
            if (!parameters.TryGetValue(itemMember, out var itemValueObject))
                return ValidationResult.InternalErrorResult;

            // The cast throws if the stored value is not a T. The collection is captured when the
            // rule is built and enumerated again on each check.
            var itemValue = (T)itemValueObject;

            // The result is valid only when the value is absent. With the collection {"A","B"},
            // "B" is invalid with the given message and "C" is valid.
            return new ValidationResult((!collection.Contains(itemValue)).ToValidationStatus(), errorMessage, ValidationSeverity.Error);
        }
    }
}
