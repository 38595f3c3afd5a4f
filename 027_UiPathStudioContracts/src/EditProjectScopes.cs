/*
 * Flag scopes for project edits; AllFiles equals ProjectFile | DesignDataFile.
 */
using System;

namespace UiPath.Studio.Contracts
{
    [Flags]
    public enum EditProjectScopes
    {
        ProjectFile = 1,
        DesignDataFile = 2,
        AllFiles = 3
    }
}
