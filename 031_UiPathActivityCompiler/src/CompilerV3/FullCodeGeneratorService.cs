/*
 * Generates C# for every workflow marked for compilation. Each workflow builder runs inside the
 * logging manager and is given the file's absolute path, its code settings and one factories
 * object shared across all files. The builder's activity and code are stored on that file's unit.
 * After the loop, the class code the factories accumulated is added once to the project-level code
 * items.
 */
using ActivitiesCompiler;
using System;
using System.Linq;
using UiPath.ActivityCompiler.Logging;
using UiPath.WorkflowProcessor.Common.Logging;

namespace UiPath.ActivityCompiler.CompilerV3
{
    internal class FullCodeGeneratorService : CodeGeneratorService
    {
        public FullCodeGeneratorService(GeneratorServiceArguments generatorServiceArguments) : base(generatorServiceArguments)
        {
        }

        protected override void GenerateCodeInternal(ProjectCompilationUnit projectCompilationUnit, LoggingScope loggingScope)
        {
            // A single instance is shared by every file in the loop, so classes it produces are
            // collected once, after all files are processed.
            var factories = new Factories((Func<string, string>?)null);

            int count = projectCompilationUnit.CompilationUnits.Count;

            for (int i = 0; i < projectCompilationUnit.CompilationUnits.Count; i++)
            {
                var fileCompilationUnit = projectCompilationUnit.CompilationUnits[i];

                // The total count, relative path and index are passed with each file so the
                // logging manager can report per-file progress.
                LoggingManager.ExecuteCodeGenerator(loggingScope, _ =>
                {
                    var codeSettings = GetCodeSettings(fileCompilationUnit);
                    var wb = new WorkflowBuilder(fileCompilationUnit.AbsoluteFilePath, factories, codeSettings, new XamlEvents(codeSettings));
                    fileCompilationUnit.ActivityBuilder = wb.ActivityBuilder;
                    fileCompilationUnit.CodeItems.Add(wb.GetCode().Code);
                }, count, fileCompilationUnit.RelativeFilePath, i);
            }

            foreach (var classCodeItem in factories.GetClassesCode().Select(ci => ci.Code))
            {
                // Keys are fresh GUIDs, so items never collide; the key carries no meaning beyond
                // uniqueness.
                projectCompilationUnit.CodeItems.Add(Guid.NewGuid().ToString(), classCodeItem);
            }
        }
    }
}
