// Stand-in for System.Activities.Presentation.Metadata (workflow designer): designer metadata
// registration. Attribute tables added to the store are put on the types through TypeDescriptor.
using System.ComponentModel;

namespace System.Activities.Presentation.Metadata
{
    public interface IRegisterMetadata
    {
        void Register();
    }

    public sealed class AttributeTable
    {
        internal AttributeTable(Dictionary<Type, List<Attribute>> attributes) => Attributes = attributes;

        internal Dictionary<Type, List<Attribute>> Attributes { get; }
    }

    public class AttributeTableBuilder
    {
        private readonly Dictionary<Type, List<Attribute>> _attributes = new();

        public void AddCustomAttributes(Type type, params Attribute[] attributes)
        {
            if (!_attributes.TryGetValue(type, out var list))
            {
                _attributes[type] = list = new List<Attribute>();
            }
            list.AddRange(attributes);
        }

        public AttributeTable CreateTable() => new AttributeTable(_attributes.ToDictionary(p => p.Key, p => p.Value.ToList()));
    }

    public static class MetadataStore
    {
        public static void AddAttributeTable(AttributeTable table)
        {
            foreach (var pair in table.Attributes)
            {
                TypeDescriptor.AddAttributes(pair.Key, pair.Value.ToArray());
            }
        }
    }
}
