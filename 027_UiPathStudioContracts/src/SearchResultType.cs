/*
 * Uses flags with one bit per result kind across sixteen members, from 1 through 32768. All is
 * 65535, with every one of those bits set. For example, Variable | InArgument gives 4 + 8 = 12.
 */
using System;

namespace UiPath.Studio.Contracts
{
    [Flags]
    public enum SearchResultType
    {
        Unknown = 1,
        Property = 2,
        Variable = 4,
        InArgument = 8,
        OutArgument = 16,
        InOutArgument = 32,
        Import = 64,
        Selector = 128,
        ProjectFile = 256,
        Dependency = 512,
        Activity = 1024,
        DesignerActivity = 2048,
        Snippet = 4096,
        PropertyArgument = 8192,
        Annotation = 16384,
        CommonScenario = 32768,
        All = 65535
    }
}
