/*
 * Kinds of analytics event; action tracking sends Interaction_ActionPerformed, and dialog scopes
 * send Interaction_DialogFinished and then Timing.
 */
namespace UiPath.Studio.Analytics.Contracts
{
    public enum AnalyticsEvents
    {
        Activation,
        Environment,
        Activities_PropertyChanged,
        Activities_ActivityAdded,
        Interaction_ActionPerformed,
        Interaction_DialogFinished,
        Timing,
        Exception
    }
}
