// Stand-in for the activities API package: the object every analyzer rule inspects and the
// template model handed to rules.
namespace UiPath.Studio.Analyzer.Models
{
    /// <summary>Anything a rule or counter can inspect; it has a name to report.</summary>
    public interface IInspectionObject
    {
        string DisplayName { get; }
    }
}

namespace UiPath.Studio.Activities.Api.Analyzer.InspectionObjects
{
    public enum TemplateType
    {
        Other,
        Test,
        Execution
    }

    public interface ITemplateModel
    {
        string Path { get; }
        TemplateType Type { get; }
        string DataVariation { get; }
    }
}
