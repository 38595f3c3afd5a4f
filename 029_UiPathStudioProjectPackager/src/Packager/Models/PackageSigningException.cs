/*
 * Signing failure raised during packaging. A settable PackageId records which package failed,
 * alongside the standard exception constructors.
 */
using System;
using UiPath.NuGet.Signing;

namespace UiPath.Studio.ProjectPackager.Packager.Models;

public sealed class PackageSigningException : SigningException
{
    public string PackageId { get; set; }

    public PackageSigningException() { }

    public PackageSigningException(string message) : base(message) { }

    public PackageSigningException(string message, Exception inner) : base(message, inner) { }
}
