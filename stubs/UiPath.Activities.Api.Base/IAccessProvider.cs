// Stand-in for the activities API base package: what an activity asks for the access token of a
// scope and the URL of a cloud resource. The robot (or a test) hands in the implementation.
namespace UiPath.Activities.Api.Base
{
    public interface IAccessProvider : IDisposable
    {
        Task<string> GetAccessToken(string scope, bool force = false);

        Task<string> GetAccessToken(string scope, bool force, CancellationToken cancellationToken);

        Task<string> GetResourceUrl(string scope);

        Task<string> GetResourceUrl(string scope, CancellationToken cancellationToken);
    }
}
