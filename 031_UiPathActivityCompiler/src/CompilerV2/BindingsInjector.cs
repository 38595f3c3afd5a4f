/*
 * Adds a string input argument to a workflow's ActivityBuilder for each binding recorded against
 * its relative path, before parsing. The post-parse step returns the syntax tree as given, so only
 * the builder changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.CodeAnalysis;
using System.Activities;
using UiPath.ActivityCompiler.Bindings.Interfaces;
using UiPath.ActivityCompiler.Bindings.Models;

namespace UiPath.ActivityCompiler.CompilerV2;

internal class BindingsInjector : IBindingsInjector
{
    private readonly IReadOnlyCollection<WorkflowBindings> _workflowBindings;

    public BindingsInjector(IReadOnlyCollection<WorkflowBindings> workflowBindings)
    {
        _workflowBindings = workflowBindings;
    }

    public void ApplyPreParse(string wfRelativePath, ActivityBuilder activityBuilder)
    {
        // Paths match by exact, case-sensitive equality, and the bindings of several records with
        // the same path are merged.
        var bindings = _workflowBindings.Where(r => r.RelativePath == wfRelativePath).SelectMany(b => b.Bindings);

        foreach (var bindingsGroup in bindings.GroupBy(b => b.ActivityId))
        {
            // The counter restarts for each activity, so its properties become Property0,
            // Property1 and so on.
            int i = 0;
            foreach (var binding in bindingsGroup)
            {
                // A ConnectionId binding is named Connection and does not advance the counter.
                var propName = binding.PropertyName switch
                {
                    "ConnectionId" => "Connection",
                    _ => "Property" + i++
                };
                var activityId = bindingsGroup.Key;

                // Backticks and dots become underscores, so activity id A.b`1 gives
                // A_b_1_Property0.
                activityBuilder.Properties.Add(new DynamicActivityProperty
                {
                    Name = $"{activityId}_{propName}".Replace('`', '_')
                        .Replace('.', '_'),
                    Type = typeof(InArgument<string>),
                    Value = new InArgument<string>(binding.DefaultValue)
                });
            }
        }
    }

    public SyntaxTree ApplyPostParse(string wfRelativePath, SyntaxTree activitySyntaxTree)
    {
        return activitySyntaxTree;
    }
}
