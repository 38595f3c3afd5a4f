using System;
using System.Diagnostics;
using UiPath.ActivityCompiler.Constants;
using UiPath.ActivityCompiler.Properties;
using UiPath.Shared;
using UiPath.WorkflowProcessor.Common.Logging;

namespace UiPath.ActivityCompiler.Logging
{
    internal static class LoggingManager
    {
        public static LoggingScope InternalScope(this LoggingScope parent, LoggingScopeOptions scopeOptions)
        {
            return new LoggingScope(parent, scopeOptions);
        }

        public static LoggingScope ExecuteMain(Action<LoggingScope> action)
        {
            return InternalScope(null,
                new LoggingScopeOptions()).Execute(action);
        }

        /// <summary>
        /// Execute the pre-compile phase
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="action"></param>
        /// <returns></returns>
        public static LoggingScope ExecutePreCompile(this LoggingScope parent, Action<LoggingScope> action)
        {
            return InternalScope(parent, new LoggingScopeOptions
            {
                ScopeWeight = StepsWeights.RunCompiler_PreCompile
            }).Execute(action);
        }

        /// <summary>
        /// Execute the validate arguments phase of the pre-compile process
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="action"></param>
        /// <returns></returns>
        public static LoggingScope ExecuteValidateArguments(this LoggingScope parent, Action<LoggingScope> action)
        {
            return InternalScope(parent, new LoggingScopeOptions
            {
                Category = Categories.Initialization,
                BeginMessage = Resources.Program_ValidateArguments_Validating_arguments_,
                ScopeWeight = StepsWeights.RunCompiler_PreCompile_ValidateArguments
            }).Execute(action);
        }

        /// <summary>
        /// Execute the load dependencies phase of the pre-compile process
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="action"></param>
        /// <returns></returns>
        public static LoggingScope ExecuteLoadDependencies(this LoggingScope parent, Action<LoggingScope> action)
        {
            return InternalScope(parent, new LoggingScopeOptions
            {
                Category = Categories.Initialization,
                BeginMessage = Resources.LoggingManager_ExecuteLoadDependencies_Loading_dependencies_,
                BeginMessageType = TraceEventType.Verbose,

                CompletedMessage = Resources.LoggingManager_ExecuteLoadDependencies_Dependencies_loaded_,
                CompletedMessageType = TraceEventType.Verbose,

                ScopeWeight = StepsWeights.RunCompiler_PreCompile_LoadDependencies
            }).Execute(action);
        }

        /// <summary>
        /// Execute the LoadXmlDependencies phase of the pre-compile process
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="action"></param>
        /// <returns></returns>
        public static LoggingScope ExecuteLoadXamlDependencies(this LoggingScope parent, Action<LoggingScope> action)
        {
            return InternalScope(parent, new LoggingScopeOptions
            {
                Category = Categories.Initialization,
                BeginMessage = Resources.LoggingManager_ExecuteLoadDependencies_Loading_xaml_dependencies_,
                BeginMessageType = TraceEventType.Verbose,

                CompletedMessage = Resources.LoggingManager_ExecuteLoadDependencies_Dependencies_loaded_,
                CompletedMessageType = TraceEventType.Verbose,

                ScopeWeight = StepsWeights.RunCompiler_PreCompile_LoadXamlDependencies
            }).Execute(action);
        }

        /// <summary>
        /// Execute the preprocessing phase (the phase that will load and sort the xaml files)
        /// of the pre-compile process
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="action"></param>
        /// <returns></returns>
        public static LoggingScope ExecuteXamlListBuilder(this LoggingScope parent, Action<LoggingScope> action)
        {
            return InternalScope(parent, new LoggingScopeOptions
            {
                Category = Categories.Preprocessing,
                BeginMessage = Resources.WorkflowInvokeListBuilder_BuildList_Building_workflow_documents_list_,
                CompletedMessage = Resources.LoggingHelper_ExecutePreprocessing_Completed,
                ScopeWeight = StepsWeights.RunCompiler_PreCompile_XamlListBuilder
            }).Execute(action);
        }

