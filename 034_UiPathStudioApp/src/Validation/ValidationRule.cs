/*
 * Serves as the base for rules that wrap a delegate over a property-name-to-value dictionary;
 * subclasses replace the delegate from their WithArguments methods, and ApplyRule invokes
 * whichever delegate is current.
 */
using System;
using System.Collections.Generic;

namespace UiPath.Studio.App.Validation
{
    public class ValidationRule : IValidationRule
    {
        protected Func<Dictionary<string, object>, IValidationResult> _rule;

        public ValidationRule(Func<Dictionary<string, object>, IValidationResult> rule)
        {
            _rule = rule;
        }

        public Func<Dictionary<string, object>, IValidationResult> Rule => _rule;

        protected static bool TryGetMemberValue(Dictionary<string, object> parameters, string memberName, out string memberValue)
        {
            memberValue = null;

            if (memberName is null)
            {
                return false;
            }

            if (!parameters.TryGetValue(memberName, out var uriObj))
            {
                return false;
            }

            // A value that is present but not a string still returns true, with a null
            // memberValue.
            memberValue = uriObj as string;

            return true;
        }

        public virtual IValidationResult ApplyRule(Dictionary<string, object> propertiesValues)
        {
            return _rule(propertiesValues);
        }

    }
}
