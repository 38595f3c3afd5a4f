using System.IO;
using UiPath.ActivityCompiler.Logging;
using UiPath.ActivityCompiler.Utils;
using UiPath.WorkflowProcessor.Common.Logging;

namespace UiPath.ActivityCompiler.CompilerV3
{
    /// <summary>
    /// Turns the project's compilation units into C# code, inside the compiler's code generators
    /// logging scope.
    /// </summary>
    internal abstract class CodeGeneratorService : GeneratorService, ICodeGeneratorService
    {
        protected CodeGeneratorService(GeneratorServiceArguments generatorServiceArguments) : base(generatorServiceArguments)
        {
        }

        public void GenerateCode(ref ProjectCompilationUnit projectCompilationUnit)
        {
            var unit = projectCompilationUnit;
            _loggingScope.ExecuteCodeGenerators(scope => GenerateCodeInternal(unit, scope));
        }

        protected abstract void GenerateCodeInternal(ProjectCompilationUnit projectCompilationUnit, LoggingScope loggingScope);

        /// <summary>
        /// The class is generated in the unit's resolved namespace, so two workflows of one class
        /// name in clashing namespaces stay apart.
        /// </summary>
        protected ActivitiesCompiler.CodeSettings GetCodeSettings(IFileCompilationUnit fileCompilationUnit)
        {
            var settings = new ActivitiesCompiler.CodeSettings(fileCompilationUnit.ClassName)
            {
                AssemblyName = LibraryName,
                Attributes = new ActivitiesCompiler.Attributes
                {
                    BrowsableAttribute = fileCompilationUnit.IsPublic,
                    CategoryAttribute = fileCompilationUnit.Category,
                    DisplayNameAttribute = Path.GetFileNameWithoutExtension(fileCompilationUnit.RelativeFilePath),
                },
                NamespaceName = fileCompilationUnit.ResolvedNamespaceName,
            };

            if (CompilationOptions.NeedsCurrentWorkingDirectoryResolve)
            {
                settings.ContentFolderRelativePath = CompilerUtils.BuildContentRelativePathStatement(CompilationOptions.ContentFolderRelativePath);
            }

            return settings;
        }
    }
}
