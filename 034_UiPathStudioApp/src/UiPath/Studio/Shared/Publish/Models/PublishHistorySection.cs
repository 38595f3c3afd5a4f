/*
 * Models the remembered publish settings of one section, custom publish locations with their API
 * keys, and object library version references. API keys are kept only in encrypted form and are
 * decrypted on each read.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using System.Security.Cryptography;
using Newtonsoft.Json;
using UiPath.Shared;
using UiPath.Studio;
using UiPath.Studio.Contracts.Publish;
using UiPath.Studio.Shared.Publish.Models;

namespace UiPath.Studio.Shared.Publish.Models
{
    public sealed class PublishHistorySection
    {
        public PublishUriEntry DefaultCustomPublishLocation { get; set; } = new PublishUriEntry();

        public List<PublishUriEntry> CustomPublishLocations { get; set; } = new List<PublishUriEntry>();

        public PublishTarget? LastUsedPublishTarget { get; set; }

        /// <summary>
        /// Marked so that serializers honoring IgnoreDataMember skip it, so this target lasts only
        /// as long as the object does.
        /// </summary>
        [IgnoreDataMember]
        public PublishTarget? LastUsedPublishTargetOnCurrentSession { get; set; }

        public string LastUsedFeedUrl { get; set; }

        public List<string> PackageNames { get; set; } = new List<string>();
    }

    public sealed class PublishUriEntry
    {
        public PublishUriEntry()
        {
        }

        public PublishUriEntry(string publishUri, string apiKey) : this()
        {
            PublishUri = publishUri;
            ApiKey = apiKey;
        }

        public string PublishUri { get; set; }

        public string EncApiKey { get; set; }

        /// <summary>
        /// This value is not stored itself: the getter decrypts EncApiKey and the setter replaces
        /// it, both using Windows data protection scoped to the current user, so only that user
        /// account can decrypt the stored value.
        /// </summary>
        [IgnoreDataMember]
        public string ApiKey
        {
            get => StringEncryptor.Decrypt(EncApiKey, DataProtectionScope.CurrentUser);
            set => EncApiKey = StringEncryptor.Encrypt(value, DataProtectionScope.CurrentUser);
        }
    }

    public sealed class PublishObjectLibraryEntry
    {
        public string LibraryId { get; set; }

        public string[] VersionReferences { get; set; }
    }
}
