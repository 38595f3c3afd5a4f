/*
 * Contract for building the run-time form list and writing it to an output folder.
 */
namespace UiPath.Studio.Forms.Shared.Services.Interfaces;

public interface IFormsRuntimeInfoGeneratorService
{
    FormsRuntimeInfo Generate(IFormsRepository repository, string baseDirectory);

    void Save(string outputDirectory, FormsRuntimeInfo runtimeInfo);
}
