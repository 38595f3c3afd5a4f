/*
 * Carries debugger settings: flow-control actions, client process id, serialization format and a
 * global variables assembly.
 */
using UiPath.Executor.Debugger.Api.Models.FlowControl;
using UiPath.Service.Api.Service.Models;
using UiPath.Shared;

namespace UiPath.Service.Api.Debugger;

public sealed class DebugOptions
{
    public JsonValue<IFlowControlAction[]> FlowControlActions { get; set; }
    public int ClientPid { get; set; }
    public SerializationFormat SerializationFormat { get; set; }
    /// <summary>
    /// Returns a fresh instance with every property at its default, so none of these settings reach
    /// the child.
    /// </summary>
    public DebugOptions ForChildExecutor() => new();

    public string GlobalVariablesAssembly { get; set; }
}
