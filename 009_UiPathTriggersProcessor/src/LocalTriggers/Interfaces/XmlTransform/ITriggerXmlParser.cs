/*
 * Declares asynchronous parsing of a workflow, named by relative path, into a
 * TriggerWorkflowModel.
 */
using UiPath.TriggersProcessor.LocalTriggers.XmlTransform;

namespace UiPath.TriggersProcessor.LocalTriggers.Interfaces.XmlTransform
{
    public interface ITriggerXmlParser
    {
        Task<TriggerWorkflowModel> Parse(string relativeWorkflowName, CancellationToken ct);

    }
}
