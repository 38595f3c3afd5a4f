/*
 * Takes a serializable type model and returns it with semantic information added.
 */
using UiPath.Studio.CodedWorkflow.Shared.Models;

namespace UiPath.Studio.CodedWorkflow.Shared.Interfaces;

public interface IProjectSemanticArgumentProvider
{
    SerializableTypeModel AddSemanticInfo(SerializableTypeModel inData);
}
