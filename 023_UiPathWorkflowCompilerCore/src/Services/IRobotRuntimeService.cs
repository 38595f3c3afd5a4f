/*
 * Contract with one method returning a compatible robot runtime version.
 */
namespace UiPath.WorkflowCompiler.Core.Services;

public interface IRobotRuntimeService
{
	Version GetCompatibleRobotRuntime();
}
