/*
 * Reports that editing was refused for a project scope, together with the individual denial
 * results.
 */
using System;
using System.Collections.Generic;

using UiPath.Studio.Contracts.FileSystem;

namespace UiPath.Studio.Contracts;

public sealed class ProjectEditDeniedEventArgs : EventArgs
{
    public EditProjectScopes EditProjectScope { get; }
    public IReadOnlyCollection<IIsEditingAllowedResult> Denies { get; }

    public ProjectEditDeniedEventArgs(EditProjectScopes editProjectScope, IReadOnlyCollection<IIsEditingAllowedResult> denies = null)
    {
        EditProjectScope = editProjectScope;
        // Omitted denies become an empty array, so Denies is never null.
        Denies = denies ?? Array.Empty<IIsEditingAllowedResult>();
    }
}
