/*
 * Holds the query options and the user's answer. The answer starts as Abort.
 */
namespace UiPath.Studio.Contracts.Interfaces
{
    public sealed class UserQuery
    {
        public QueryOptions Options { get; set; }
        
        public QueryAnswer Answer { get; set; } = QueryAnswer.Abort;
    }
}
