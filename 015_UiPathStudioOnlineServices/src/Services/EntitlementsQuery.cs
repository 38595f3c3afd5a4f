namespace UiPath.Studio.OnlineServices.Services;

/// <summary>The body of an entitlements query: the names asked for and how they combine.</summary>
internal sealed class EntitlementsQuery
{
    public EntitlementsQueryOperation Operation { get; set; }

    public IEnumerable<string> Names { get; set; }
}

internal enum EntitlementsQueryOperation
{
    And,
    Or
}
