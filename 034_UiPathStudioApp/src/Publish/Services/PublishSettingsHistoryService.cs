/*
 * Keeps the most recently used publish settings per output type in one PublishHistory object, read
 * lazily from the settings service on first access. Most mutations change the in-memory History
 * and then call Save, which writes the whole object back. The scalar setters skip both steps when
 * the value is unchanged. Per-type data lives in sections keyed by the enum value's description
 * and created on demand by GetSection. The URI, package-name and object-library lists are kept
 * most-recent-first and trimmed to MaxHistoryEntries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UiPath.Shared.Extensions;
using UiPath.Studio.App.Publish.Services.Interfaces;
using UiPath.Studio.Contracts;
using UiPath.Studio.Contracts.Configuration;
using UiPath.Studio.Contracts.Publish;
using UiPath.Studio.Shared.Extensions;
using UiPath.Studio.Shared.Publish.Models;

namespace UiPath.Studio.App.Publish.Services;

public sealed class PublishSettingsHistoryService : IPublishSettingsHistoryService, IPublishPropertiesHistoryService, IPackagePropertiesHistoryService
{
    /// <summary>
    /// Cap for each most-recently-used list; inserting a sixth entry drops the one at index 5, the
    /// oldest.
    /// </summary>
    public const int MaxHistoryEntries = 5;

    private readonly ISettingsService _settingsService;
    private readonly IPathConstants _pathConstants;
    /// <summary>
    /// Deferred so the settings object is only loaded when a member first needs it. After that, the
    /// same instance is mutated and saved, so every member works on one in-memory history.
    /// </summary>
    private readonly Lazy<PublishHistory> _lazyPublishHistory;

    public PublishSettingsHistoryService(ISettingsService settingsService, IPathConstants pathConstants)
    {
        _settingsService = settingsService;
        _pathConstants = pathConstants;
        _lazyPublishHistory = new Lazy<PublishHistory>(() => _settingsService.GetSettingObject<PublishHistory>());
    }

    private PublishHistory History => _lazyPublishHistory.Value;

    public string LastPublishBrowseInitialFolder
    {
        get => History.LastPublishBrowseInitialFolder;
        set
        {
            // An equal value returns early, so a no-op assignment causes no settings write; the
            // other Last* setters follow the same pattern.
            if (History.LastPublishBrowseInitialFolder == value)
            {
                return;
            }

            History.LastPublishBrowseInitialFolder = value;
            Save();
        }
    }

    public string LastCertificatePath
    {
        get => History.LastCertificatePath;
        set
        {
            if (History.LastCertificatePath == value)
            {
                return;
            }

            History.LastCertificatePath = value;
            Save();
        }
    }

    public string LastTimestamper
    {
        get => History.LastTimestamper;
        set
        {
            if (History.LastTimestamper == value)
            {
                return;
            }

            History.LastTimestamper = value;
            Save();
        }
    }

    public bool LastSignAssemblies
    {
        get => History.LastSignAssemblies;
        set
        {
            if (History.LastSignAssemblies == value)
            {
                return;
            }

            History.LastSignAssemblies = value;
            Save();
        }
    }

    public PublishTarget? GetLastUsedPublishTarget(PublishOutputType publishOutputType)
    {
        return GetSection(publishOutputType).LastUsedPublishTarget;
    }

    public PublishTarget? GetLastUsedPublishTargetInSession(PublishOutputType publishOutputType)
    {
        return GetSection(publishOutputType).LastUsedPublishTargetOnCurrentSession;
    }

    public string GetLastUsedFeedUrl(PublishOutputType publishOutputType)
    {
        return GetSection(publishOutputType).LastUsedFeedUrl;
    }

    /// <summary>
    /// Only resets sections that already exist, so no empty sections are created. It does not call
    /// Save, so the cleared values reach storage only with the next write.
    /// </summary>
    public void ClearLastUsedPublishTargetInSession()
    {
        foreach (PublishOutputType publishOutputType in Enum.GetValues(typeof(PublishOutputType)))
        {
            var outputType = publishOutputType.GetDescription();
            if (!History.SectionsDictionary.TryGetValue(outputType, out var section))
            {
                continue;
            }

            section.LastUsedPublishTargetOnCurrentSession = default;
        }
    }

    /// <summary>
    /// A null feed model clears the session target, the stored target and the feed URL together.
    /// </summary>
    public void SetLastUsedPublishTarget(FeedModel? feedModel, PublishOutputType publishOutputType)
    {
        var section = GetSection(publishOutputType);
        section.LastUsedPublishTargetOnCurrentSession = feedModel?.PublishTarget;
        section.LastUsedPublishTarget = feedModel?.PublishTarget;
        section.LastUsedFeedUrl = feedModel?.FeedUrl;
        Save();
    }

    public PublishUriEntry GetDefaultCustomPublishLocation(PublishOutputType publishOutputType)
    {
        return
            GetCustomPublishLocationsList(publishOutputType)?.FirstOrDefault()
            ?? GetPredefinedCustomPublishLocation(publishOutputType);
    }

    /// <summary>
    /// Library and Process are redirected to their Legacy sections before reading, so the lookup
    /// uses the LegacyLibrary or LegacyProcess section. SetPredefinedCustomPublishLocation writes
    /// to the section of the type it is given.
    /// </summary>
    public PublishUriEntry GetPredefinedCustomPublishLocation(PublishOutputType publishOutputType)
    {
        switch (publishOutputType)
        {
            case PublishOutputType.Library:
                publishOutputType = PublishOutputType.LegacyLibrary;
                break;
            case PublishOutputType.Process:
                publishOutputType = PublishOutputType.LegacyProcess;
                break;
        }

        var publishUriEntry = GetSection(publishOutputType).DefaultCustomPublishLocation;

        // A Template type with no stored URI falls back to the default template folder with an
        // empty second argument. That fallback is stored, so this getter can write settings on
        // first use.
        if (publishOutputType == PublishOutputType.Template && string.IsNullOrEmpty(publishUriEntry?.PublishUri))
        {
            publishUriEntry = new PublishUriEntry(_pathConstants.DefaultTemplatePublishFolder, string.Empty);
            SetPredefinedCustomPublishLocation(publishUriEntry, PublishOutputType.Template);
        }

        return publishUriEntry;
    }

    public void SetPredefinedCustomPublishLocation(PublishUriEntry publishUriEntry, PublishOutputType publishOutputType)
    {
        GetSection(publishOutputType).DefaultCustomPublishLocation = publishUriEntry;
        Save();
    }


    /// <summary>
    /// Returns a copy of the stored list with the predefined location moved or added to the front.
    /// The reordering happens only on that copy and nothing is saved.
    /// </summary>
    public IReadOnlyCollection<PublishUriEntry> GetCustomPublishLocations(PublishOutputType publishOutputType)
    {
        var history = GetCustomPublishLocationsList(publishOutputType)!.ToList();
        var defaultFeed = GetPredefinedCustomPublishLocation(publishOutputType);
        // Matching uses IsPathEqual, so a history entry with the same path as the default is
        // reused with its own key. If none matches, the predefined entry itself is added; if that
        // is null, nothing is added.
        var defaultFeedInHistory = history.FirstOrDefault(o => defaultFeed != null && o.PublishUri.IsPathEqual(defaultFeed.PublishUri)) ?? defaultFeed;

        AddPublishCustomLocationTo(history, defaultFeedInHistory);

        return history;
    }

    public void ClearPublishCustomLocations(PublishOutputType publishOutputType)
    {
        GetCustomPublishLocationsList(publishOutputType)?.Clear();
        Save();
    }

    public void AddPublishCustomLocation(PublishUriEntry entry, PublishOutputType publishOutputType)
    {
        List<PublishUriEntry> entries = GetCustomPublishLocationsList(publishOutputType) ?? new List<PublishUriEntry>(MaxHistoryEntries);

        AddPublishCustomLocationTo(entries, entry);
        Save();
    }

    /// <summary>
    /// Moves or inserts the entry at index 0, ignoring a null entry or a blank URI. An existing
    /// entry with the same URI, compared case-insensitively in the current culture, keeps its
    /// object but takes the new API key. Only a truly new entry can push the list past
    /// MaxHistoryEntries and trigger the trim.
    /// </summary>
    private void AddPublishCustomLocationTo(List<PublishUriEntry>? entries, PublishUriEntry? entry)
    {
        if (entry == null || string.IsNullOrWhiteSpace(entry.PublishUri))
        {
            return;
        }

        var existing = entries.FirstOrDefault(element => string.Compare(element.PublishUri, entry.PublishUri, StringComparison.CurrentCultureIgnoreCase) == 0);

        if (existing != null)
        {
            existing.ApiKey = entry.ApiKey;
            entries.Remove(existing);
            entries.Insert(0, existing);
        }
        else
        {
            entries.Insert(0, entry);
            // Example: five entries A..E plus a new F gives F,A,B,C,D,E; removing index 5 drops E.
            if (entries.Count > MaxHistoryEntries)
            {
                entries.RemoveAt(MaxHistoryEntries);
            }
        }
    }

    public IReadOnlyCollection<string> GetPackageNames(PublishOutputType publishOutputType)
    {
        return GetPackageNamesList(publishOutputType);
    }

    public void ClearPackageNames(PublishOutputType publishOutputType)
    {
        GetSection(publishOutputType).PackageNames.Clear();
        Save();
    }

    public void AddPackageName(string name, PublishOutputType publishOutputType)
    {
        if (string.IsNullOrEmpty(name))
        {
            return;
        }

        var entries = GetPackageNamesList(publishOutputType);

        // Package names use exact, case-sensitive matching, unlike the custom locations; a repeat
        // is removed and reinserted at the front.
        entries.RemoveAll(a => a == name);
        entries.Insert(0, name);
        if (entries.Count > MaxHistoryEntries)
        {
            entries.RemoveAt(MaxHistoryEntries);
        }

        Save();
    }

    private List<string> GetPackageNamesList(PublishOutputType publishOutputType)
    {
        return GetSection(publishOutputType).PackageNames;
    }

    /// <summary>
    /// A null type merges the LegacyProcess and LegacyLibrary lists into a new list with Union,
    /// which drops duplicates by the entries' equality. That merged list is detached, so changes to
    /// it are not stored.
    /// </summary>
    private List<PublishUriEntry>? GetCustomPublishLocationsList(PublishOutputType? publishOutputType)
    {
        if (publishOutputType != null)
        {
            return GetSection(publishOutputType.Value).CustomPublishLocations;
        }

        return GetSection(PublishOutputType.LegacyProcess).CustomPublishLocations
            .Union(GetSection(PublishOutputType.LegacyLibrary).CustomPublishLocations).ToList();
    }

    public void AddObjectLibraryEntry(PublishObjectLibraryEntry entry)
    {
        if (entry == null)
        {
            return;
        }

        // Works on a copy treated as empty when no array exists, and assigns a new array back
        // afterwards.
        var objectLibraryEntries = History.ObjectLibraryEntries?.ToList() ?? [];

        // Entries are keyed by LibraryId, ignoring case; a match takes the new version references
        // and moves to the front.
        var existing = objectLibraryEntries.FirstOrDefault(lib => string.Compare(lib.LibraryId, entry.LibraryId, StringComparison.CurrentCultureIgnoreCase) == 0);

        if (existing != null)
        {
            existing.VersionReferences = entry.VersionReferences;
            objectLibraryEntries.Remove(existing);
            objectLibraryEntries.Insert(0, existing);
        }
        else
        {
            objectLibraryEntries.Insert(0, entry);
        }

        // The trim runs after either branch, though only an insert can grow the list.
        if (objectLibraryEntries.Count > MaxHistoryEntries)
        {
            objectLibraryEntries.RemoveAt(MaxHistoryEntries);
        }

        History.ObjectLibraryEntries = objectLibraryEntries.ToArray();

        Save();
    }

    public IReadOnlyCollection<PublishObjectLibraryEntry> GetObjectLibraryEntries() => History.ObjectLibraryEntries;

    public void ClearObjectLibraryEntries()
    {
        History.ObjectLibraryEntries = [];
        Save();
    }

    /// <summary>
    /// Creates an empty section for an unseen type without saving it; the section is persisted with
    /// the next Save.
    /// </summary>
    private PublishHistorySection GetSection(PublishOutputType publishOutputType)
    {
        var sections = History.SectionsDictionary;
        var outputType = publishOutputType.GetDescription();
        if (!sections.ContainsKey(outputType))
        {
            sections[outputType] = new PublishHistorySection();
        }

        return sections[outputType];
    }

    /// <summary>
    /// Writes the entire history object, not just the changed section.
    /// </summary>
    private void Save()
    {
        _settingsService.SetSettingObject(History);
    }
}
