/*
 * Remembers publish choices. The browse folder, certificate path, timestamper and signing flag are
 * plain properties. Last used targets, feed URLs, custom locations and a predefined location are
 * kept per publish output type.
 */
using System.Collections.Generic;
using UiPath.Studio.Contracts.Publish;
using UiPath.Studio.Shared.Publish.Models;

namespace UiPath.Studio.App.Publish.Services;

public interface IPublishPropertiesHistoryService
{
    string LastPublishBrowseInitialFolder { get; set; }

    string LastCertificatePath { get; set; }

    string LastTimestamper { get; set; }

    bool LastSignAssemblies { get; set; }

    void SetLastUsedPublishTarget(FeedModel feedModel, PublishOutputType publishOutputType);

    /// <summary>
    /// The result is nullable, so callers must handle the case where no target was recorded for
    /// this output type.
    /// </summary>
    PublishTarget? GetLastUsedPublishTarget(PublishOutputType publishOutputType);

    /// <summary>
    /// The session-scoped last target is separate from GetLastUsedPublishTarget, and only it has a
    /// clear method.
    /// </summary>
    void ClearLastUsedPublishTargetInSession();

    PublishTarget? GetLastUsedPublishTargetInSession(PublishOutputType publishOutputType);

    string GetLastUsedFeedUrl(PublishOutputType publishOutputType);

    PublishUriEntry GetDefaultCustomPublishLocation(PublishOutputType publishOutputType);
    
    PublishUriEntry GetPredefinedCustomPublishLocation(PublishOutputType publishOutputType);

    void SetPredefinedCustomPublishLocation(PublishUriEntry publishUriEntry, PublishOutputType publishOutputType);

    void AddPublishCustomLocation(PublishUriEntry entry, PublishOutputType publishOutputType);

    IReadOnlyCollection<PublishUriEntry> GetCustomPublishLocations(PublishOutputType publishOutputType);

    void ClearPublishCustomLocations(PublishOutputType publishOutputType);

    /// <summary>
    /// Object library entries are kept as one list and are not split by publish output type.
    /// </summary>
    void AddObjectLibraryEntry(PublishObjectLibraryEntry entry);

    IReadOnlyCollection<PublishObjectLibraryEntry> GetObjectLibraryEntries();

    void ClearObjectLibraryEntries();
}
