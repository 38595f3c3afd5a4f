using System;

namespace UiPath.Analyzer.Shared;

[Serializable]
public sealed class AnalyzerItem
{
    //filename or project name
    public string Name { get; set; }

    //Selects between displaying the item or the project name
    public AnalyzerItemType? Type { get; set; }
}
