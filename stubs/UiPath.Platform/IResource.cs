// Stand-in for the robot's UiPath.Platform library: the resource interface that job attachments
// and other Orchestrator resources implement. The entry-point schema generator only asks whether
// an argument type is assignable to it.
namespace UiPath.Platform.ResourceHandling
{
    public interface IResource
    {
    }
}
