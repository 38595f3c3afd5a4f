/*
 * Keeps recent publish destinations in two lists: one for the default (workflow) section and one
 * for every other section. It also holds a default location per section description and the last
 * browse and certificate paths. AddOrUpdateUri moves a URI to the front of its section's list and
 * caps the list. When the paths match, it also copies the API key into the section's default
 * location. A null section stands for both lists together.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace UiPath.Studio.Shared.ViewModels.Publish
{
    public class PublishHistory : IPublishUriHistory
    {
        private const int MaxHistoryEntries = 5;

        public string LastPublishBrowseInitialFolder
        {
            get;
            set;
        }

        public string LastCertificatePath
        {
            get;
            set;
        }

        public Dictionary<string, PublishUriEntry> DefaultLocations { get; set; } = new Dictionary<string, PublishUriEntry>();
        public List<PublishUriEntry> WorkflowUriHistory { get; set; } = new List<PublishUriEntry>();
        public List<PublishUriEntry> LibraryUriHistory { get; set; } = new List<PublishUriEntry>();

        public IReadOnlyCollection<PublishUriEntry> GetUriHistory(IPublishSection section)
        {
            return GetUriEntries(section);
        }

        public void ClearUriHistory(IPublishSection section)
        {
            // With no section, both lists are cleared directly, because GetUriEntries would only
            // hand back a fresh combined copy.
            if (section == null)
            {
                WorkflowUriHistory?.Clear();
                LibraryUriHistory?.Clear();
                return;
            }

            GetUriEntries(section)?.Clear();
        }

        public void AddOrUpdateUri(PublishUriEntry entry, IPublishSection section)
        {
            if (entry == null || string.IsNullOrWhiteSpace(entry.PublishUri))
            {
                return;
            }

            List<PublishUriEntry> publishUriEntries = GetUriEntries(section) ?? new List<PublishUriEntry>(MaxHistoryEntries);
            var item = publishUriEntries.FirstOrDefault(element => string.Compare(element.PublishUri, entry.PublishUri, StringComparison.CurrentCultureIgnoreCase) == 0);
            if (item == null)
            {
                publishUriEntries.Insert(0, entry);
            }
            else
            {
                // An existing entry keeps its other fields; only its API key is replaced before it
                // moves to the front.
                item.ApiKey = entry.ApiKey;
                publishUriEntries.Remove(item);
                publishUriEntries.Insert(0, item);
            }

            // Each call adds at most one entry, so dropping index 5 brings a full list back to
            // five. For example, with A..E stored, adding F gives F,A,B,C,D,E and E is removed.
            if (publishUriEntries.Count > MaxHistoryEntries)
            {
                publishUriEntries.RemoveAt(MaxHistoryEntries);
            }

            // The stored default location takes the new API key only when its URI matches by
            // IsPathEqual.
            var defaultPublishLocation = GetDefaultPublishLocation(section);
            if (defaultPublishLocation.PublishUri.IsPathEqual(entry.PublishUri))
            {
                defaultPublishLocation.ApiKey = entry.ApiKey;
                SetDefaultPublishLocation(defaultPublishLocation, section);
            }
        }

        public PublishUriEntry GetDefaultPublishLocation(IPublishSection section)
        {
            var description = section?.GetDescription();
            if (description == null || !DefaultLocations.ContainsKey(description))
            {
                // A missing default yields a new empty entry, which is not stored in
                // DefaultLocations.
                return new PublishUriEntry();
            }

            return DefaultLocations[description];
        }

        public void SetDefaultPublishLocation(PublishUriEntry publishUriEntry, IPublishSection section)
        {
            if (section == null || section.GetDescription() == null)
            {
                throw new ArgumentNullException(nameof(section));
            }

            DefaultLocations[section.GetDescription()] = publishUriEntry;
        }

        private List<PublishUriEntry> GetUriEntries(IPublishSection section)
        {
            if (section == null)
            {
                // Union builds a new list, so changes made to the result do not reach either
                // history.
                return LibraryUriHistory.Union(WorkflowUriHistory).ToList();
            }
            return section.IsDefaultPublishSection
                ? WorkflowUriHistory
                : LibraryUriHistory;
        }
    }
}
