/*
 * Settable result saying whether editing is allowed, why, and which control begins editing.
 */
namespace UiPath.Studio.Contracts
{
    public class IsEditingAllowedResult : IIsEditingAllowedResult
    {
        public ActionControlDescription BeginEditControlDescription { get; set; }

        public bool IsEditingAllowed { get; set; }

        public string Reason { get; set; }
    }

}
