// Stand-in for the coded-workflows runtime package: the attributes by which an assembly offers
// services and connections to coded workflows, the registry those services describe themselves
// with, and which features this runtime has.
namespace UiPath.CodedWorkflows
{
    /// <summary>Names the type (an <see cref="ICodedWorkflowsServiceRegistry"/>) through which an assembly offers its services.</summary>
    [AttributeUsage(AttributeTargets.Assembly)]
    public sealed class CodedWorkflowsServiceRegistryAttribute : Attribute
    {
        public CodedWorkflowsServiceRegistryAttribute(Type serviceType)
        {
            ServiceType = serviceType;
        }

        public Type ServiceType { get; }
    }

    /// <summary>Names the service through which a library runs its workflows for coded workflows.</summary>
    [AttributeUsage(AttributeTargets.Assembly)]
    public sealed class WorkflowRunnerServiceAttribute : Attribute
    {
        public WorkflowRunnerServiceAttribute(Type workflowRunnerServiceType)
        {
            WorkflowRunnerServiceType = workflowRunnerServiceType;
        }

        public Type WorkflowRunnerServiceType { get; }
    }

    /// <summary>Marks a coded workflow method that depends on another workflow file.</summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public sealed class WorkflowDependencyAttribute : Attribute
    {
        public WorkflowDependencyAttribute(string workflowPath)
        {
            WorkflowPath = workflowPath;
        }

        public string WorkflowPath { get; }
    }

    /// <summary>What an assembly's services bring into coded workflows: namespaces to import and services by name.</summary>
    public interface ICodedWorkflowsServiceRegistry
    {
        IEnumerable<string> AutoImportedNamespaces { get; }

        IDictionary<string, Type> AutoImportedTypes { get; }
    }
}

namespace UiPath.CodedWorkflows.Connnections
{
    /// <summary>Offers a connector's connections to coded workflows through a factory of the given name.</summary>
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class CodedWorkflowsConnectionsAttribute : Attribute
    {
        public CodedWorkflowsConnectionsAttribute(string connector, string connectionFactoryName, Type connectionType)
        {
            Connector = connector;
            ConnectionFactoryName = connectionFactoryName;
            ConnectionType = connectionType;
        }

        public string Connector { get; }
        public string ConnectionFactoryName { get; }
        public Type ConnectionType { get; }
    }
}

namespace UiPath.CodedWorkflows.Utils
{
    /// <summary>The features this version of the coded-workflows runtime has.</summary>
    public static class CodedWorkflowsInformation
    {
        private static readonly HashSet<string> Features = new HashSet<string>(StringComparer.Ordinal)
        {
            "Connections",
            "LibraryAsServiceV2",
            "AsyncInvokeWithAssemblyName"
        };

        public static bool HasFeature(string feature) => Features.Contains(feature);
    }
}
