namespace UiPath.StudioCommon.Expressions;

/// <summary>Programming language of an expression.</summary>
public enum ExpressionLanguage
{
    /// <summary>Visual Basic.</summary>
    VisualBasic = 0,

    /// <summary>C#.</summary>
    CSharp = 1,
}
