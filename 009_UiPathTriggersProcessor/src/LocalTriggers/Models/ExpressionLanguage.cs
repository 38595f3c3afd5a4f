/*
 * Lists the two expression languages a workflow may use.
 */
namespace UiPath.TriggersProcessor.LocalTriggers.Models
{
    public enum ExpressionLanguage { VisualBasic, CSharp }
}
