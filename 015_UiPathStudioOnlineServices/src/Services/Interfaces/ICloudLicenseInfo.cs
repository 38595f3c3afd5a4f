/*
 * JSON-bound models for cloud license data: a user's license collection with its entries, and an
 * organization license with product templates. CloudLicenseInfo pairs the two and forwards its
 * unified-pricing check and text form to the user collection.
 */
using System.Text.Json.Serialization;

namespace UiPath.Studio.OnlineServices.Services.Interfaces;

public sealed class CloudLicenseInfo
{
    /// <summary>
    /// Required, so every instance is built with a user collection; both members below read it
    /// directly.
    /// </summary>
    public required UserLicenseCollection UserLicense { get; init; }
    public OrgLicense OrgLicense { get; init; }
    public bool HasUnifiedPricing() => UserLicense.HasUnifiedPricing();

    public override string ToString() => UserLicense.ToString();
}

public sealed class UserLicenseCollection
{
    [JsonPropertyName("userId")]
    public string UserId { get; set; }

    [JsonPropertyName("accountId")]
    public string AccountId { get; set; }

    /// <summary>
    /// Defaults to an empty array, so ToString yields an empty string when the JSON has no licenses
    /// property.
    /// </summary>
    [JsonPropertyName("licenses")]
    public LicenseEntry[] Licenses { get; set; } = [];

    /// <inheritdoc />
    public override string ToString() => string.Join(", ", Licenses.Select(s => s.DisplayName).OfType<string>());

    public bool HasUnifiedPricing()
    {
        // True when any Studio entry carries the exact, case-sensitive tag UnifiedPricing; a null
        // array or null tags count as false.
        return Licenses?.Any(l => l.IsStudioLicense && (l.Tags?.Contains("UnifiedPricing") ?? false)) ?? false;
    }
}

public sealed class LicenseEntry
{
    [JsonPropertyName("ublCode")]
    public string Code { get; set; }

    [JsonPropertyName("ublDisplayName")]
    public string DisplayName { get; set; }

    [JsonPropertyName("tags")]
    public string[] Tags { get; set; } = [];

    /// <summary>
    /// Never read from JSON and true unless set in code, so every deserialized entry takes part in
    /// HasUnifiedPricing.
    /// </summary>
    [JsonIgnore]
    public bool IsStudioLicense { get; set; } = true;
}

public sealed class OrgLicense
{
    [JsonPropertyName("bundleCode")]
    public string BundleCode { get; set; }

    [JsonPropertyName("subscriptionCode")]
    public string SubscriptionCode { get; set; }

    [JsonPropertyName("subscriptionPlan")]
    public string SubscriptionPlan { get; set; }

    [JsonPropertyName("type")]
    public string LicenseType { get; set; }

    [JsonPropertyName("templates")]
    public ProductTemplate[] Templates { get; set; }
}

public sealed class ProductCode
{
    [JsonPropertyName("code")]
    public string Code { get; set; }
}

public sealed class ProductTemplate
{
    [JsonPropertyName("productCode")]
    public string ProductCode { get; set; }

    [JsonPropertyName("products")]
    public ProductCode[] Products { get; set; }
}
