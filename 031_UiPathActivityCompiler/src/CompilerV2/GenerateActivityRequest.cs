using System.Activities;
using UiPath.Studio.ActivitiesInformation.PackageBindings.CompilerBindings;
using UiPath.StudioCommon.ActivitiesMetadata;

namespace UiPath.ActivityCompiler.CompilerV2
{
    /// <summary>
    /// One workflow of a library request, as the V2 compiler generates its activity: where the file
    /// lies, the class it becomes, its loaded builder, its information and bindings.
    /// </summary>
    internal sealed class GenerateActivityRequest
    {
        public string AbsolutePath { get; set; }

        public string RelativePath { get; set; }

        public string ClassNamespace { get; set; }

        public string ClassName { get; set; }

        public string ViewModelClassName => $"{ClassName}ViewModel";

        public ActivityBuilder ActivityBuilder { get; set; }

        public WorkflowInformation Metadata { get; set; }

        public string ExpressionsLanguage { get; set; }

        public bool UseImplicitAssemblyRefs { get; set; }

        public bool BrowsableAttribute { get; set; } = true;

        public IEnumerable<Binding> Bindings { get; set; } = [];
    }
}
