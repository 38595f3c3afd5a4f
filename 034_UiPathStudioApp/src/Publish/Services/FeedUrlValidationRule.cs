/*
 * Validates a publish feed URL in two stages. The synchronous rule only checks that the named
 * parameters are present and correctly typed. It then queues the real URL check as an async
 * validation. The URL itself is only checked when the custom-feed flag is true; otherwise the
 * deferred result is always valid.
 */
using System.Collections.Generic;
using UiPath.Studio.App.Validation;

namespace UiPath.Studio.App.Publish.Services;

public sealed class FeedUrlValidationRule : AsyncValidationRule
{
    public delegate FeedUrlValidationRule Factory(PublishSettingsValidator validator);

    private readonly PublishSettingsValidator _validator;
    private readonly IAsyncValidator _asyncValidator;

    public FeedUrlValidationRule(PublishSettingsValidator validator, IAsyncValidator asyncValidator)
    {
        _validator = validator;
        _asyncValidator = asyncValidator;
    }

    public FeedUrlValidationRule WithArguments(string feedUrlProperty, string isCustomSelectedProperty)
    {
        // Captures both property names in the closure stored in the inherited _rule field. It
        // returns this so that a factory-created rule can be configured in one expression.
        _rule = parameters => CheckFeedUrl(parameters, feedUrlProperty, isCustomSelectedProperty);
        return this;
    }

    private ValidationResult CheckFeedUrl(Dictionary<string, object> parameters, string feedUrlProperty, string isCustomSelectedProperty)
    {
        if (parameters.TryGetValue(feedUrlProperty, out var feedUrlObject)
            && parameters.TryGetValue(isCustomSelectedProperty, out var isCustomSelectedObject) && isCustomSelectedObject is bool isCustomSelected)
        {
            // The deferred check uses the captured values, and a null URL object becomes a null
            // string. This branch returns EmptyResult at once; InternalErrorResult below covers a
            // missing key or a flag that is not a bool.
            AddAsyncValidation(_asyncValidator, () => CheckFeedUrl(feedUrlObject?.ToString(), isCustomSelected));

            return ValidationResult.EmptyResult;
        }

        return ValidationResult.InternalErrorResult;
    }

    private ValidationResult CheckFeedUrl(string feedUrl, bool isCustomSelected)
    {
        // When custom is not selected the error stays null, so the status is valid. Otherwise a
        // non-null error message makes the result invalid with Error severity.
        var error = isCustomSelected ? _validator.GetFeedUrlValidationError(feedUrl, 1500) : null;

        return new ValidationResult((error == null).ToValidationStatus(), error, ValidationSeverity.Error);
    }
}
