/*
 * Describes one entry-point argument for schema generation. An InOut argument appears in both the
 * input and the output schema.
 */
namespace UiPath.StudioWeb.StudioCommon.SapIntegration;

using System;
using System.Activities;

public sealed record UiPathAutomationArgument(
    string Name,
    Type Type,
    ArgumentDirection Direction,
    bool Required,
    string DefaultValueExpression = null,
    string Description = null);
