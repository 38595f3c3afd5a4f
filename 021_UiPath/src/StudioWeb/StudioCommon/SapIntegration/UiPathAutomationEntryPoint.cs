/*
 * One entry point of an automation: its id, name, type and arguments.
 */
namespace UiPath.StudioWeb.StudioCommon.SapIntegration;

using System.Collections.Generic;

public sealed record UiPathAutomationEntryPoint(
    string Id,
    string Name,
    string Type,
    IReadOnlyCollection<UiPathAutomationArgument> Arguments);