        /// <summary>
        /// Execute a single document pre-processing step
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="action"></param>
        /// <param name="file"></param>
        /// <param name="index"></param>
        /// <param name="count"></param>
        /// <returns></returns>
        public static LoggingScope ExecuteXamlDocumentLoader(this LoggingScope parent, Action<LoggingScope> action, string file, int? index, int? count)
        {
            return InternalScope(parent, new LoggingScopeOptions
            {
                Category = Categories.Preprocessing,
                BeginMessage = string.Format(Resources.WorkflowDocumentPreprocessor_Load_Loading_xaml, file),
                CompletedMessage = Resources.WorkflowDocumentPreprocessor_Load_Loading_xaml_completed,
                CompletedMessageType = TraceEventType.Verbose,
                ScopeIndex = index,
                ScopeCount = count
            }).Execute(action);
        }

        /// <summary>
        /// Execute the compiler entire process
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="action"></param>
        /// <returns></returns>
        public static LoggingScope ExecuteCompiler(this LoggingScope parent, Action<LoggingScope> action)
        {
            return InternalScope(parent, new LoggingScopeOptions
            {
                CompletedMessage = Resources.LoggingHelper_ExecuteXamlCompiler_Completed,
                ScopeWeight = StepsWeights.RunCompiler_Compiler
            }).Execute(action);
        }

        /// <summary>
        /// Execute the compiler V2 DocumentsCompiler phase of the compilation process
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="action"></param>
        /// <returns></returns>
        public static LoggingScope ExecuteCompilerV2DocumentsCompiler(this LoggingScope parent, Action<LoggingScope> action)
        {
            return InternalScope(parent, new LoggingScopeOptions
            {
                Category = Categories.Compiler,
                BeginMessage = Resources.LoggingHelper_ExecuteDocumentsCompiler_Started,
                CompletedMessage = Resources.LoggingHelper_ExecuteDocumentsCompiler_Completed,
                ScopeWeight = StepsWeights.RunCompiler_CompilerV2_DocumentsCompiler
            }).Execute(action);
        }

        /// <summary>
        /// Execute compilation a single document compilation process
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="action"></param>
        /// <param name="total"></param>
        /// <param name="documentPath"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        public static LoggingScope ExecuteExpressionsCompiler(this LoggingScope parent, Action<LoggingScope> action, int total, string documentPath, int index)
        {
            return InternalScope(parent, new LoggingScopeOptions
            {
                Category = Categories.Compiler,
                BeginMessage = string.Format(Resources.CompilerV2_Compile_Compiling, index, total, documentPath),
                CompletedMessage = string.Format(Resources.LoggingHelper_ExecuteDocumentExpressionsCompiler_Completed, documentPath),
                CompletedMessageType = TraceEventType.Verbose,
                ScopeIndex = index,
                ScopeCount = total,
                ScopeDocumentFileName = documentPath
            }).Execute(action);
        }

        /// <summary>
        /// Execute compilation a single document compilation process (as C# class)
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="action"></param>
        /// <param name="total"></param>
        /// <param name="documentPath"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        public static LoggingScope ExecuteActivityCompiler(this LoggingScope parent, Action<LoggingScope> action, int total, string documentPath, int index)
        {
            return InternalScope(parent, new LoggingScopeOptions
            {
                Category = Categories.Compiler,
                BeginMessage = string.Format(Resources.CompilerV2_Compile_Compiling_Assembly, index, total, documentPath),
                CompletedMessage = string.Format(Resources.LoggingHelper_ExecuteDocumentCompiler_Completed, documentPath),
                CompletedMessageType = TraceEventType.Verbose,
                ScopeIndex = index,
                ScopeCount = total,
                ScopeDocumentFileName = documentPath
            }).Execute(action);
        }

        /// <summary>
        /// Execute the compiler V2 AssemblyCompiler phase of the compilation process
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="action"></param>
        /// <returns></returns>
        public static LoggingScope ExecuteCompilerV2AssemblyCompiler(this LoggingScope parent, Action<LoggingScope> action)
        {
            return InternalScope(parent, new LoggingScopeOptions
            {
                Category = Categories.Compiler,
                BeginMessage = Resources.LoggingHelper_ExecuteAssemblyCompiler_Started,
                CompletedMessage = Resources.LoggingHelper_ExecuteAssemblyCompiler_Completed,
                ScopeWeight = StepsWeights.RunCompiler_CompilerV2_AssemblyCompiler
            }).Execute(action);
        }

