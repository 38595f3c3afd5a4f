/*
 * Expression language choice; GetFriendlyTypeName treats unknown values as Visual Basic.
 */
namespace UiPath.Project
{
    public enum ExpressionLanguage
    {
        VisualBasic = 0,
        CSharp = 1
    }
}
