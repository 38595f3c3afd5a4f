/*
 * Reads a workflow file as XML through the stream provider and wraps it, with its relative name,
 * in a TriggerWorkflowModel.
 */
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Linq;
using UiPath.TriggersProcessor.LocalTriggers.Interfaces;
using UiPath.TriggersProcessor.LocalTriggers.Interfaces.XmlTransform;

namespace UiPath.TriggersProcessor.LocalTriggers.XmlTransform;

public class TriggerXmlParser : ITriggerXmlParser
{
    private readonly IWorkflowStreamProvider _workflowStreamProvider;

    public TriggerXmlParser(IWorkflowStreamProvider workflowStreamProvider)
    {
        this._workflowStreamProvider = workflowStreamProvider;
    }

    public async Task<TriggerWorkflowModel> Parse(string relativeWorkflowName, CancellationToken ct)
    {
        Stream stream = await _workflowStreamProvider.GetWorkflowStream(relativeWorkflowName, ct);

        // The stream is disposed when Parse ends, also when loading throws or the token cancels
        // it.
        using var _ = stream;
        // LoadOptions.None drops insignificant whitespace and keeps no line information.
        var xDocument = await XDocument.LoadAsync(stream, LoadOptions.None, ct);
        
        return new TriggerWorkflowModel(xDocument, relativeWorkflowName);
    }
}
