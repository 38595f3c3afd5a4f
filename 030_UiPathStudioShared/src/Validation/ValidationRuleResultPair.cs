/*
 * Links one rule to the latest result it produced for a set of triggering properties, with a flag
 * that says whether that result is shown. The result is replaced in three ways: by running the
 * rule, by copying from another pair of the same rule, or by an asynchronous rule's update event.
 * In the last case, the callback given to AttachRuleEvents is invoked as well.
 */
using System;
using System.Collections.Generic;

namespace UiPath.Studio.Shared.Validation
{
    public class ValidationRuleResultPair
    {
        private Action _validationUpdatedCallback;

        public ValidationRuleResultPair(ICollection<string> triggeringProperties, IValidationRule rule, IValidationResult result, bool displayResult)
        {
            TriggeringProperties = triggeringProperties;
            Rule = rule;
            Result = result;
            DisplayResult = displayResult;
        }

        public ICollection<string> TriggeringProperties { get; protected set; }

        public IValidationRule Rule { get; protected set; }

        public IValidationResult Result { get; protected set; }

        public bool DisplayResult { get; protected set; }

        public bool ApplyRule(Dictionary<string, object> propertiesValues)
        {
            var newResult = Rule.ApplyRule(propertiesValues);
            return TryUpdateResult(newResult);
        }

        public bool TryUpdateResult(ValidationRuleResultPair sourcePair)
        {
            // Copies only from pairs that hold the identical rule instance.
            return Rule == sourcePair.Rule && TryUpdateResult(sourcePair.Result);
        }

        public bool TryUpdateResult(IValidationResult newResult)
        {
            // This is a reference comparison. A new result object counts as a change even if its
            // content is equal, while returning the same instance counts as no change.
            if (newResult != Result)
            {
                Result = newResult;
                return true;
            }

            return false;
        }

        public void AttachRuleEvents(Action validationUpdatedCallback)
        {
            if (Rule is IAsyncValidation rule)
            {
                // The handler is subscribed only here, together with storing the callback, so the
                // callback is set whenever OnAsyncValidationUpdated runs.
                _validationUpdatedCallback = validationUpdatedCallback;
                rule.OnValidationUpdated += OnAsyncValidationUpdated;
            }
        }

        public void DetachRuleEvents()
        {
            if (Rule is IAsyncValidation rule)
            {
                // Unsubscribing matters because the rule's event holds a reference to this pair
                // and would otherwise keep a removed pair receiving updates.
                rule.OnValidationUpdated -= OnAsyncValidationUpdated;
                _validationUpdatedCallback = null;
            }
        }

        private void OnAsyncValidationUpdated(object sender, ValidationResult validationResult)
        {
            TryUpdateResult(validationResult);
            _validationUpdatedCallback();
        }
    }
}
