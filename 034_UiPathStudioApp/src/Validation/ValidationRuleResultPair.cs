/*
 * Tracks one rule together with its latest result, the properties whose changes should rerun it,
 * and whether the result is shown. ApplyRule and TryUpdateResult report whether the stored result
 * changed, and async rules can push later results through an attached callback.
 */
using System;
using System.Collections.Generic;

namespace UiPath.Studio.App.Validation
{
    public sealed class ValidationRuleResultPair
    {
        private Action _validationUpdatedCallback;

        public ValidationRuleResultPair(ICollection<string> triggeringProperties, IValidationRule rule, IValidationResult result, bool displayResult)
        {
            TriggeringProperties = triggeringProperties;
            Rule = rule;
            Result = result;
            DisplayResult = displayResult;
        }

        public ICollection<string> TriggeringProperties { get; private set; }
        public IValidationRule Rule { get; private set; }
        public IValidationResult Result { get; private set; }
        public bool DisplayResult { get; private set; }

        public bool ApplyRule(Dictionary<string, object> propertiesValues)
        {
            var result = Rule.ApplyRule(propertiesValues);
            // True only when the rule returned a different result instance; the comparison is by
            // reference, so an equal but new result also counts as changed.
            return TryUpdateResult(result);
        }

        public bool TryUpdateResult(ValidationRuleResultPair sourcePair)
        {
            // Copies the other pair's result only when both pairs hold the same rule instance.
            return Rule == sourcePair.Rule && TryUpdateResult(sourcePair.Result);
        }

        public bool TryUpdateResult(IValidationResult newResult)
        {
            if (newResult != Result)
            {
                Result = newResult;
                return true;
            }

            return false;
        }

        public void AttachRuleEvents(Action validationUpdatedCallback)
        {
            if (Rule is IAsyncValidation asyncValidation)
            {
                _validationUpdatedCallback = validationUpdatedCallback;
                // Only async rules are subscribed; call DetachRuleEvents to drop the subscription
                // and the callback.
                asyncValidation.OnValidationUpdated += OnAsyncValidationUpdated;
            }
        }

        public void DetachRuleEvents()
        {
            if (Rule is IAsyncValidation asyncValidation)
            {
                asyncValidation.OnValidationUpdated -= OnAsyncValidationUpdated;
                _validationUpdatedCallback = null;
            }
        }

        private void OnAsyncValidationUpdated(object sender, ValidationResult validationResult)
        {
            // The callback runs even when the pushed result is the same as the stored one.
            TryUpdateResult(validationResult);
            _validationUpdatedCallback();
        }
    }
}
