/*
 * Adds semantic information asynchronously, either to a batch of entry points with an optional
 * model context, or to one serializable type.
 */
using System.Threading.Tasks;
using UiPath.Studio.CodedWorkflow.Shared.Models;

namespace UiPath.Studio.CodedWorkflow.Shared.Interfaces;

public interface ISemanticTypeProvider
{
    Task AddSemanticInfo(ICodedWorkflowWithEntryPoint[] arrayOfEntrypoints, SemanticModelContext modelContext = null);

    Task AddSemanticInfo(SerializableTypeModel serializbleType);
}
