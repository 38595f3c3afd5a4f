using UiPath.Studio.Contracts;

namespace UiPath.Studio.ObjectBrowser.Workflow;

/// <summary>
/// The object browser's services for a database session. They serve the designer's type browser;
/// the workflow queries of this build (reading, references, bindings) use none of them.
/// </summary>
public static class ServiceRegistry
{
    public static void Register(IServiceLocator serviceLocator)
    {
    }
}
