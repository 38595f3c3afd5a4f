/*
 * Generates C# code for each workflow file in parallel, each inside a logging code-generator
 * scope. A WorkflowBuilder reads the unit's XAML with fresh factories, the unit's code settings
 * and XamlEvents hooks. The unit then receives the builder's ActivityBuilder, which later steps
 * such as view-model generation read, and its CodeItems get the workflow code first, then the code
 * of every class the factories produced.
 */
using ActivitiesCompiler;
using UiPath.ActivityCompiler.Logging;
using UiPath.WorkflowProcessor.Common.Logging;

namespace UiPath.ActivityCompiler.CompilerV3
{
    internal class SplitCodeGeneratorService : CodeGeneratorService
    {
        public SplitCodeGeneratorService(GeneratorServiceArguments generatorServiceArguments) : base(generatorServiceArguments)
        {
        }

        protected override void GenerateCodeInternal(ProjectCompilationUnit projectCompilationUnit, LoggingScope loggingScope)
        {
            Parallel.ForEach(projectCompilationUnit.CompilationUnits, (fileCompilationUnit,_,idx) =>
            {
                // The total unit count, the unit's relative path and its loop index are passed to
                // the logging scope along with the generator delegate.
                LoggingManager.ExecuteCodeGenerator(loggingScope, _ =>
                {
                    // A new Factories instance per unit keeps the generated helper classes of one
                    // file out of another file's CodeItems. It also avoids sharing the instance
                    // between parallel iterations.
                    var factories = new ActivitiesCompiler.Factories();
                    var codeSettings = GetCodeSettings(fileCompilationUnit);
                    var workflowBuilder = new WorkflowBuilder(fileCompilationUnit.AbsoluteFilePath, factories, codeSettings, new XamlEvents(codeSettings));

                    fileCompilationUnit.ActivityBuilder = workflowBuilder.ActivityBuilder;
                    fileCompilationUnit.CodeItems.Add(workflowBuilder.GetCode().Code);
                    // Factory classes are read only after GetCode, so they include whatever the
                    // builder registered while producing the workflow code.
                    fileCompilationUnit.CodeItems.AddRange(factories.GetClassesCode().Select(fc => fc.Code));
                }, projectCompilationUnit.CompilationUnits.Count, fileCompilationUnit.RelativeFilePath, (int)idx );
            });
        }
    }
}
