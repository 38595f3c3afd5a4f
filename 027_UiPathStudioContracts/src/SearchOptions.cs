using System;

namespace UiPath.Studio.Contracts
{
    [Flags]
    public enum SearchOptions
    {
        None = 0,
        MatchCase = 1,
        MatchWholeWord = 2,
        UseRegularExpression = 4
    }
}
