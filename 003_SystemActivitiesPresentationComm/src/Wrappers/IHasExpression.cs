namespace System.Activities.Presentation.Common.Wrappers
{
    /// <summary>
    /// Interface to be implemented by all activities that have an expression
    /// as one of their properties (e.g. switch cases or slide dockers implemented
    /// as union).
    /// </summary>
    public interface IHasExpression
    {
        Activity Expression { get; set; }
    }
}
