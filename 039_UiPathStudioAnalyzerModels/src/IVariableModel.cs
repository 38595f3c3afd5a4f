/*
 * Treats a variable as a member model with an editable default value.
 */
namespace UiPath.Studio.Analyzer.Models;

public interface IVariableModel : IMemberModel
{
    string DefaultValue { get; set; }
}
