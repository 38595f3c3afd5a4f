/*
 * Registers validation rules against property names and removes them. Each overload takes an
 * optional validateAtAdding flag, which is false by default.
 */
using System.Collections.Generic;

namespace UiPath.Studio.App.Validation;

public interface IAddDataErrorInfoRule
{
    void AddRule(IValidationRule rule, ICollection<string> properties, bool validateAtAdding = false);

    /// <summary>
    /// Takes the triggering and target property collections separately, while the shorter overload
    /// takes one collection.
    /// </summary>
    void AddRule(IValidationRule rule, ICollection<string> triggeringProperties, ICollection<string> targetProperties, bool validateAtAdding = false);

    void AddRules(IEnumerable<IValidationRule> rules, ICollection<string> properties, bool validateAtAdding = false);

    void AddRules(IEnumerable<IValidationRule> rules, ICollection<string> triggeringProperties, ICollection<string> targetProperties, bool validateAtAdding = false);

    void RemoveRule(IValidationRule rule);
}
