namespace UiPath.Studio.Contracts.Packaging
{
  /// <summary>
  /// Constants for template feed URLs and names.
  /// To add more official feeds, add their URLs in <see cref="OfficialFeedUrl"/>
  /// </summary>
  public static class TemplateFeedConstants
  {
    public const string OfficialFeedUrl =
      "https://templates-feed.example/nuget/v3/index.json";

    public const string MarketplaceFeedUrl = "https://marketplace-templates.example/nuget/v3/index.json";
  }
}
