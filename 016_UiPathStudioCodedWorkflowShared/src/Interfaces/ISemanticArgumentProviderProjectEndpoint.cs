/*
 * Asynchronous endpoint that adds semantic information to a serializable type model and returns
 * it.
 */
using System.Threading.Tasks;
using UiPath.Studio.CodedWorkflow.Shared.Models;

namespace UiPath.Studio.CodedWorkflow.Shared.Interfaces;

public interface ISemanticArgumentProviderProjectEndpoint
{
    Task<SerializableTypeModel> AddSemanticInfo(SerializableTypeModel serializableTypeModel);
}
