/*
 * Flag values for analyzer runs; Analyze and Metadata can be combined bitwise.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Security.Permissions;

namespace UiPath.Studio.Contracts
{
    [Flags]
    public enum AnalyzerRunTypes
    {
        Analyze = 1,
        Metadata = 2
    }
}
