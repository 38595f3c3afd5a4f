/*
 * Serializable shape of past publish targets, package names, default locations, the last browse
 * folder and the last certificate path. Each collection starts empty, so a new instance has no
 * null lists.
 */
using System;
using System.Collections.Generic;
using System.IO.Abstractions;
using System.Security;
using Newtonsoft.Json;
using UiPath.Shared;
using UiPath.Studio.Analytics;
using UiPath.Studio.Shared;
using UiPath.Studio.Shared.Activities.Contracts;
using UiPath.Studio.Shared.FileSystem.Extensions;
using UiPath.Studio.Shared.Publish.Models;

namespace UiPath.Studio.App.ViewModels.Publish
{
    /// <summary>
    /// The Obsolete attribute makes the compiler warn wherever this type is still used.
    /// </summary>
    [Obsolete("Use the latest PublishHistory class implementation)")]
    public sealed class PublishHistory
    {
        public List<PublishUriEntry> WorkflowUriHistory { get; set; } = new List<PublishUriEntry>();
        public List<PublishUriEntry> LibraryUriHistory { get; set; } = new List<PublishUriEntry>();
        public List<string> PackageNameHistory { get; set; } = new List<string>();
        public Dictionary<string, PublishUriEntry> DefaultLocations { get; set; } = new Dictionary<string, PublishUriEntry>();
        public string LastPublishBrowseInitialFolder { get; set; }
        public string LastCertificatePath { get; set; }
    }
}
