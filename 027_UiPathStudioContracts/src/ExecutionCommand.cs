/*
 * Commands to start, step, pause, resume, stop or restart runs and debug sessions, and to manage
 * breakpoints.
 */
namespace UiPath.Studio.Contracts
{
    public enum ExecutionCommand
    {
        StartDebugging,
        StartDelayedDebugging,
        StartExecution,
        Break,
        Continue,
        Resume,
        ContinueRetry,
        ContinueIgnore,
        StepInto,
        StepOver,
        StepOut,
        Stop,
        ToggleBreakpoint,
        ShowBreakpointsPanel,
        RestartFromTop
    }
}
