using UiPath.Studio.Contracts.LocalizationResources;

namespace UiPath.Studio.Contracts.Utils;

/// <summary>
/// Builds localized network error messages that provide guidance on allowing traffic to Studio Services.
/// </summary>
public static class NetworkErrorMessageBuilder
{
    /// <summary>
    /// Constructs a complete localized message (suggestion and learn more link &lt;new line&gt;&lt;new line&gt; 
    /// firewall hint and link to services) from the localized components.
    /// </summary>
    /// <param name="servicesUrl">The Studio Services URL to display as a clickable link.</param>
    /// <param name="learnMoreLink">A markdown link in the format of [linkText](linkUrl).</param>
    /// <returns>Formatted localized error message.</returns>
    public static string BuildFirewallErrorFormatted(string servicesUrl, string learnMoreLink = null)
    {
        string suggestionMessage = ExceptionMessages.NetworkErrorConnectionFailed;
        string firewallOrInternetConnectionMessage = ExceptionMessages.NetworkErrorFirewallHint;
        string linkText = ExceptionMessages.NetworkErrorServicesLinkLabel;

        string linksSection = string.IsNullOrEmpty(learnMoreLink)
            ? suggestionMessage
            : $"{suggestionMessage} {learnMoreLink}";

        return $"{linksSection}{System.Environment.NewLine}{System.Environment.NewLine}{firewallOrInternetConnectionMessage} [{linkText}]({servicesUrl})";
    }

    /// <summary>
    /// Constructs a plain text localized message from the localized components.
    /// </summary>
    /// <param name="servicesUrl">The Studio Services URL to display as a plain URL.</param>
    /// <returns>Formatted localized error message in plain text.</returns>
    public static string BuildFirewallErrorPlain(string servicesUrl)
    {
        string suggestionMessage = ExceptionMessages.NetworkErrorConnectionFailed;
        string firewallOrInternetConnectionMessage = ExceptionMessages.NetworkErrorFirewallHint;

        return $"{suggestionMessage} {firewallOrInternetConnectionMessage} {servicesUrl}";
    }
}
