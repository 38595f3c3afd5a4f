/*
 * Holds a minimum and maximum integer produced by RangePairBuilder.
 */
namespace UiPath.Studio.RulesLibrary.Rules.Utils.VersionPatternMatchers;

internal sealed class RangePair
{
    public int Min { get; set; }

    public int Max { get; set; }
}
