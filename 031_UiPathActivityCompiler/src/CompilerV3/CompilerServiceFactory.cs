/*
 * Builds a compiler service for a requested compiler type by attaching a different set of
 * generator services to one shared pipeline class. Each generator gets the same arguments, which
 * carry the compilation dependencies and the logging scope. On Compile, the pipeline builds a
 * project compilation unit from the mapper entries and the workflows to compile. It then passes
 * that unit through each attached generator in a fixed order before handing it to the compilations
 * generator, which produces named assembly streams. GenerateSources runs only the code and mapper
 * steps and returns source text instead.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.CodeAnalysis;
using UiPath.WorkflowProcessor.Common.Interfaces;
using UiPath.WorkflowProcessor.Common.Logging;
using UiPath.WorkflowProcessor.Common.Utils;

namespace UiPath.ActivityCompiler.CompilerV3
{
    internal class CompilerServiceFactory
    {
        /// <summary>
        /// Runs once, before the first use of the factory, so the Workflow Foundation related
        /// assemblies are loaded before any service is built.
        /// </summary>
        static CompilerServiceFactory()
        {
            AssemblyUtils.LoadWorkflowFoundationRelatedAssemblies();
        }

        /// <summary>
        /// Each call builds a new service and a new argument object, so two services built here
        /// share no generator instances.
        /// </summary>
        public static ICompilerServiceV3 BuildCompilerService(
            CompilerType compilerType,
            CompilationDependencies compilerOptions,
            LoggingScope loggingScope)
        {
            var generatorServiceArguments = new GeneratorServiceArguments(compilerOptions, loggingScope);

            // The steps each type wires in: Split gets attributes, code, compilations, mapper and
            // project unit. Full adds resources and view models to that set. CodedWorkflows gets
            // attributes, code and compilations only. CodedWorkflowsApi gets code and mapper only.
            // Any other enum value throws an InvalidOperationException whose message is the
            // parameter name.
            return compilerType switch
            {
                CompilerType.Split => new CompilerService(
                    generatorServiceArguments,
                    compilerOptions.MapperEntries,
                    compilerOptions.WorkflowsToCompile)
                    .WithAssemblyAttributesGenerator(new SplitAssemblyAttributesGeneratorService(generatorServiceArguments))
                    .WithCodeGenerator(new SplitCodeGeneratorService(generatorServiceArguments))
                    .WithCompilationsGeneratorService(new SplitCompilationsGeneratorService(generatorServiceArguments))
                    .WithFilePathToActivityMapperGeneratorService(new FilePathToActivityMapperGeneratorService(generatorServiceArguments))
                    .WithProjectCompilationUnitGeneratorService(new ProjectCompilationUnitGeneratorService(generatorServiceArguments))
                    .BuildCompiler(),
                CompilerType.Full => new CompilerService(
                    generatorServiceArguments,
                    compilerOptions.MapperEntries,
                    compilerOptions.WorkflowsToCompile)
                    .WithAssemblyAttributesGenerator(new FullAssemblyAttributesGeneratorService(generatorServiceArguments))
                    .WithAssemblyResourcesGenerator(new FullAssemblyResourcesGeneratorService(generatorServiceArguments))
                    .WithCodeGenerator(new FullCodeGeneratorService(generatorServiceArguments))
                    .WithCompilationsGeneratorService(new FullCompilationsGeneratorService(generatorServiceArguments))
                    .WithFilePathToActivityMapperGeneratorService(new FilePathToActivityMapperGeneratorService(generatorServiceArguments))
                    .WithProjectCompilationUnitGeneratorService(new ProjectCompilationUnitGeneratorService(generatorServiceArguments))
                    .WithViewModelsGeneratorService(new ViewModelsGeneratorService(generatorServiceArguments))
                    .BuildCompiler(),
                CompilerType.CodedWorkflows => new CompilerService(
                    generatorServiceArguments,
                    compilerOptions.MapperEntries,
                    compilerOptions.WorkflowsToCompile)
                    .WithAssemblyAttributesGenerator(new CodedWorkflowsAssemblyAttributesGeneratorService(generatorServiceArguments))
                    .WithCodeGenerator(new CodedWorkflowsCodeGeneratorService(generatorServiceArguments))
                    .WithCompilationsGeneratorService(new CodedWorkflowsCompilationsGeneratorService(generatorServiceArguments))
                    .BuildCompiler(),
                CompilerType.CodedWorkflowsApi => new CompilerService(
                    generatorServiceArguments,
                    compilerOptions.MapperEntries,
                    compilerOptions.WorkflowsToCompile)
                    .WithCodeGenerator(new CodedWorkflowsApiCodeGeneratorService(generatorServiceArguments))
                    .WithFilePathToActivityMapperGeneratorService(new FilePathToActivityMapperGeneratorService(generatorServiceArguments))
                    .BuildCompiler(),
                _ => throw new InvalidOperationException(nameof(compilerType))
            };
        }

        /// <summary>
        /// Pipeline object configured through the fluent With methods, each of which stores one
        /// generator and returns this same instance. BuildCompiler therefore only changes the
        /// static type the caller sees.
        /// </summary>
        private sealed class CompilerService : GeneratorService, IBuildableCompilerService, ICompilerServiceV3
        {
            /// <summary>
            /// Input documents are kept as the enumerables given and are passed to the project unit
            /// generator on every Compile or GenerateSources call.
            /// </summary>
            private readonly IEnumerable<IWorkflowDocument> _mapperEntries;
            private readonly IEnumerable<IWorkflowDocument> _workflowsToCompile;
#pragma warning disable IDE0052
            private IAssemblyAttributesGeneratorService? _assemblyAttributesGeneratorService;
            private IAssemblyResourcesGeneratorService? _assemblyResourcesGeneratorService;
            private ICodeGeneratorService? _codeGeneratorService;
#pragma warning restore IDE0052
            private ICompilationsGeneratorService? _compilationsGeneratorService;
            private IFilePathToActivityMapperGeneratorService? _filePathToActivityMapperGeneratorService;
            private IProjectCompilationUnitGeneratorService? _projectCompilationUnitGeneratorService;
            private IViewModelsGeneratorService _viewModelsGeneratorService;

            internal CompilerService(
                GeneratorServiceArguments generatorServiceArguments,
                IEnumerable<IWorkflowDocument> mapperEntries,
                IEnumerable<IWorkflowDocument> workflowsToCompile) : base(generatorServiceArguments)
            {
                // A default project unit generator is created here, so types that never call
                // WithProjectCompilationUnitGeneratorService still have one. A later With call
                // replaces it.
                _projectCompilationUnitGeneratorService = new ProjectCompilationUnitGeneratorService(generatorServiceArguments);
                _mapperEntries = mapperEntries;
                _workflowsToCompile = workflowsToCompile;
            }

            public ICompilerServiceV3 BuildCompiler() => this;

            /// <summary>
            /// Order matters: code must exist before the attribute, mapper and view model steps add
            /// to the same unit. Any step whose generator was not attached is skipped by the
            /// null-conditional call. Every step receives the unit by ref, so a generator may
            /// replace it.
            /// </summary>
            public IEnumerable<Tuple<string, MemoryStream>> Compile()
            {
                var projectCompilationUnit = _projectCompilationUnitGeneratorService!.GenerateProjectCompilationUnit(_mapperEntries, _workflowsToCompile);

                _codeGeneratorService?.GenerateCode(ref projectCompilationUnit);
                _assemblyResourcesGeneratorService?.GenerateAssemblyResources(ref projectCompilationUnit);

                _assemblyAttributesGeneratorService?.GenerateAssemblyAttributes(ref projectCompilationUnit);
                _filePathToActivityMapperGeneratorService?.GenerateFilePathToActivityMapper(ref projectCompilationUnit);
                _viewModelsGeneratorService?.GenerateViewModels(ref projectCompilationUnit);

                // Only this final step returns output: pairs of a name and an in-memory stream,
                // one per produced assembly.
                return _compilationsGeneratorService!.GenerateCompilations(projectCompilationUnit);
            }

            /// <summary>
            /// Produces source text instead of assemblies. The result holds one entry per
            /// project-level code item, keyed as stored, followed by a final
            /// "MapFilePathToActivity.cs" entry.
            /// </summary>
            public IEnumerable<Tuple<string, string>> GenerateSources()
            {
                var result = new List<Tuple<string, string>>();

                var projectCompilationUnit = _projectCompilationUnitGeneratorService!.GenerateProjectCompilationUnit(_mapperEntries, _workflowsToCompile);

                _codeGeneratorService?.GenerateCode(ref projectCompilationUnit);
                _filePathToActivityMapperGeneratorService?.GenerateFilePathToActivityMapper(ref projectCompilationUnit);

                result.AddRange(projectCompilationUnit.CodeItems.Select(p => Tuple.Create(p.Key, p.Value)));
                // The mapper entry is always added. It holds an empty string when no mapper
                // generator ran or when it produced nothing.
                result.Add(Tuple.Create("MapFilePathToActivity.cs", projectCompilationUnit.FilePathToActivityMapper ?? string.Empty));

                return result;
            }

            /// <summary>
            /// Each With method overwrites any earlier value for its slot, so the last call wins.
            /// </summary>
            public IBuildableCompilerService WithAssemblyAttributesGenerator(
                IAssemblyAttributesGeneratorService assemblyAttributesGeneratorService)
            {
                _assemblyAttributesGeneratorService = assemblyAttributesGeneratorService;

                return this;
            }

            public IBuildableCompilerService WithAssemblyResourcesGenerator(
                IAssemblyResourcesGeneratorService assemblyResourcesGeneratorService)
            {
                _assemblyResourcesGeneratorService = assemblyResourcesGeneratorService;

                return this;
            }

            public IBuildableCompilerService WithCodeGenerator(
                ICodeGeneratorService codeGeneratorService)
            {
                _codeGeneratorService = codeGeneratorService;

                return this;
            }

            public IBuildableCompilerService WithCompilationsGeneratorService(
                ICompilationsGeneratorService compilationsGeneratorService)
            {
                _compilationsGeneratorService = compilationsGeneratorService;

                return this;
            }

            public IBuildableCompilerService WithFilePathToActivityMapperGeneratorService(
                IFilePathToActivityMapperGeneratorService filePathToActivityMapperGeneratorService)
            {
                _filePathToActivityMapperGeneratorService = filePathToActivityMapperGeneratorService;

                return this;
            }

            public IBuildableCompilerService WithProjectCompilationUnitGeneratorService(
                IProjectCompilationUnitGeneratorService projectCompilationUnitGeneratorService)
            {
                _projectCompilationUnitGeneratorService = projectCompilationUnitGeneratorService;

                return this;
            }

            public IBuildableCompilerService WithViewModelsGeneratorService(IViewModelsGeneratorService viewModelsGeneratorService)
            {
                _viewModelsGeneratorService = viewModelsGeneratorService;
                return this;
            }
        }
    }
}
