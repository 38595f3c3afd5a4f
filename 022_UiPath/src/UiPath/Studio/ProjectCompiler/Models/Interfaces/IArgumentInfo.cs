/*
 * Exposes an argument's type details and its default value expression text.
 */
namespace UiPath.Studio.ProjectCompiler.Models.Interfaces
{
    public interface IArgumentInfo
    {
        ITypeInfo TypeInfo { get; }
        string DefaultValueExpression { get; }
    }
}
