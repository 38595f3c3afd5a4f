/*
 * The entry points of an automation, together with the expression language its expressions use.
 */
namespace UiPath.StudioWeb.StudioCommon.SapIntegration;

using System.Collections.Generic;
using UiPath.StudioCommon.Expressions;

public sealed record UiPathAutomation(
    IReadOnlyCollection<UiPathAutomationEntryPoint> EntryPoints,
    ExpressionLanguage ExpressionLanguage);
