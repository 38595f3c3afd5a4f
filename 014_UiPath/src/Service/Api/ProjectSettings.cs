/*
 * Project-level data types: a single pausable flag, mutable project details, and an immutable
 * schema entry for each input argument.
 */
using System;
using System.Collections.Generic;

namespace UiPath.Service.Api;

/// <summary>
/// The primary constructor parameter sets Pausable once; default(ProjectSettings) gives Pausable
/// false.
/// </summary>
public readonly struct ProjectSettings(bool pausable)
{
    public bool Pausable { get; } = pausable;
}

public sealed class ProjectDetails
{
    public IReadOnlyCollection<InputArgumentSchema> InputArgumentsSchema { get; set; }
    public bool ReadyForPiP { get; set; }
    public string IconUrl { get; set; }
    public string ProjectFolder { get; set; }
    public bool StartsInPiP { get; set; }
}

public sealed class InputArgumentSchema
{
    public string Name { get; }
    public string Type { get; }
    public bool IsRequired { get; }
    public bool HasDefault { get; }
    public string Tooltip { get; }
    public string DisplayName { get; }

    /// <summary>
    /// All six values are set here once; none of the properties has a setter.
    /// </summary>
    public InputArgumentSchema(string name, string type, bool isRequired, bool hasDefault, string tooltip, string displayName)
    {
        Name = name;
        Type = type;
        IsRequired = isRequired;
        HasDefault = hasDefault;
        Tooltip = tooltip;
        DisplayName = displayName;
    }
}
