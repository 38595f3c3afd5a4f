namespace UiPath.WorkflowProcessor.Common.Preprocessing;

/// <summary>
/// An argument declared by a workflow, as written in its XAML, for example Name "in_Config",
/// Kind "InArgument", XamlType "x:String" and XamlFullType "InArgument(x:String)".
/// </summary>
public class WorkflowArgument
{
    public string Name { get; set; }

    public string Kind { get; set; }

    public string XamlType { get; set; }

    public string XamlFullType { get; set; }
}
