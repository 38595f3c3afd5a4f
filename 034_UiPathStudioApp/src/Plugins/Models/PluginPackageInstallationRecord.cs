/*
 * Serializable record holding a list of packages; the list is null until assigned.
 */
using System;
using System.Collections.Generic;

using UiPath.NuGet;

namespace UiPath.Studio.App.Plugins.Models
{
    [Serializable]
    public sealed class PluginPackageInstallationRecord
    {
        public List<Package> Packages { get; set; }
    }
}
