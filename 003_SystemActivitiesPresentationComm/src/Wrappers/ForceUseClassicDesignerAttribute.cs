namespace System.Activities.Presentation.Common.Wrappers;

/// <summary>
/// Specifies that a class must use the classic designer experience.
/// </summary>
[AttributeUsage(AttributeTargets.Class)]
public sealed class ForceUseClassicDesignerAttribute : Attribute
{
}
