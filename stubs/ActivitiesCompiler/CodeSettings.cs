// Stand-in for ActivitiesCompiler.CodeSettings and Attributes: what the code generator is told about
// the class it writes for one workflow.
namespace ActivitiesCompiler
{
    public class CodeSettings
    {
        public CodeSettings(string className)
        {
            ClassName = className;
        }

        public string ClassName { get; }

        public string AssemblyName { get; set; }

        public string NamespaceName { get; set; }

        public Attributes Attributes { get; set; } = new Attributes();

        /// <summary>A C# expression giving the content folder relative to the library, or null.</summary>
        public string ContentFolderRelativePath { get; set; }
    }

    public class Attributes
    {
        public bool BrowsableAttribute { get; set; } = true;

        public string CategoryAttribute { get; set; }

        public string DisplayNameAttribute { get; set; }
    }
}
