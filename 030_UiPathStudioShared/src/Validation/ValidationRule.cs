/*
 * Wraps a delegate that maps a dictionary of property values to a validation result. ApplyRule
 * simply calls it, and derived types can replace the protected delegate after construction or
 * override ApplyRule.
 */
using System;
using System.Collections.Generic;

namespace UiPath.Studio.Shared.Validation
{
    public class ValidationRule : IValidationRule
    {
        protected Func<Dictionary<string, object>, IValidationResult> _rule;

        public ValidationRule(Func<Dictionary<string, object>, IValidationResult> rule)
        {
            _rule = rule;
        }

        public Func<Dictionary<string, object>, IValidationResult> Rule => _rule;

        public virtual IValidationResult ApplyRule(Dictionary<string, object> propertiesValues)
        {
            return _rule(propertiesValues);
        }
    }
}
