/*
 * Builds a coded-workflow discovery service from nothing but a file system. One SyntaxTreeCache,
 * built on the file service, goes both to the file-system provider and, through the lambda, to the
 * discovery service, so the two share it.
 */
using System.IO.Abstractions;

using UiPath.Studio.CodedWorkflow.Shared.Interfaces;
using UiPath.Studio.CodedWorkflow.Shared.Services;

namespace UiPath.Studio.CodedWorkflow.Shared
{
    public static class CodedWorkflowSharedFactory
    {
        public static ICodedWorkflowDiscoveryService CreateStandaloneCodedWorkflowDiscoveryService(IFileSystem fs)
        {
            CodedWorkflowFileService cwService = new(fs);
            SyntaxTreeCache cwSyntaxTreeCache = new(fs, cwService);
            return new CodedWorkflowDiscoveryService(
                                                        fs,
                                                        new FileSystemProviderService(fs, cwSyntaxTreeCache),
                                                        () => cwSyntaxTreeCache);
        }
    }
}
