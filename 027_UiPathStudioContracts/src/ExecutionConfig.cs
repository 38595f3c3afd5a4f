using UiPath.Executor.Debugger.Api.Models.FlowControl;
using System;
using System.Threading.Tasks;

namespace UiPath.Studio.Contracts
{
    public class ExecutionConfig
    {
        public TriggerType Trigger { get; set; } = TriggerType.File;

        /// <summary>
        /// Gets the instruction where the debugging should be paused,
        /// only used in PausedDebug mode.
        /// </summary>
        public PauseInfo PauseInfo { get; } = new PauseInfo();

        /// <summary>
        /// Gets the project name or the name of the document to be debugged/executed
        /// </summary>
        public string TriggerName { get; set; }

        /// <summary>
        /// Gets the document to be debugged/executed
        /// </summary>
        public IDocument StartDocument { get; set; }

        /// <summary>
        /// Gets the document to be debugged/executed, updated with the redirectedPath if there was a file redirect
        /// </summary>
        public string RedirectedStartDocumentPath { get; set; }

        /// <summary>
        /// Gets the id of the folder to start the execution from
        /// </summary>
        public long? FolderId { get; set; }

        /// <summary>
        /// Gets the path of the folder to start the execution from
        /// </summary>
        public string FolderPath { get; set; }

        /// <summary>
        /// Check whether the config is for Debug or Execution
        /// </summary>
        public bool IsDebugging { get; set; }

        /// <summary>
        /// FlowSample triggers which should be executed by the designer runtime host
        /// </summary>
        public IFlowControlAction[] FlowControlActions { get; set; }

        public static ExecutionConfig CreateForDebug(IDocument document)
        {
            return new ExecutionConfig { StartDocument = document, IsDebugging = true, TriggerName = document?.DisplayName };
        }

        public static ExecutionConfig CreateForPausedDebug(IDocument document)
        {
            var config = CreateForDebug(document);
            config.PauseInfo.OnFirstInstruction = true;
            return config;
        }

        public static ExecutionConfig CreateForRun(IDocument document)
        {
            return new ExecutionConfig { StartDocument = document, IsDebugging = false, TriggerName = document?.DisplayName };
        }

        public void UpdatePauseInfo(string filePath, string instructionId)
        {
            PauseInfo.FilePath = filePath;
            PauseInfo.InstructionId = instructionId;
        }

        public void SetProjectTrigger(IProject project)
        {
            if (project == null)
            {
                return;
            }

            Trigger = TriggerType.Project;
            TriggerName = project.DisplayName;
        }
    }

    public class StartDelayedDebuggingArgs
    {
        public Func<Task<ContinueDelayedDebuggingResult>> ContinueCallback { get; set; }
        public Func<Task> StopCallback { get; set; }
    }

    public class ContinueDelayedDebuggingResult
    {
        public Action<ExecutionConfig> UpdateExecutionConfig { get; set; }

        /// <summary>
        /// Execution flow should be continued if this is true
        /// </summary>
        public bool Success { get; set; }
    }

    public class PauseInfo
    {
        public string FilePath { get; set; }
        public string InstructionId { get; set; }

        /// <summary>
        /// Whether the debugger should be paused on the first instruction to be executed
        /// </summary>
        public bool OnFirstInstruction { get; set; }

        public bool HasValidInstruction => !string.IsNullOrEmpty(FilePath) && !string.IsNullOrEmpty(InstructionId);
    }
}
