// Stand-in for System.Activities.DesignViewModels and System.Activities.ViewModels.* (the workflow
// runtime's designer view models): the custom data-type model (entities bundle) the code compiles
// into assemblies, and the view model interface whose properties the code reads.
using System.Activities.DesignViewModels;
using System.Data;

namespace System.Activities.DesignViewModels
{
    /// <summary>The custom data types of a workflow, resolved by their definition name.</summary>
    public class EntitiesBundle
    {
        private readonly Dictionary<string, EntityType> _byName;

        public EntitiesBundle(IEnumerable<EntityType> types)
        {
            Types = (types ?? Enumerable.Empty<EntityType>()).ToList().AsReadOnly();
            _byName = new Dictionary<string, EntityType>(StringComparer.Ordinal);
            foreach (var type in Types)
            {
                _byName[type.DefinitionName ?? type.Name] = type;
            }
        }

        public IReadOnlyCollection<EntityType> Types { get; }

        /// <summary>Key-value facts about the bundle, written into the compiled assembly's metadata.</summary>
        public IReadOnlyDictionary<string, string> Metadata { get; set; }

        public bool TryResolveType(string definitionName, out EntityType type)
        {
            type = null;
            return definitionName != null && _byName.TryGetValue(definitionName, out type);
        }
    }

    public class EntityType
    {
        public string Name { get; set; }

        /// <summary>The name other types use to refer to this one; the Name when not set.</summary>
        public string DefinitionName { get; set; }

        public bool IsEnum { get; set; }

        public bool GenerateChangeNotifications { get; set; }

        public EntityTypeReference BaseType { get; set; }

        public IReadOnlyCollection<EntityTypeReference> ImplementedInterfaces { get; set; }

        public IReadOnlyCollection<EntityAttribute> Attributes { get; set; } = Array.Empty<EntityAttribute>();

        public IReadOnlyCollection<EntityProperty> Properties { get; set; } = Array.Empty<EntityProperty>();

        public IReadOnlyCollection<EnumValue> Values { get; set; } = Array.Empty<EnumValue>();
    }

    public class EntityProperty
    {
        public string Name { get; set; }

        public EntityTypeReference Type { get; set; }

        /// <summary>The item type when the property is a collection.</summary>
        public EntityTypeReference CollectionGenericType { get; set; }

        public IReadOnlyCollection<EntityAttribute> Attributes { get; set; } = Array.Empty<EntityAttribute>();
    }

    public class EnumValue
    {
        public string Name { get; set; }

        public object Value { get; set; }
    }

    /// <summary>A type an entity refers to: a CLR type, or another entity of the bundle by its definition name.</summary>
    public class EntityTypeReference
    {
        public Type ClrType { get; set; }

        public string DefinitionName { get; set; }

        public IReadOnlyList<EntityTypeReference> TypeArguments { get; set; }

        public static explicit operator EntityTypeReference(Type type) => new EntityTypeReference
        {
            ClrType = type,
            TypeArguments = type != null && type.IsGenericType
                ? type.GetGenericArguments().Select(t => (EntityTypeReference)t).ToList()
                : null,
        };
    }

    public class EntityAttribute
    {
        public EntityTypeReference Type { get; set; }

        public IReadOnlyList<EntityAttributeValue> ConstructorArguments { get; set; } = Array.Empty<EntityAttributeValue>();

        public IReadOnlyList<EntityAttributeNamedArgument> NamedArguments { get; set; } = Array.Empty<EntityAttributeNamedArgument>();
    }

    public class EntityAttributeNamedArgument
    {
        public string Name { get; set; }

        public EntityAttributeValue Value { get; set; }
    }

    /// <summary>An attribute argument: its type and value; a type-valued argument may name a type to load.</summary>
    public class EntityAttributeValue
    {
        public EntityTypeReference Type { get; set; }

        public object Value { get; set; }

        public bool TryResolveValue(out object value)
        {
            value = Value;
            if (Value is string typeName && Type?.ClrType == typeof(EntityTypeReference))
            {
                value = System.Type.GetType(typeName, false);
            }
            return value != null;
        }
    }

    /// <summary>Where a view model's custom data types come from.</summary>
    public class BundleOptions
    {
        public string BundleName { get; set; }

        public string Hash { get; set; }

        public Func<Task<EntitiesBundle>> CreateBundle { get; set; }
    }

    public interface IDesignServices
    {
    }

    public class DesignPropertiesViewModelOptions
    {
        public bool HasOwnCustomTypeManagement { get; set; }
    }

    /// <summary>A named property of an activity's view model with its current value.</summary>
    public class DesignProperty
    {
        public string Name { get; set; }

        public object Value { get; set; }
    }

    public interface IDesignerPropertiesViewModel
    {
        DesignPropertiesViewModelOptions Options { get; }

        ValueTask<IReadOnlyList<DesignProperty>> GetPropertiesAsync();
    }
}

namespace System.Activities.ViewModels.Interfaces
{
    /// <summary>A column added to the rows nested under a parent column of a typed DataTable.</summary>
    public class NestedRowExtension
    {
        public string ParentColumnName { get; set; }

        public DataColumn Extension { get; set; }
    }

    /// <summary>The names of the typed DataTable and DataRow classes generated for an activity.</summary>
    public class DataTableBundle
    {
        public string BundleName { get; set; }

        public string DataTableName { get; set; }

        public string DataRowName { get; set; }
    }
}

namespace System.Activities.ViewModels.Services.References
{
    /// <summary>Marks the namespace of the view models' reference services, which the code imports.</summary>
    internal static class ReferenceServices
    {
    }
}

namespace System.Activities.Debugger
{
    /// <summary>Marks the namespace of the runtime's debugger support, which the code imports.</summary>
    internal static class DebuggerSupport
    {
    }
}
