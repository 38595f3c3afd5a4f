/*
 * Builds a GenerateLibraryRequest from the project's mapper units: library name, root and output
 * folders, and each file's namespace and class. It hands the request to FilePathToActivityMapper
 * and stores the generated mapper on the compilation unit.
 */
using UiPath.ActivityCompiler.CompilerV2;

namespace UiPath.ActivityCompiler.CompilerV3
{
    /// <summary>
    /// Writes the code that maps each workflow file of the project to the class compiled from it.
    /// </summary>
    internal class FilePathToActivityMapperGeneratorService : GeneratorService, IFilePathToActivityMapperGeneratorService
    {
        public FilePathToActivityMapperGeneratorService(GeneratorServiceArguments generatorServiceArguments) : base(generatorServiceArguments)
        {
        }

        public void GenerateFilePathToActivityMapper(ref ProjectCompilationUnit projectCompilationUnit)
        {
            var request = new GenerateLibraryRequest
            {
                LibraryName = LibraryName,
                RootPath = CompilationOptions.PathToCompile,
                OutputFolder = CompilationOptions.OutputFolder,
                PathsToClassNames = projectCompilationUnit.MapperUnits.ToDictionary(
                    u => u.AbsoluteFilePath,
                    u => new PathToClassNameEntry(u.ResolvedNamespaceName, u.ClassName),
                    StringComparer.InvariantCultureIgnoreCase),
            };

            projectCompilationUnit.FilePathToActivityMapper = new FilePathToActivityMapper(request).GenerateMapper();
        }
    }
}
