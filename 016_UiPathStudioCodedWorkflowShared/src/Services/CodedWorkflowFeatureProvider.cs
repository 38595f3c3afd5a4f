/*
 * Reports whether two named coded-workflow features are available, each by passing a fixed feature
 * name to CodedWorkflowsInformation.HasFeature; NoInlining keeps each check a separate call.
 */
using System.Runtime.CompilerServices;
using UiPath.CodedWorkflows.Utils;
using UiPath.Studio.CodedWorkflow.Shared.Interfaces;

namespace UiPath.Studio.CodedWorkflow.Shared.Services
{
    internal class CodedWorkflowFeatureProvider : ICodedWorkflowFeatureProvider
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsLibraryAsServiceV2Available()
        {
            return CodedWorkflowsInformation.HasFeature("LibraryAsServiceV2");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsAsyncInvokeWithAssemblyNameAvailable()
        {
            return CodedWorkflowsInformation.HasFeature("AsyncInvokeWithAssemblyName");
        }

    }
}
