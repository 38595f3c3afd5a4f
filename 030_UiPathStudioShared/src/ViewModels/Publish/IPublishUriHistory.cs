using System.Collections.Generic;
using UiPath.Studio.Shared.Publish.Models;

namespace UiPath.Studio.Shared.ViewModels.Publish
{
    /// <summary>
    /// Stores publish locations by section. The history, default-location and clear operations all
    /// take an IPublishSection, while the last browse folder and last certificate path are
    /// properties that take no section.
    /// </summary>
    public interface IPublishUriHistory
    {
        string LastPublishBrowseInitialFolder { get; set; }

        PublishUriEntry GetDefaultPublishLocation(IPublishSection section);

        void SetDefaultPublishLocation(PublishUriEntry publishUriEntry, IPublishSection section);

        void AddOrUpdateUri(PublishUriEntry entry, IPublishSection section);

        IReadOnlyCollection<PublishUriEntry> GetUriHistory(IPublishSection section);

        void ClearUriHistory(IPublishSection section);

        string LastCertificatePath { get; set; }
    }
}
