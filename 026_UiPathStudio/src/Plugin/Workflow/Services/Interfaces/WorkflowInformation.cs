/*
 * Holds a workflow's display metadata and its argument descriptions. Arguments stays null until a
 * caller assigns a list.
 */
using System;
using System.Collections.Generic;

namespace UiPath.Studio.Plugin.Workflow.Services.Interfaces;

[Serializable]
public class WorkflowInformation
{
    public string DisplayName { get; set; }

    public string Tooltip { get; set; }

    public string HelpLink { get; set; }

    public string Color { get; set; }
    
    public string OriginalIconFileName { get; set; }

    public List<ArgumentInformation> Arguments { get; set; }
}