        /// <summary>
        /// Execute the compiler Assembly Writer part of the compilation process
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="action"></param>
        /// <param name="outputFilePath"></param>
        /// <returns></returns>
        public static LoggingScope ExecuteCompilerAssemblyWriter(this LoggingScope parent, Action<LoggingScope> action, string outputFilePath)
        {
            return InternalScope(parent, new LoggingScopeOptions
            {
                Category = Categories.Compiler,
                BeginMessage = string.Format(Resources.LoggingHelper_ExecuteAssemblyWriter_Started, outputFilePath),
                CompletedMessage = string.Format(Resources.LoggingHelper_ExecuteAssemblyWriter_Completed, outputFilePath),
                ScopeWeight = StepsWeights.RunCompiler_CompilerV2_AssemblyWriter
            }).Execute(action);
        }

        /// <summary>
        /// Execute the compiler V3 CodeGenerators part of the compilation process
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="action"></param>
        /// <returns></returns>
        public static LoggingScope ExecuteCodeGenerators(this LoggingScope parent, Action<LoggingScope> action)
        {
            return InternalScope(parent, new LoggingScopeOptions
            {
                Category = Categories.Compiler,
                BeginMessage = Resources.Compiler_V3_CodeGenerators_BeginMessage,
                CompletedMessage = Resources.Compiler_V3_CodeGenerators_CompletedMessage,
                ScopeWeight = StepsWeights.RunCompiler_Compiler_V3_CodeGenerators
            }).Execute(action);
        }

        /// <summary>
        /// Execute the compiler V3 CodeGenerator  single document execution
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="action"></param>
        /// <param name="total"></param>
        /// <param name="documentPath"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        public static LoggingScope ExecuteCodeGenerator(this LoggingScope parent, Action<LoggingScope> action, int total, string documentPath, int index)
        {
            return InternalScope(parent, new LoggingScopeOptions
            {
                Category = Categories.Compiler,
                BeginMessage = string.Format(Resources.Compiler_V3_CodeGenerator_BeginMessage, index + 1, total, documentPath),
                CompletedMessage = string.Format(Resources.Compiler_V3_CodeGenerator_CompletedMessage, index + 1, total, documentPath),
                CompletedMessageType = TraceEventType.Verbose,
                ScopeIndex = index,
                ScopeCount = total
            }).Execute(action);
        }

        /// <summary>
        /// Execute the compiler V3 CompilationGenerators part of the compilation process
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="action"></param>
        /// <returns></returns>
        public static LoggingScope ExecuteCompilationsGenerators(this LoggingScope parent, Action<LoggingScope> action)
        {
            return InternalScope(parent, new LoggingScopeOptions
            {
                Category = Categories.Compiler,
                BeginMessage = Resources.Compiler_V3_CompilationsGenerators_BeginMessage,
                CompletedMessage = Resources.Compiler_V3_CompilationsGenerators_CompletedMessage,
                ScopeWeight = StepsWeights.RunCompiler_Compiler_V3_CompilationsGenerators
            }).Execute(action);
        }

        /// <summary>
        /// Execute the compiler V3 Assembly Writer part of the compilation process
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="action"></param>
        /// <param name="outputFilePath"></param>
        /// <returns></returns>
        public static LoggingScope ExecuteCompilerV3AssemblyWriter(this LoggingScope parent, Action<LoggingScope> action, string outputFilePath)
        {
            return InternalScope(parent, new LoggingScopeOptions
            {
                Category = Categories.Compiler,
                BeginMessage = string.Format(Resources.LoggingHelper_ExecuteAssemblyWriter_Started, outputFilePath),
                CompletedMessage = Resources.LoggingHelper_ExecuteAssemblyWriter_Completed,
                ScopeWeight = StepsWeights.RunCompiler_Compiler_V3_AssemblyWriter
            }).Execute(action);
        }
    }

    internal static class StepsWeights
    {
        public const int RunCompiler_PreCompile = 15;
        public static int RunCompiler_CompilerV2_DocumentsCompiler { get; set; } = 24;
        public static int RunCompiler_CompilerV2_AssemblyCompiler { get; set; } = 75;
        public const int RunCompiler_Compiler = 85;
        public const int RunCompiler_PreCompile_ValidateArguments = 1;
        public const int RunCompiler_PreCompile_LoadDependencies = 44;
        public const int RunCompiler_PreCompile_XamlListBuilder = 50;
        public const int RunCompiler_PreCompile_LoadXamlDependencies = 5;
        public const int RunCompiler_CompilerV2_AssemblyWriter = 1;
        public const int RunCompiler_Compiler_V3_CodeGenerators = 95;
        public const int RunCompiler_Compiler_V3_CompilationsGenerators = 4;
        public const int RunCompiler_Compiler_V3_AssemblyWriter = 1;
    }
}
