/*
 * Runs work inside nested logging scopes, with one helper for each processing stage. Each helper
 * builds a LoggingScope under the given parent and sets options for that stage: category, begin
 * and completed messages, their trace levels, a weight, and for per-document steps an index and
 * count. It then passes the action to Execute and returns whatever Execute returns. ExecuteMain
 * creates the root scope with no parent and empty options. The other helpers are extension
 * methods, so a caller can chain them from the scope its action receives.
 */
using System;
using System.Diagnostics;
using UiPath.ActivityPreprocessor.Properties;
using UiPath.WorkflowProcessor.Common.Logging;

namespace UiPath.ActivityPreprocessor.Logging
{
    static class LoggingManager
    {
        /// <summary>
        /// All scopes in this class are created here; a null parent, as ExecuteMain passes, makes a
        /// scope with no parent.
        /// </summary>
        public static LoggingScope InternalScope(this LoggingScope parent, LoggingScopeOptions scopeOptions)
        {
            return new LoggingScope(parent, scopeOptions);
        }

        public static LoggingScope ExecuteMain(Action<LoggingScope> action)
        {
            return InternalScope(null, new LoggingScopeOptions
            {
            }).Execute(action);
        }

        /// <summary>
        /// Weight 100 is the sum of the load step (15) and the XAML generation step (85) below.
        /// </summary>
        public static LoggingScope ExecutePreprocessor(this LoggingScope parent, Action<LoggingScope> action)
        {
            return InternalScope(parent, new LoggingScopeOptions
            {
                ScopeWeight = StepsWeights.RunPreProcessor
            }).Execute(action);
        }

        public static LoggingScope ExecuteLoadStep(this LoggingScope parent, Action<LoggingScope> action)
        {
            return InternalScope(parent, new LoggingScopeOptions
            {
                ScopeWeight = StepsWeights.RunPreProcessor_XamlLoad
            }).Execute(action);
        }

        public static LoggingScope ExecuteGenerateXamlStep(this LoggingScope parent, Action<LoggingScope> action)
        {
            return InternalScope(parent, new LoggingScopeOptions
            {
                ScopeWeight = StepsWeights.RunPreProcessor_XamlGenerator
            }).Execute(action);
        }

        /// <summary>
        /// Weight 0 and no category or messages, so this scope adds no text of its own; any text
        /// comes from scopes nested inside the action, such as ExecuteCodeGenerator.
        /// </summary>
        public static LoggingScope ExecuteGenerateCodeStep(this LoggingScope parent, Action<LoggingScope> action)
        {
            return InternalScope(parent, new LoggingScopeOptions
            {
                ScopeWeight = StepsWeights.RunPreProcessor_CodeGenerator
            }).Execute(action);
        }

        /// <summary>
        /// Both messages are logged at Verbose; the weight is 5, the same as the two loading
        /// helpers that follow.
        /// </summary>
        public static LoggingScope ExecuteLoadProjectDependencies(this LoggingScope parent, Action<LoggingScope> action)
        {
            return InternalScope(parent, new LoggingScopeOptions
            {
                Category = Categories.Initialization,
                BeginMessage = Resources.LoggingManager_ExecuteLoadDependencies_Loading_project_dependencies_,
                BeginMessageType = TraceEventType.Verbose,
                CompletedMessage = Resources.LoggingManager_ExecuteLoadDependencies_Dependencies_loaded_,
                CompletedMessageType = TraceEventType.Verbose,
                ScopeWeight = StepsWeights.RunPreprocessor_XamlLoad_LoadProjectDeps
            }).Execute(action);
        }

        public static LoggingScope ExecuteLoadWorkflowDependencies(this LoggingScope parent, Action<LoggingScope> action)
        {
            return InternalScope(parent, new LoggingScopeOptions
            {
                Category = Categories.Preprocessing,
                BeginMessage = Resources.LoggingManager_ExecuteXamlLoadDependencies_Dependencies_loaded_,
                BeginMessageType = TraceEventType.Verbose,
                CompletedMessage = Resources.LoggingManager_ExecuteXamlLoadDependencies_Dependencies_loaded_,
                CompletedMessageType = TraceEventType.Verbose,
                ScopeWeight = StepsWeights.RunPreprocessor_XamlLoad_LoadWorkflowDeps
            }).Execute(action);
        }

        /// <summary>
        /// Only the messages are set here, so their trace levels stay at whatever
        /// LoggingScopeOptions defaults to.
        /// </summary>
        public static LoggingScope ExecuteLoadWorkflows(this LoggingScope parent, Action<LoggingScope> action)
        {
            return InternalScope(parent, new LoggingScopeOptions
            {
                Category = Categories.Preprocessing,
                BeginMessage = Resources.LoggingManager_ParsingWorkflowDocuments_Begin,
                CompletedMessage = Resources.LoggingManager_ParsingWorkflowDocuments_Completed,
                ScopeWeight = StepsWeights.RunPreprocessor_XamlLoad_LoadWorkflows,
            }).Execute(action);
        }

        /// <summary>
        /// The parameters come in the order total, path, index, but the begin message is formatted
        /// with index, total, documentPath; for example, index 3, total 10 and path A.xaml fill the
        /// placeholders with 3, 10, A.xaml in that order. index and total also become ScopeIndex
        /// and ScopeCount, and no weight is set.
        /// </summary>
        public static LoggingScope ExecuteTemplateGenerator(this LoggingScope parent, Action<LoggingScope> action, int total, string documentPath, string generatedDocumentPath, int index)
        {
            return InternalScope(parent, new LoggingScopeOptions
            {
                Category = Categories.TemplateMerge,
                BeginMessage = string.Format(Resources.LoggingManager_ExecuteTemplateGeneration_Begin, index, total, documentPath),
                CompletedMessage = string.Format(Resources.LoggingManager_ExecuteTemplateGeneration_Completed, documentPath, generatedDocumentPath),
                CompletedMessageType = TraceEventType.Verbose,
                ScopeIndex = index,
                ScopeCount = total
            }).Execute(action);
        }

        /// <summary>
        /// Same pattern as ExecuteTemplateGenerator, but there is no generated path, so the
        /// completed message names only documentPath.
        /// </summary>
        public static LoggingScope ExecuteCodeGenerator(this LoggingScope parent, Action<LoggingScope> action, int total, string documentPath, int index)
        {
            return InternalScope(parent, new LoggingScopeOptions
            {
                Category = Categories.GenerateCode,
                BeginMessage = string.Format(Resources.LoggingManager_ExecuteCodeFileGeneration_Begin, index, total, documentPath),
                CompletedMessage = string.Format(Resources.LoggingManager_ExecuteCodeFileGeneration_Completed, documentPath),
                CompletedMessageType = TraceEventType.Verbose,
                ScopeIndex = index,
                ScopeCount = total
            }).Execute(action);
        }
    }
}
