/*
 * Holds the name and two forms of the type name of one argument, with a parameterless constructor
 * for building it without values.
 */
namespace UiPath.Studio.Workflow.Shared.DataVariation.Models
{
    public sealed class DataVariationArgumentModel
    {
        public string Name { get; set; }

        public string AssemblyQualifiedTypeName { get; set; }

        public string TypeName { get; set; }

        public DataVariationArgumentModel()
        {
        }

        public DataVariationArgumentModel(string name, string assemblyQualifiedTypeName, string typeName)
        {
            Name = name;
            AssemblyQualifiedTypeName = assemblyQualifiedTypeName;
            TypeName = typeName;
        }
    }
}
