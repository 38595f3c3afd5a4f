/*
 * Pairs an identifier name with the name of its type.
 */
namespace UiPath.Studio.ProjectCompiler.Models.Interfaces
{
    public interface ITypeInfo
    {
        string IdentifierName { get; }
        string TypeName { get; }
    }
}
