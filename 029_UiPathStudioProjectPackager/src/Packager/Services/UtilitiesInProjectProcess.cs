/*
 * Reads argument lists from workflow files or code documents. Each list is enriched with extra
 * details from a sibling file named after the source path plus ".json". The semantic type provider
 * is held as a factory, which is invoked on each code-document call, not at construction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using UiPath.Studio.CodedWorkflow.Shared.Interfaces;
using UiPath.Studio.Plugin.Workflow.Contracts.Services;
using UiPath.Studio.Plugin.Workflow.Contracts.WorkflowHandling;
using UiPath.Studio.Plugin.Workflow.Shared.Utilities;
using UiPath.WorkflowProcessor.Common.Utils;

namespace UiPath.Studio.ProjectPackager.Packager.Services
{
    public sealed class UtilitiesInProjectProcess : IUtilitiesInProjectProcess
    {
        private readonly Func<ISemanticTypeProvider> _semanticTypeProvider;

        public UtilitiesInProjectProcess(Func<ISemanticTypeProvider> semanticTypeProvider)
        {
            _semanticTypeProvider = semanticTypeProvider;
        }

        public Task<IReadOnlyCollection<WorkflowArgumentInfo>> GetWorkflowArguments(string filename, bool useFastRead = true)
        {
            // useFastRead defaults to true and selects the fast extractor. Both extractors run
            // synchronously, so the finished list is wrapped with Task.FromResult.
            var arguments = (useFastRead ? WorkflowContentExtractor.GetWorkflowArgumentsFast(filename) : WorkflowContentExtractor.GetWorkflowArguments(filename))
                .Select(w => w.SerializableInfo)
                .ToList();

            // For Main.xaml, the extra details are read from Main.xaml.json.
            return Task.FromResult<IReadOnlyCollection<WorkflowArgumentInfo>>(WorkflowInformationHelper.GetAdditionalInfoFromJson(arguments, filename + ".json").ToList());
        }

        public async Task<IReadOnlyCollection<WorkflowArgumentInfo>> GetArgumentsFromCodeDocument(string codeDocumentPath)
        {
            // Only this path awaits, because parsing with semantic info is asynchronous; the
            // result then follows the same JSON enrichment.
            var arguments = WorkflowInformationHelper.GetAdditionalInfoFromJson((await CodeArgumentParseUtil.GetArgumentsFromCodeDocumentWithSemanticInfo(codeDocumentPath, _semanticTypeProvider()))
                              .Select(x => x.SerializableInfo), codeDocumentPath + ".json")
                         .ToList();

            return arguments;
        }
    }
}
