/*
 * A rule turns a name-to-value dictionary of properties into a validation result.
 */
using System.Collections.Generic;

namespace UiPath.Studio.App.Validation;

public interface IValidationRule
{
    IValidationResult ApplyRule(Dictionary<string, object> propertiesValues);
}
