/*
 * Fluent builder: WithOrchestratorProperties returns the builder, and Build yields key-value
 * pairs.
 */
using System.Collections.Generic;

namespace UiPath.Studio.Analytics.Contracts
{
    public interface IAnalyticsContextBuilder
    {
        IAnalyticsContextBuilder WithOrchestratorProperties();

        IReadOnlyCollection<(string, object)> Build();
    }
}
