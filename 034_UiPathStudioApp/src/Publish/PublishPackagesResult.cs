/*
 * Outcome of a package publish: a success flag, the packages, and an optional exception.
 */
using System;
using System.Collections.Generic;
using UiPath.NuGet;

namespace UiPath.Studio.App.Publish;

public record PublishPackagesResult(bool Succeeded, List<Package> Packages, Exception Exception = null);
