// Stand-in for UiPath.ActivityCompiler.Runtime.GeneratedActivity: the base class of each activity
// the compiler generates from a workflow. The generated class carries its workflow's XAML; the
// activity tree is read from it (System.Activities stand-in reader) on first use.
using System.Activities;
using System.Activities.XamlIntegration;

namespace UiPath.ActivityCompiler.Runtime
{
    public abstract class GeneratedActivity : Activity
    {
        private Activity _root;

        /// <summary>The workflow file's XAML, as the compiler read it.</summary>
        protected abstract string WorkflowXaml { get; }

        protected override Func<Activity> Implementation
        {
            get => () => _root ??= Load();
            set { }
        }

        private Activity Load()
        {
            var loaded = ActivityXamlServices.Load(new StringReader(WorkflowXaml));
            return loaded is DynamicActivity dynamicActivity ? dynamicActivity.Implementation?.Invoke() : loaded;
        }
    }
}
