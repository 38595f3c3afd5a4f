/*
 * Extends code generation with a method that builds enriched entry point code from options and a
 * list of entry points.
 */
using System.Collections.Generic;
using UiPath.Studio.CodedWorkflow.Shared.Models;

namespace UiPath.Studio.CodedWorkflow.Shared.Interfaces;

public interface IEntrypointGeneratorService : ICodeGeneratorService
{
    IList<string> GenerateEnrichedEntryPoints(GenerateCodeOptions codeOptions, IList<ICodedWorkflowWithEntryPoint> entrypoints);
}
