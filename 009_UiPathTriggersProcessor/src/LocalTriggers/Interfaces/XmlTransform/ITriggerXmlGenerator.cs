/*
 * Declares how parsed workflows become generated XML: a combined document from a starting workflow
 * plus others, or one from a single trigger workflow.
 */
using System.Xml.Linq;
using UiPath.TriggersProcessor.LocalTriggers.XmlTransform;

namespace UiPath.TriggersProcessor.LocalTriggers.Interfaces.XmlTransform;

    public interface ITriggerXmlGenerator
    {
        XDocument GenerateBigParallel(TriggerWorkflowModel startingTriggerModel, List<TriggerWorkflowModel> otherWorkflowModels);
        XDocument GenerateSingleTrigger(TriggerWorkflowModel workflow);
    }
