using System.Collections.ObjectModel;
using System.Activities.Expressions;

namespace System.Activities.Presentation.Common.Wrappers
{
    /// <summary>
    /// Interface for the activities that have a property collection of variables
    /// (flowcharts, sequences, 4.0 dynamic update activities).
    /// </summary>
    public interface IHasVariables
    {
        Collection<Variable> Variables { get; }
    }
}
