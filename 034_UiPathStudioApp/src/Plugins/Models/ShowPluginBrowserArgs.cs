/*
 * Settings for showing a plugin browser: display strings for the window, plus a FilterPackages
 * callback that turns a PackageUpdateResult into a package collection. Every property is null
 * unless set.
 */
using System;
using System.Collections.Generic;

using UiPath.Studio.Contracts.Packaging;

namespace UiPath.Studio.App.Plugins.Models
{
    public sealed class ShowPluginBrowserArgs
    {
        public Func<PackageUpdateResult, IReadOnlyCollection<ProjectPackage>> FilterPackages { get; set; }
        public string InstalledPackagesDisplayName { get; set; }
        public string InstalledPackagesTooltip { get; set; }
        public string NoPackageInstalledMessage { get; set; }
        public string PluginInstallBusyMessage { get; set; }
        public string PluginKind { get; set; }
        public string WindowTitle { get; set; }
    }
}
