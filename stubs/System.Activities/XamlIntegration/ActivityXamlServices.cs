// Stand-in for System.Activities.XamlIntegration.ActivityXamlServices (the workflow runtime's
// workflow file loading): reads the file with System.Xml into a DynamicActivity (or the root
// activity of a file without x:Class) or an ActivityBuilder.
using System.Xaml;
using System.Xml.Linq;

namespace System.Activities.XamlIntegration
{
    public class ActivityXamlServicesSettings
    {
        public bool CompileExpressions { get; set; }
    }

    public static class ActivityXamlServices
    {
        public static Activity Load(string fileName)
        {
            using var reader = File.OpenText(fileName);
            return Load(reader);
        }

        public static Activity Load(TextReader textReader) => Load(textReader, new ActivityXamlServicesSettings());

        public static Activity Load(TextReader textReader, ActivityXamlServicesSettings settings) =>
            ToActivity(WorkflowXamlReader.Load(Parse(textReader ?? throw new ArgumentNullException(nameof(textReader)))));

        /// <summary>
        /// Reads the workflow of the given XAML reader as an ActivityBuilder and hands it back
        /// through an object reader, so that XamlServices.Load of the result gives the builder.
        /// </summary>
        public static XamlReader CreateBuilderReader(XamlReader innerReader, XamlSchemaContext schemaContext)
        {
            var text = new StringWriter();
            using (var writer = new XamlXmlWriter(text, innerReader.SchemaContext))
            {
                XamlServices.Transform(innerReader, writer, false);
            }
            var builder = LoadBuilder(new StringReader(text.ToString()));
            return new XamlObjectReader(builder, schemaContext ?? innerReader.SchemaContext);
        }

        internal static ActivityBuilder LoadBuilder(TextReader textReader)
        {
            var loaded = WorkflowXamlReader.Load(Parse(textReader));
            return loaded is WorkflowXamlReader.Workflow workflow
                ? WorkflowXamlReader.ToActivityBuilder(workflow)
                : new ActivityBuilder { Implementation = loaded as Activity };
        }

        private static XDocument Parse(TextReader textReader) => XDocument.Load(textReader, LoadOptions.SetLineInfo);

        private static Activity ToActivity(object loaded) => loaded switch
        {
            WorkflowXamlReader.Workflow workflow => WorkflowXamlReader.ToDynamicActivity(workflow),
            Activity activity => activity,
            _ => throw new InvalidWorkflowException("The root of the workflow file is not an activity."),
        };
    }
}
