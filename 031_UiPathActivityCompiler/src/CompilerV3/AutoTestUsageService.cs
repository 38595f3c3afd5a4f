/*
 * Contracts for a builder-style compiler. Each With method takes one generator service and returns
 * the builder, so calls chain, and BuildCompiler yields an ICompilerServiceV3. The generators
 * cover assembly attributes, resources, code, a file-path-to-activity mapper and view models. They
 * work on a ProjectCompilationUnit created from mapper entries and workflows to compile, and a
 * compilations service turns the unit into pairs of a string and MemoryStream.
 */
using System;
using System.Collections.Generic;
using Microsoft.CodeAnalysis;
using UiPath.ActivitiesMetadata;
using UiPath.ActivityCompiler.CompilerV2;
using UiPath.ActivityCompiler.Utils;
using UiPath.WorkflowProcessor.Common.Interfaces;

namespace UiPath.ActivityCompiler.CompilerV3
{
    internal interface IAssemblyAttributesGeneratorService
    {
        /// <summary>
        /// The unit is passed by ref, so an implementation can change or replace the caller's
        /// value.
        /// </summary>
        void GenerateAssemblyAttributes(ref ProjectCompilationUnit projectCompilationUnit);
    }

    internal interface IAssemblyResourcesGeneratorService
    {
        void GenerateAssemblyResources(ref ProjectCompilationUnit projectCompilationUnit);
    }

    internal interface IBuildableCompilerService
    {
        IBuildableCompilerService WithAssemblyAttributesGenerator(
            IAssemblyAttributesGeneratorService assemblyAttributesGeneratorService);

        IBuildableCompilerService WithAssemblyResourcesGenerator(
            IAssemblyResourcesGeneratorService assemblyResourcesGeneratorService);

        IBuildableCompilerService WithCodeGenerator(ICodeGeneratorService codeGeneratorService);

        IBuildableCompilerService WithCompilationsGeneratorService(
            ICompilationsGeneratorService compilationsGeneratorService);

        IBuildableCompilerService WithFilePathToActivityMapperGeneratorService(
            IFilePathToActivityMapperGeneratorService filePathToActivityMapperGeneratorService);

        IBuildableCompilerService WithProjectCompilationUnitGeneratorService(
            IProjectCompilationUnitGeneratorService projectCompilationUnitGeneratorService);

        IBuildableCompilerService WithViewModelsGeneratorService(
            IViewModelsGeneratorService viewModelsGeneratorService);

        /// <summary>
        /// Ends the chain and returns the compiler built from the services supplied so far.
        /// </summary>
        ICompilerServiceV3 BuildCompiler();
    }

    internal interface ICodeGeneratorService
    {
        void GenerateCode(ref ProjectCompilationUnit projectCompilationUnit);
    }

    internal interface ICompilationsGeneratorService
    {
        /// <summary>
        /// Takes the unit by value, unlike the ref generators, and returns the output pairs
        /// instead.
        /// </summary>
        IEnumerable<Tuple<string, System.IO.MemoryStream>> GenerateCompilations(
            ProjectCompilationUnit projectCompilationUnit);
    }

    internal interface IFilePathToActivityMapperGeneratorService
    {
        void GenerateFilePathToActivityMapper(ref ProjectCompilationUnit projectCompilationUnit);
    }

    internal interface IProjectCompilationUnitGeneratorService
    {
        /// <summary>
        /// The two workflow sets are passed separately, as mapper entries and as workflows to
        /// compile.
        /// </summary>
        ProjectCompilationUnit GenerateProjectCompilationUnit
        (
            IEnumerable<IWorkflowDocument> mapperEntries,
            IEnumerable<IWorkflowDocument> workflowsToCompile);
    }

    internal interface IViewModelsGeneratorService
    {
        void GenerateViewModels(ref ProjectCompilationUnit projectCompilationUnit);
    }
}
