/*
 * Reports whether two optional coded workflow features can be used.
 */
namespace UiPath.Studio.CodedWorkflow.Shared.Interfaces
{
    public interface ICodedWorkflowFeatureProvider
    {
        bool IsLibraryAsServiceV2Available();

        bool IsAsyncInvokeWithAssemblyNameAvailable();
    }
}
