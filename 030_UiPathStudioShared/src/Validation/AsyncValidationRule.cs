/*
 * Wraps async validators in a validation rule. AddAsyncValidation subscribes to a validator's
 * updates and records it with its rule. Each update a source raises is merged into the last
 * completed result and raised again as this rule's own OnValidationUpdated. ApplyRule first
 * cancels and detaches every registered source, then recomputes the synchronous base result, which
 * the constructor's rule makes empty.
 */
using System;
using System.Collections.Generic;

namespace UiPath.Studio.Shared.Validation
{
    public class AsyncValidationRule : ValidationRule, IAsyncValidation
    {
        public event EventHandler<ValidationResult> OnValidationUpdated;
        private readonly List<(IAsyncValidator source, Func<ValidationResult> rule)> _sources = new List<(IAsyncValidator, Func<ValidationResult>)>();
        /// <summary>
        /// The accumulated result that async updates are merged into; every ApplyRule resets it to
        /// the base result.
        /// </summary>
        private ValidationResult _completedResult = ValidationResult.EmptyResult;
        public AsyncValidationRule() : base(parameters => ValidationResult.EmptyResult) { }

        public IEnumerable<(IAsyncValidator, Func<ValidationResult>)> Sources => _sources;

        public void AddAsyncValidation(IAsyncValidator validator, Func<ValidationResult> rule)
        {
            validator.OnValidationUpdated += OnSourceValidationUpdated;
            _sources.Add((validator, rule));
        }

        public override IValidationResult ApplyRule(Dictionary<string, object> propertiesValues)
        {
            ClearAsyncValidations();
            _completedResult = base.ApplyRule(propertiesValues) as ValidationResult;
            var result = _completedResult;
            foreach (var source in _sources)
            {
                result = result.ConcatCheck(() => source.source.BeginValidateAsync(source.rule));
            }
            return result;
        }

        public void ClearAsyncValidations()
        {
            foreach (var source in _sources)
            {
                source.source.Cancel();
                // Unsubscribing keeps any update a detached validator still raises from reaching
                // this rule.
                source.source.OnValidationUpdated -= OnSourceValidationUpdated;
            }
            _sources.Clear();
        }

        private void OnSourceValidationUpdated(object sender, ValidationResult e)
        {
            // Updates build on each other: a second update is concatenated onto the result that
            // already holds the first, and listeners always get the whole accumulated result.
            _completedResult = _completedResult.ConcatCheck(() => e);
            OnValidationUpdated?.Invoke(this, _completedResult);
        }
    }
}
