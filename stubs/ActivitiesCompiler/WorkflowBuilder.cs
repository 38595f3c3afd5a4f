// Stand-in for ActivitiesCompiler.WorkflowBuilder and Factories: writes the C# class of one workflow
// file. The class is named by the settings, carries the workflow's arguments as properties and the
// workflow's XAML (after the read events changed it), from which the runtime base class
// (UiPath.ActivityCompiler.Runtime.GeneratedActivity) builds the activity tree. The file is read with
// the System.Activities stand-in, so a workflow that does not load does not compile, nor one whose
// expressions do not compile.
using System.Activities;
using System.Activities.XamlIntegration;
using System.Xml.Linq;

namespace ActivitiesCompiler
{
    public sealed class CodeItem
    {
        public CodeItem(string name, string code)
        {
            Name = name;
            Code = code;
        }

        public string Name { get; }

        public string Code { get; }
    }

    /// <summary>
    /// Classes shared by the workflows of one library. The stand-in's classes build their activities
    /// from their own XAML, so no shared factory class is needed and none is written.
    /// </summary>
    public sealed class Factories
    {
        public Factories(Func<string, string> resolveNamespace = null)
        {
        }

        public IEnumerable<CodeItem> GetClassesCode() => Enumerable.Empty<CodeItem>();
    }

    public sealed class WorkflowBuilder
    {
        private const string XamlNamespace = "http://schemas.microsoft.com/winfx/2006/xaml";
        private const string IdRefMember = "WorkflowViewState.IdRef";

        private readonly string _path;
        private readonly CodeSettings _settings;
        private readonly IXamlEvents _events;

        public WorkflowBuilder(string path, Factories factories, CodeSettings settings, IXamlEvents events)
        {
            _path = path;
            _settings = settings;
            _events = events;
        }

        /// <summary>The workflow as it is edited: its name, arguments and root activity (set by GetCode).</summary>
        public ActivityBuilder ActivityBuilder { get; private set; }

        public CodeItem GetCode()
        {
            var document = XDocument.Load(_path);
            foreach (var element in document.Root.DescendantsAndSelf().Where(IsObject).ToList())
                RaiseObjectDeserialized(element);

            var xaml = document.ToString(SaveOptions.DisableFormatting);
            var dynamicActivity = ActivityXamlServices.Load(new StringReader(xaml)) as DynamicActivity;
            var properties = dynamicActivity?.Properties.ToList() ?? new List<DynamicActivityProperty>();
            ActivityBuilder = new ActivityBuilder { Name = dynamicActivity?.Name, Implementation = dynamicActivity?.Implementation?.Invoke() };
            properties.ForEach(ActivityBuilder.Properties.Add);
            CompileExpressions(dynamicActivity, document);

            var (writer, code) = Utils.CodeWriter();
            if (!string.IsNullOrEmpty(_settings.NamespaceName))
            {
                writer.WriteLine($"namespace {_settings.NamespaceName}");
                Utils.OpenBrace(writer);
            }

            var attributes = _settings.Attributes ?? new Attributes();
            writer.WriteLine($"[global::System.ComponentModel.Browsable({(attributes.BrowsableAttribute ? "true" : "false")})]");
            if (attributes.CategoryAttribute != null)
                writer.WriteLine($"[global::System.ComponentModel.Category({Literal(attributes.CategoryAttribute)})]");
            if (attributes.DisplayNameAttribute != null)
                writer.WriteLine($"[global::System.ComponentModel.DisplayName({Literal(attributes.DisplayNameAttribute)})]");
            writer.WriteLine($"public partial class {_settings.ClassName} : global::UiPath.ActivityCompiler.Runtime.GeneratedActivity");
            Utils.OpenBrace(writer);
            foreach (var property in properties)
                writer.WriteLine($"public {Utils.GetFullFriendlyName(property.Type)} {property.Name} {{ get; set; }}");
            if (!string.IsNullOrEmpty(_settings.ContentFolderRelativePath))
                writer.WriteLine($"public static string ContentFolderRelativePath => {_settings.ContentFolderRelativePath};");
            writer.WriteLine($"protected override string WorkflowXaml => {Literal(xaml)};");
            Utils.CloseBrace(writer);
            if (!string.IsNullOrEmpty(_settings.NamespaceName))
                Utils.CloseBrace(writer);

            var name = string.IsNullOrEmpty(_settings.NamespaceName) ? _settings.ClassName : $"{_settings.NamespaceName}.{_settings.ClassName}";
            return new CodeItem($"{name}.cs", code.ToString());
        }

        /// <summary>
        /// Compiles the workflow's expressions (C# where it holds C# ones, else VB); their errors fail
        /// the workflow as errors of its code would, each as "&lt;workflow file&gt;: error &lt;number&gt;: &lt;message&gt;".
        /// </summary>
        private void CompileExpressions(DynamicActivity dynamicActivity, XDocument document)
        {
            if (dynamicActivity == null)
                return;
            var language = document.Root.Descendants().Any(e => e.Name.LocalName.StartsWith("CSharp", StringComparison.Ordinal)) ? "C#" : "VB";
            var errors = new TextExpressionCompiler(new TextExpressionCompilerSettings { Activity = dynamicActivity, Language = language, ForImplementation = true })
                .Compile().CompilerMessages.Where(m => !m.IsWarning).Select(m => $"{_path}: error {m.Number}: {m.Message}").Distinct().ToList();
            if (errors.Count > 0)
                throw new InvalidWorkflowException(string.Join(Environment.NewLine, errors));
        }

        private static bool IsObject(XElement element) =>
            !element.Name.LocalName.Contains('.') && element.Name.NamespaceName != XamlNamespace;

        private void RaiseObjectDeserialized(XElement element)
        {
            var plainAttributes = element.Attributes().Where(a => !a.IsNamespaceDeclaration && a.Name.Namespace == XNamespace.None).ToList();
            var original = plainAttributes.ToDictionary(a => a.Name.LocalName, a => a.Value);
            var idRef = element.Attributes().FirstOrDefault(a => a.Name.LocalName == IdRefMember)?.Value;
            var type = new XamlObjectType(element.Name.LocalName);
            var typeMembers = new TypeMembers(type, idRef,
                plainAttributes.Select(a => new XamlMemberValue(type.GetMember(a.Name.LocalName), XamlMemberValue.FromText(a.Value))).ToList());

            _events?.OnObjectDeserialized(typeMembers);

            plainAttributes.ForEach(a => a.Remove());
            foreach (var memberValue in typeMembers.MemberValues ?? new List<XamlMemberValue>())
            {
                original.TryGetValue(memberValue.Member.Name, out var originalText);
                element.SetAttributeValue(memberValue.Member.Name, memberValue.ToText(originalText));
            }
        }

        private static string Literal(string text) => "@\"" + text.Replace("\"", "\"\"") + "\"";
    }
}
