/*
 * Describes a workflow's trigger setup as three kinds: local, start and integration triggers.
 */
using UiPath.Api.Attributes;

namespace UiPath.Studio.Analyzer.Models;

[FeatureRequirement("LocalTriggersV1")]
public interface ITriggerModel
{
    public ILocalTriggerModel Local { get; set; }
    public IStartTriggersModel Start { get; set; }
    public IIntegrationTriggerModel Integration { get; set; }
    public bool HasAny();
}
