/*
 * Value type holding a package id and version with its dependencies as string pairs. In a default
 * instance the list is null.
 */
using System;
using System.Collections.Generic;

namespace UiPath.Studio.Contracts.Interfaces
{
    public struct PackageVersionDependencies
    {
        public string Id { get; set; }
        public string Version { get; set; }
        public List<ValueTuple<string, string>> Dependencies { get; set; }
    }
}
