/*
 * Three trigger model interfaces that declare no members.
 */
namespace UiPath.Studio.Analyzer.Models;

public interface ILocalTriggerModel
{
}

public interface IStartTriggersModel
{
}

public interface IIntegrationTriggerModel
{
}
