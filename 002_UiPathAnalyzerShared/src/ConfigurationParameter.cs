using System;

namespace UiPath.Analyzer.Shared;

[Serializable]
public sealed class ConfigurationParameter
{
    //represents the actual property of Parameters
    public string Key { get; set; }
    //var.name = userValue
    public string UserValue { get; set; }
    //var.name = defaultValue
    public string DefaultValue { get; set; }
    //if we have parameter: name = "MaxObjects", localized parameter = "Max Objects" -> localized name = "$UiPath.MaxObjects"
    //default data should be: name = "MaxObjects", localized name = "MaxObjects"
    public string LocalizedName { get; set; }
    public string ConstraintRegex { get; set; }
}
