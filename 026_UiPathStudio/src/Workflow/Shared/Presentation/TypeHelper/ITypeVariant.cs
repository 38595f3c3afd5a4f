/*
 * Describes a type's original Type and whether it is an array or an enum.
 */
namespace UiPath.Studio.Workflow.Shared.Presentation.TypeHelper;

public interface ITypeVariant
{
    bool IsArray { get; }
    bool IsEnum { get; }
    Type OriginalType { get; }
}
