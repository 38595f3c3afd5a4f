/*
 * Generates C# API source for every workflow file in a project, then source for the factory
 * classes those workflows build up. A single Factories instance is shared by every
 * WorkflowBuilder, so factory code is read only after all units are processed. Each result is
 * stored in the project's CodeItems under a derived name.
 */
using System;
using System.Linq;
using UiPath.ActivityCompiler.Logging;
using UiPath.WorkflowProcessor.Common.Logging;

namespace UiPath.ActivityCompiler.CompilerV3
{
    internal class CodedWorkflowsApiCodeGeneratorService : CodeGeneratorService
    {
        public CodedWorkflowsApiCodeGeneratorService(GeneratorServiceArguments generatorServiceArguments) : base(generatorServiceArguments)
        {
        }

        protected override void GenerateCodeInternal(ProjectCompilationUnit projectCompilationUnit, LoggingScope loggingScope)
        {
            var factories = new ActivitiesCompiler.Factories(null);
            var allCount = projectCompilationUnit.CompilationUnits.Count;
            // Pairs each unit with its zero-based index so logging can report its position out of
            // allCount.
            var xamlItems = projectCompilationUnit.CompilationUnits.Select((fileCompilationUnit, idx) => (fileCompilationUnit, idx));

            foreach (var (fileCompilationUnit, idx) in xamlItems)
            {
                LoggingManager.ExecuteCodeGenerator(loggingScope, _ =>
                {
                    var codeSettings = GetCodeSettings(fileCompilationUnit);
                    var code = new ActivitiesCompiler.WorkflowBuilder(fileCompilationUnit.AbsoluteFilePath, factories, codeSettings, new XamlEvents(codeSettings)).GetCode().Code;

                    // A unit whose class is Main is stored as Main_Api.
                    projectCompilationUnit.CodeItems.Add($"{fileCompilationUnit.ClassName}_Api", code);
                }, allCount, fileCompilationUnit.RelativeFilePath, idx);
            }

            var factoriesItems = factories.GetClassesCode().Select(ci => (ci.Name.ToString(), ci.Code));

            foreach (var (name, code) in factoriesItems)
            {
                // Dots are stripped and four hex characters of a fresh GUID appended, so A.B
                // becomes AB_Factory_ plus four random characters, differing on each run.
                projectCompilationUnit.CodeItems.Add($"{name.Replace(".", "")}_Factory_{Guid.NewGuid().ToString("N").Substring(0, 4)}", code);
            }
        }
    }
}
