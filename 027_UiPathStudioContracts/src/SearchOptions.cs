/*
 * Bit flags that combine with OR, so MatchCase|Regex gives 5; Default equals None.
 */
using System;

namespace UiPath.Studio.Contracts
{
    [Flags]
    public enum SearchOptions
    {
        None = 0,
        Default = None,
        MatchCase = 1,
        WholeWords = 2,
        Regex = 4
    }
}
