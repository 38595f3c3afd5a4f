/*
 * Supplies the analyzer executable name and splits a mixed IAnalyzerMessage sequence into findings
 * and metadata messages.
 */
using System.Collections.Generic;
using System.Linq;
using UiPath.Analyzer.Shared.Interfaces;

namespace UiPath.Analyzer.Shared;

public static class AnalyzerUtils
{
    public static string GetAppName()
    {
        return "UiPath.Studio.Analyzer.exe";
    }

    /// <summary>
    /// Both groups are lazy OfType filters over the same source, so reading both enumerates it
    /// twice, and items of any other IAnalyzerMessage type end up in neither group.
    /// </summary>
    public static AnalyzerMessageGrouping GroupByType(this IEnumerable<IAnalyzerMessage> messages)
    {
        return new AnalyzerMessageGrouping
        {
            Messages = messages.OfType<AnalyzerMessage>(),
            MetadataMessages = messages.OfType<AnalyzerMetadataMessage>()
        };
    }
}

public class AnalyzerMessageGrouping
{
    public IEnumerable<AnalyzerMessage> Messages { get; set; }

    public IEnumerable<AnalyzerMetadataMessage> MetadataMessages { get; set; }
}
