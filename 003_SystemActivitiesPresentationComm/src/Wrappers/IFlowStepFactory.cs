namespace System.Activities.Presentation.Common.Wrappers
{
    public interface IFlowStepFactory
    {
        /// <summary>
        /// Creates an instance of a flow step's activity that can be used in non-generic
        /// context where it is necessary to work with flow step's action without knowing
        /// the flow step's generic argument.
        /// </summary>
        IFlowStep CreateFlowStep();
    }
}
