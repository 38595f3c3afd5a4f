// ReSharper disable CheckNamespace
namespace UiPath.Project
    // ReSharper restore CheckNamespace
{
    /// <summary>
    /// Supplies the feed address, API key and activities feed used for packages.
    /// </summary>
    public interface INuGetUrlProvider        
    {
        string NuGetServerUrl { get; }
        string NuGetApiKey { get; }
        string ActivitiesFeed { get;}
    }
}
