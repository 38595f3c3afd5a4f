/*
 * Command carrying the project whose bindings are to be generated.
 */
namespace UiPath.Studio.Contracts.Publish
{
    public sealed class GenerateBindingsCommand
    {
        public GenerateBindingsCommand(IProject project)
        {
            Project = project;
        }
 
        public IProject Project { get; }
    }
}
