/*
 * Implements INotifyDataErrorInfo on top of property-change notification. Rules are registered per
 * triggering property, and each property change reruns the rules registered for that property.
 * Their results feed GetErrors, HasErrors and IsValid. Property values come from
 * GetPropertiesValues, which derived classes override. A changed result is copied to every pair of
 * the same rule under its triggering properties, and ErrorsChanged is raised for those properties.
 * Asynchronous rules deliver later results through events that are attached when the rule is added
 * and detached when it is removed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Threading;
using UiPath.Studio.Contracts.BaseClasses;

namespace UiPath.Studio.Shared.Validation
{
    public class NotifyDataErrorInfoImpl : NotifyPropertyChangedImpl, INotifyDataErrorInfo
    {
        private Dictionary<string, object> _propertiesValues = new Dictionary<string, object>();

        /// <summary>
        /// Maps each triggering property to its rule-result pairs. A rule added for several
        /// properties gets a separate pair under each one, and all of those pairs share the same
        /// TriggeringProperties collection.
        /// </summary>
        protected Dictionary<string, ICollection<ValidationRuleResultPair>> _rules = new Dictionary<string, ICollection<ValidationRuleResultPair>>();

        public event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged;

        /// <summary>
        /// True unless some displayed result is an error, Unset or InProgress, so rules that are
        /// still pending or have never run also count as invalid. Invalid warnings and infos do
        /// not.
        /// </summary>
        public virtual bool IsValid => _rules?.SelectMany(x => x.Value)?.Where(x => x.DisplayResult)?.Select(x => x?.Result)?.Any(x => (x as ValidationResult)?.IsError == true
                                                                                                                            || (x as ValidationResult)?.Status == ValidationStatus.Unset
                                                                                                                            || (x as ValidationResult)?.Status == ValidationStatus.InProgress) != true;

        /// <summary>
        /// True as soon as any pair with DisplayResult exists, whatever its current result.
        /// </summary>
        public virtual bool HasErrors => _rules?.SelectMany(x => x.Value)?.Any(x => x.DisplayResult) == true;
        /// <summary>
        /// The initial result given to each new pair; null unless a derived class overrides it.
        /// </summary>
        protected virtual IValidationResult DefaultResult { get; }

        /// <summary>
        /// Only the first result of GetResults is exposed, which is the one that sorts highest
        /// under ValidationResult.CompareTo.
        /// </summary>
        public virtual IEnumerable GetErrors(string propertyName) => GetResults(propertyName)?.Take(1);

        public virtual IEnumerable<IValidationResult> GetResults(string propertyName)
        {
            ICollection<ValidationRuleResultPair> resultPairs;
            // A null name gathers displayed results across all properties. An unknown name leaves
            // resultPairs null, so the method returns null.
            if (propertyName == null)
            {
                resultPairs = _rules?.SelectMany(x => x.Value)?.ToList();
            }
            else
            {
                _rules.TryGetValue(propertyName, out resultPairs);
            }

            return resultPairs?.Where(x => x.DisplayResult)?.Select(x => x.Result)?.OrderByDescending(x => x);
        }

        protected override void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // Validation runs before PropertyChanged is raised, so handlers already see the
            // updated results.
            Validate(propertyName);
            base.OnPropertyChanged(propertyName);
        }

        protected void Validate()
        {
            var rulesValues = _rules?.SelectMany(x => x.Value)?.Distinct();
            ValidatePairs(rulesValues);
        }

        protected void Validate(string propertyName)
        {
            if (propertyName == null)
            {
                Validate();
                return;
            }

            // Properties that have no rules are ignored.
            if (!_rules.TryGetValue(propertyName, out var rulesValues))
            {
                return;
            }

            ValidatePairs(rulesValues);
        }

        private void ValidatePairs(IEnumerable<ValidationRuleResultPair> validationRuleResultPairs)
        {
            try
            {
                var propertiesValues = GetPropertiesValues();
                // The base GetPropertiesValues returns null, so nothing is validated until a
                // derived class supplies the values.
                if (propertiesValues == null)
                {
                    return;
                }

                foreach (var pair in validationRuleResultPairs)
                {
                    // ApplyRule reports true only when the new result is a different object from
                    // the stored one, so an unchanged result raises no events.
                    if (pair.ApplyRule(propertiesValues))
                    {
                        SetValidationResult(pair);
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions from rules are only traced. Earlier results stay in place and the
                // property change proceeds.
                Trace.TraceError(ex.ToString());
            }
        }

        public void AddRule(IValidationRule rule, ICollection<string> properties, bool validateAtAdding = false) => AddRule(rule, properties, properties, validateAtAdding);

        /// <summary>
        /// Each triggering property gets its own pair, marked for display only if that property is
        /// also a target. For example, triggers {Start, End} with target {End} store a hidden pair
        /// under Start and a displayed pair under End, so editing Start still updates the error
        /// shown on End.
        /// </summary>
        public void AddRule(IValidationRule rule, ICollection<string> triggeringProperties, ICollection<string> targetProperties, bool validateAtAdding = false)
        {
            foreach (var property in triggeringProperties)
            {
                ICollection<ValidationRuleResultPair> rules;
                if (!_rules.TryGetValue(property, out rules))
                {
                    rules = new HashSet<ValidationRuleResultPair>();
                    _rules[property] = rules;
                }

                var resultPair = new ValidationRuleResultPair(triggeringProperties, rule, DefaultResult, targetProperties?.Contains(property) ?? false);
                rules.Add(resultPair);
                // The callback raises ErrorsChanged for this property when an asynchronous rule
                // later reports a result.
                resultPair.AttachRuleEvents(() => RaiseErrorsChanged(property));
                if (validateAtAdding)
                {
                    // With validateAtAdding, the rules run once for each triggering property as it
                    // is added.
                    Validate(property);
                }
            }
        }

        public void AddRules(IEnumerable<IValidationRule> rules, ICollection<string> properties, bool validateAtAdding = false) => AddRules(rules, properties, properties, validateAtAdding);

        public void AddRules(IEnumerable<IValidationRule> rules, ICollection<string> triggeringProperties, ICollection<string> targetProperties, bool validateAtAdding = false)
        {
            foreach (var rule in rules)
            {
                AddRule(rule, triggeringProperties, targetProperties, validateAtAdding);
            }
        }

        public void RemoveRule(IValidationRule rule)
        {
            foreach (var rulesList in _rules.Values)
            {
                // ToArray takes a snapshot of the matches, so the collection is not modified while
                // it is being enumerated.
                var pairsToRemove = rulesList.Where(x => x.Rule == rule).ToArray();

                foreach (var pairToRemove in pairsToRemove)
                {
                    pairToRemove.DetachRuleEvents();
                    rulesList.Remove(pairToRemove);
                }
            }
        }

        /// <summary>
        /// Derived classes return the current values keyed by property name; rules read their
        /// inputs from this dictionary.
        /// </summary>
        protected virtual Dictionary<string, object> GetPropertiesValues()
        {
            return null;
        }

        protected void RaiseErrorsChanged(string propertyName) => ErrorsChanged?.Invoke(this, new DataErrorsChangedEventArgs(propertyName));

        /// <summary>
        /// Copies the new result of triggeringPair to every pair of the same rule under each of its
        /// triggering properties, then raises ErrorsChanged once per property. The rule check in
        /// TryUpdateResult leaves pairs of other rules untouched.
        /// </summary>
        private void SetValidationResult(ValidationRuleResultPair triggeringPair)
        {
            foreach (var triggeringProperty in triggeringPair.TriggeringProperties)
            {
                if (_rules.TryGetValue(triggeringProperty, out var rulesList) && rulesList != null)
                {
                    foreach (var rule in rulesList)
                    {
                        rule.TryUpdateResult(triggeringPair);
                    }

                    RaiseErrorsChanged(triggeringProperty);
                }
            }
        }
    }
}
