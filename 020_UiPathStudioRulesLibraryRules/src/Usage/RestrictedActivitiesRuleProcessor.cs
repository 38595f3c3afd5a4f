/*
 * Decides for each activity node whether its type breaks an activity restriction, and records an
 * ActivityMessage when it does. ProcessNode compares node.Type, cut with SubstringBefore(','),
 * against the configured type patterns. The two subclasses flip the test: the prohibited processor
 * flags a type matching any pattern, and the allowed processor flags a type matching none.
 * Messages pile up in RuleBreakingActivities across every ProcessNode call on one instance.
 */
using System;
using System.Collections.Generic;
using List = System.Collections.Generic.List<UiPath.Studio.Activities.Api.Analyzer.Rules.InspectionMessage>;
using System.Linq;
using UiPath.Studio.Activities.Api.Analyzer.Rules;
using UiPath.Studio.Analyzer.Models;
using UiPath.Studio.RulesLibrary.LocalizationResources;
using UiPath.Studio.RulesLibrary.Rules.Extensions;
using UiPath.Studio.RulesLibrary.Rules.Utils;
using UiPath.Studio.Shared;

namespace UiPath.Studio.RulesLibrary.Rules.Usage;

internal abstract class RestrictedActivitiesProcessor
{
    protected readonly IEnumerable<string> _restrictedActivityTypes;
    private readonly string _filePath;
    public List RuleBreakingActivities { get; set; } = new();

    protected RestrictedActivitiesProcessor(string filePath, IEnumerable<string> restrictedActivityTypes)
    {
        _restrictedActivityTypes = restrictedActivityTypes;
        _filePath = filePath;
    }

    public void ProcessNode(IActivityModel node)
    {
        var nodeType = node.Type.SubstringBefore(',');

        if (NodeBreaksRule(nodeType))
        {
            // The format gets the display name, the cut type name and the file path given to the
            // constructor, in that order.
            RuleBreakingActivities.Add(new ActivityMessage
            {
                Message = string.Format(Strings.ST_USG_026_ErrorFormat, node.DisplayName, nodeType, _filePath),
                ActivityId = node.GetActivityId(),
                ActivityDisplayName = node.DisplayName
            });
        }
    }

    protected abstract bool NodeBreaksRule(string nodeType);
}

internal sealed class ProhibitedActivitiesProcessor : RestrictedActivitiesProcessor
{
    public ProhibitedActivitiesProcessor(string filePath, IEnumerable<string> restrictedActivityTypes)
        : base(filePath, restrictedActivityTypes)
    {
    }

    protected override bool NodeBreaksRule(string nodeType)
    {
        // If the prohibited list is empty, Any is false and no node is ever flagged.
        return _restrictedActivityTypes.Any(x => ParameterUtils.Matches(x, nodeType));
    }
}

internal sealed class AllowedActivitiesProcessor : RestrictedActivitiesProcessor
{
    public AllowedActivitiesProcessor(string filePath, IEnumerable<string> restrictedActivityTypes) : base(filePath,
        restrictedActivityTypes)
    {
    }

    protected override bool NodeBreaksRule(string nodeType)
    {
        // If the allowed list is empty, Any is false, so this returns true and every node is
        // flagged.
        return !_restrictedActivityTypes.Any(x => ParameterUtils.Matches(x, nodeType));
    }
}
