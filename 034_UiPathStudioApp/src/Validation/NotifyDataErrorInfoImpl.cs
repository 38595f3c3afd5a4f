/*
 * Provides INotifyDataErrorInfo for view models by keeping, per property name, a set of
 * rule/result pairs in _ruleResults. Rules are registered with AddRule under their triggering
 * properties. Each property change then runs the pairs registered for that property, using the
 * values from GetPropertiesValues, before PropertyChanged is raised. When a pair's ApplyRule
 * returns true, every pair under the rule's triggering properties is offered the result and
 * ErrorsChanged fires for each of those properties. Nothing is validated until a subclass
 * overrides GetPropertiesValues to return a non-null dictionary.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Runtime.CompilerServices;
using UiPath.Studio.App.Validation;
using UiPath.Studio.Contracts.BaseClasses;

namespace UiPath.Studio.App.Validation
{
    public class NotifyDataErrorInfoImpl
        : NotifyPropertyChangedImpl, INotifyDataErrorInfo, IAddDataErrorInfoRule
    {
        #region Properties
        /// <summary>
        /// False when any displayed result is an error or a ValidationResult still Unset or
        /// InProgress. With no rules registered, Any yields false, so the object counts as valid.
        /// </summary>
        public virtual bool IsValid => _ruleResults?.SelectMany(x => x.Value)?.Where(x => x.DisplayResult)?.Select(x => x.Result)?.Any(x => x?.IsError == true || (x as ValidationResult)?.Status == ValidationStatus.Unset || (x as ValidationResult)?.Status == ValidationStatus.InProgress) != true;

        /// <summary>
        /// True when any pair is marked for display, whether or not its result is an error.
        /// </summary>
        public virtual bool HasErrors => _ruleResults?.SelectMany(x => x.Value)?.Any(x => x.DisplayResult) == true;
        #endregion

        #region Public Methods

        public virtual System.Collections.IEnumerable GetErrors(string propertyName)
        {
            var results = GetResults(propertyName);

            // Only the first result after the descending sort in GetResults is exposed; an
            // unregistered property gives null.
            return results?.Take(1);
        }

        public virtual IEnumerable<IValidationResult> GetResults(string propertyName)
        {
            ICollection<ValidationRuleResultPair> result;
            if (propertyName is null)
            {
                result = _ruleResults?.SelectMany(x => x.Value)?.ToList();
            }
            else
            {
                // An unknown property leaves result null, so the method returns null rather than
                // an empty sequence.
                _ruleResults.TryGetValue(propertyName, out result);
            }
            // Sorted with the default comparer of the result objects, so the order comes from how
            // IValidationResult instances compare.
            return result?.Where(x => x.DisplayResult)?.Select(x => x.Result)?.OrderByDescending(x => x);
        }

        /// <summary>
        /// Initial result given to each new pair in AddRule; null unless a subclass overrides it.
        /// </summary>
        protected virtual IValidationResult DefaultResult { get; }

        /// <summary>
        /// The method runs validation for the current instance
        /// </summary>
        /// <remarks>Not necessary to call this, as the validation is done automatically on property changes (<see cref="OnPropertyChanged"/>)</remarks>
        protected void Validate()
        {
            var validationRuleResultPairs = _ruleResults?.SelectMany(x => x.Value)?.Distinct();
            ValidatePairs(validationRuleResultPairs);
        }

        /// <summary>
        /// Executes the validation only for one specified property
        /// </summary>
        protected void Validate(string propertyName)
        {
            if (propertyName is null)
            {
                Validate();
                return;
            }

            // A property with no registered rules is not validated.
            if (!_ruleResults.TryGetValue(propertyName, out var validationRuleResultPairs))
                return;

            ValidatePairs(validationRuleResultPairs);
        }

        private void ValidatePairs(IEnumerable<ValidationRuleResultPair> validationRuleResultPairs)
        {
            try
            {
                var parameters = GetPropertiesValues();
                // The base GetPropertiesValues returns null, so without an override this returns
                // without running any rule.
                if (parameters is null)
                    return;

                foreach (var triggeringPair in validationRuleResultPairs)
                {
                    // Only pairs whose ApplyRule returns true propagate their result.
                    if (!triggeringPair.ApplyRule(parameters))
                        continue;

                    SetValidationResult(triggeringPair);
                }
            }
            catch (Exception exception)
            {
                // An exception from building the parameters or from a rule is written to trace
                // output and ends the loop, so the remaining pairs of this call are skipped.
                Trace.TraceError(exception.ToString());
            }
        }

        public void AddRule(IValidationRule rule, ICollection<string> properties, bool validateAtAdding = false)
        {
            AddRule(rule, properties, properties, validateAtAdding);
        }

        public void AddRule(IValidationRule rule, ICollection<string> triggeringProperties, ICollection<string> targetProperties, bool validateAtAdding = false)
        {
            foreach (var property in triggeringProperties)
            {
                if (!_ruleResults.TryGetValue(property, out ICollection<ValidationRuleResultPair> list))
                {
                    list = new HashSet<ValidationRuleResultPair>();
                    _ruleResults[property] = list;
                }
                // One pair is created per triggering property. Its last argument is true only when
                // that property is also a target, e.g. triggering {A, B} with target {A} gives
                // true under A and false under B.
                var resultPair = new ValidationRuleResultPair(triggeringProperties, rule, DefaultResult, targetProperties?.Contains(property) ?? false);
                list.Add(resultPair);

                resultPair.AttachRuleEvents(() =>
                {
                    // when the rule from triggering property raised invalid/valid result,
                    // then current validation rule should take new result, even if it didn't validated immediately as part of Validate(propertyName)
                    RaiseErrorsChanged(property);
                });

                // Validation runs right after each property is registered, so properties later in
                // triggeringProperties have no pair yet at that moment.
                if (validateAtAdding)
                    Validate(property);
            }
        }


        public void AddRules(IEnumerable<IValidationRule> rules, ICollection<string> properties, bool validateAtAdding = false)
        {
            AddRules(rules, properties, properties, validateAtAdding);
        }

        public void AddRules(IEnumerable<IValidationRule> rules, ICollection<string> triggeringProperties, ICollection<string> targetProperties, bool validateAtAdding = false)
        {
            foreach (var rule in rules)
            {
                AddRule(rule, triggeringProperties, targetProperties, validateAtAdding);
            }
        }

        public void RemoveRule(IValidationRule rule)
        {
            var properties = _ruleResults.Values;
            foreach (var valueCollection in properties)
            {
                // ToArray snapshots the matches, because removing from the collection while
                // enumerating it would throw.
                foreach (var item in valueCollection.Where(x => x.Rule == rule).ToArray())
                {
                    item.DetachRuleEvents();
                    valueCollection.Remove(item);
                }
            }
        }

        protected virtual Dictionary<string, object> GetPropertiesValues() => null;

        #endregion

        #region Private Methods
        protected void RaiseErrorsChanged(string propertyName) => ErrorsChanged?.Invoke(this, new DataErrorsChangedEventArgs(propertyName));

        private void SetValidationResult(ValidationRuleResultPair triggeringPair)
        {
            foreach (var triggeringProperty in triggeringPair.TriggeringProperties)
            {
                if (_ruleResults.TryGetValue(triggeringProperty, out ICollection<ValidationRuleResultPair> valueCollection))
                {
                    if (valueCollection != null)
                    {
                        foreach (var item in valueCollection)
                        {
                            // Every pair registered under the triggering properties, not only the
                            // one that fired, is offered the new result.
                            item.TryUpdateResult(triggeringPair);
                        }
                        RaiseErrorsChanged(triggeringProperty);
                    }
                }
            }
        }
        #endregion

        #region Events
        public event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged;
        #endregion

        protected Dictionary<string, ICollection<ValidationRuleResultPair>> _ruleResults = new Dictionary<string, ICollection<ValidationRuleResultPair>>();

        protected override void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // Validation runs before the base raises PropertyChanged, so ErrorsChanged fires ahead
            // of PropertyChanged listeners.
            Validate(propertyName);
            base.OnPropertyChanged(propertyName);
        }
    }
}
