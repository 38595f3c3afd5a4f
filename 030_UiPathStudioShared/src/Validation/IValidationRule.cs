/*
 * Checks a map of property names to values and returns a result.
 */
using System.Collections.Generic;

namespace UiPath.Studio.Shared.Validation
{
    public interface IValidationRule
    {
        IValidationResult ApplyRule(Dictionary<string, object> propertiesValues);
    }
}
