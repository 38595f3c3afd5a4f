using System.Threading.Tasks;
using UiPath.Studio.CodedWorkflow.Shared.Services.Metadata;

namespace UiPath.Studio.CodedWorkflow.Shared.Interfaces
{
    public interface ICodedWorkflowMetadataProjectEndpoint
    {
        /// <summary>
        /// Returns the latest available metadata information about the current project
        /// </summary>
        Task<CodedWorkflowMetadataDocument> GetAsync();
    }
}
