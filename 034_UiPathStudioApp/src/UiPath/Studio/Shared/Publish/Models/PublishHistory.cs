/*
 * Holds the publish choices to remember between uses: last browse folder, certificate and signing
 * options, publish sections by key, and object library entries.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using UiPath.Studio.Shared.Publish.Models;
using Newtonsoft.Json;

namespace UiPath.Studio.Shared.Publish.Models
{
    public sealed class PublishHistory
    {
        public string LastPublishBrowseInitialFolder { get; set; }

        public string LastCertificatePath { get; set; }

        public string LastTimestamper { get; set; }

        public bool LastSignAssemblies { get; set; }

        /// <summary>
        /// Starts empty rather than null; the other properties stay null or false until set.
        /// </summary>
        public Dictionary<string, PublishHistorySection> SectionsDictionary { get; set; } = new Dictionary<string, PublishHistorySection>();

        public PublishObjectLibraryEntry[] ObjectLibraryEntries { get; set; }
    }
}
