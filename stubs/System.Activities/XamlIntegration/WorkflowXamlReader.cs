// Stand-in for the workflow runtime's XAML loading (System.Activities.XamlIntegration): reads a
// workflow file with System.Xml (System.Xaml does not load here) into the activity tree, the
// workflow's arguments (x:Members), variables, imported namespaces and assembly references.
// Elements whose type is not loaded become UnresolvedActivity objects that keep what the file says.
using System.Activities.Expressions;
using System.Collections;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using System.Xml.Linq;
using Microsoft.CSharp.Activities;
using Microsoft.VisualBasic.Activities;

namespace System.Activities.XamlIntegration
{
    internal sealed class WorkflowXamlReader
    {
        internal const string ActivitiesNamespace = "http://schemas.microsoft.com/netfx/2009/xaml/activities";
        internal const string XamlNamespace = "http://schemas.microsoft.com/winfx/2006/xaml";

        private static readonly string[] ActivitiesClrNamespaces =
        {
            "System.Activities", "System.Activities.Statements", "System.Activities.Expressions",
            "System.Activities.Validation", "System.Activities.XamlIntegration",
            "Microsoft.VisualBasic.Activities", "Microsoft.CSharp.Activities",
        };

        private static readonly Dictionary<string, Type> XamlTypes = new Dictionary<string, Type>
        {
            ["String"] = typeof(string), ["Object"] = typeof(object), ["Boolean"] = typeof(bool),
            ["Char"] = typeof(char), ["Byte"] = typeof(byte), ["Int16"] = typeof(short), ["Int32"] = typeof(int),
            ["Int64"] = typeof(long), ["Single"] = typeof(float), ["Double"] = typeof(double),
            ["Decimal"] = typeof(decimal), ["TimeSpan"] = typeof(TimeSpan), ["Uri"] = typeof(Uri),
            ["DateTime"] = typeof(DateTime), ["Type"] = typeof(Type),
        };

        private static readonly Dictionary<string, string> ContentProperties = new Dictionary<string, string>
        {
            ["Sequence"] = "Activities", ["Parallel"] = "Branches", ["Flowchart"] = "Nodes", ["While"] = "Body",
            ["DoWhile"] = "Body", ["ForEach`1"] = "Body", ["ParallelForEach`1"] = "Body", ["FlowStep"] = "Action",
            ["Catch`1"] = "Action", ["ActivityAction"] = "Handler", ["ActivityAction`1"] = "Handler",
            ["ActivityAction`2"] = "Handler", ["ActivityFunc`1"] = "Handler", ["ActivityFunc`2"] = "Handler",
            ["StateMachine"] = "States", ["Pick"] = "Branches", ["Switch`1"] = "Cases", ["FlowSwitch`1"] = "Cases",
        };

        private readonly Dictionary<string, object> _names = new Dictionary<string, object>();
        private readonly List<Action> _fixups = new List<Action>();

        /// <summary>A root with x:Class: the workflow's name, members, root activity and the root's attached values.</summary>
        internal sealed class Workflow
        {
            public string Name;
            public List<DynamicActivityProperty> Properties = new List<DynamicActivityProperty>();
            public Activity Implementation;
            public Dictionary<string, object> Attached = new Dictionary<string, object>();
        }

        internal static object Load(XDocument document)
        {
            var root = document.Root ?? throw new InvalidWorkflowException("The workflow file has no root element.");
            var reader = new WorkflowXamlReader();
            var className = root.Attribute(XName.Get("Class", XamlNamespace))?.Value;
            object result;
            if (className == null)
            {
                result = reader.ReadObject(root, null);
            }
            else
            {
                result = reader.ReadWorkflow(root, className);
            }
            reader.ApplyFixups();
            return result;
        }

        internal static DynamicActivity ToDynamicActivity(Workflow workflow)
        {
            var implementation = workflow.Implementation;
            var dynamicActivity = new DynamicActivity { Name = workflow.Name };
            if (implementation != null)
            {
                dynamicActivity.Implementation = () => implementation;
            }
            foreach (var property in workflow.Properties)
            {
                dynamicActivity.Properties.Add(property);
            }
            Attach(dynamicActivity, workflow.Attached);
            return dynamicActivity;
        }

        internal static ActivityBuilder ToActivityBuilder(Workflow workflow)
        {
            var builder = new ActivityBuilder { Name = workflow.Name, Implementation = workflow.Implementation };
            foreach (var property in workflow.Properties)
            {
                builder.Properties.Add(property);
            }
            Attach(builder, workflow.Attached);
            return builder;
        }

        private static void Attach(object target, Dictionary<string, object> attached)
        {
            foreach (var pair in attached)
            {
                AttachedProperties.SetValue(target, pair.Key, pair.Value);
            }
        }

        private Workflow ReadWorkflow(XElement root, string className)
        {
            var workflow = new Workflow { Name = className };
            var shortName = className.Substring(className.LastIndexOf('.') + 1);
            var members = root.Element(XName.Get("Members", XamlNamespace));
            foreach (var member in members?.Elements(XName.Get("Property", XamlNamespace)) ?? Enumerable.Empty<XElement>())
            {
                var property = new DynamicActivityProperty
                {
                    Name = member.Attribute("Name")?.Value,
                    Type = ResolveTypeName(member.Attribute("Type")?.Value, member),
                };
                foreach (var attribute in member.Elements().Where(e => e.Name.LocalName == "Property.Attributes").Elements())
                {
                    if (TryReadObject(attribute, null) is Attribute value)
                    {
                        property.Attributes.Add(value);
                    }
                }
                foreach (var attached in member.Attributes().Where(a => a.Name.LocalName.Contains('.')))
                {
                    AttachedProperties.SetValue(property, attached.Name.LocalName, attached.Value);
                }
                workflow.Properties.Add(property);
            }

            foreach (var attribute in root.Attributes())
            {
                if (attribute.IsNamespaceDeclaration || attribute.Name.Namespace == XNamespace.Xml || attribute.Name.Namespace == XamlNamespace)
                {
                    continue;
                }
                if (TryGetDefaultValueTarget(attribute.Name.LocalName, shortName, workflow, out var property))
                {
                    property.Value = ConvertText(attribute.Value, property.Type, attribute.Parent);
                }
                else if (attribute.Name.LocalName.Contains('.'))
                {
                    workflow.Attached[attribute.Name.LocalName] = attribute.Value;
                }
            }

            foreach (var child in root.Elements())
            {
                if (child.Name.Namespace == XamlNamespace)
                {
                    continue;
                }
                var localName = child.Name.LocalName;
                if (!localName.Contains('.'))
                {
                    workflow.Implementation = ReadObject(child, typeof(Activity)) as Activity;
                }
                else if (TryGetDefaultValueTarget(localName, shortName, workflow, out var property))
                {
                    var value = child.Elements().Select(e => ReadObject(e, property.Type)).FirstOrDefault();
                    property.Value = value ?? ConvertText(child.Value, property.Type, child);
                }
                else
                {
                    workflow.Attached[localName] = ReadAttachedElement(child);
                }
            }
            return workflow;
        }

        private static bool TryGetDefaultValueTarget(string localName, string shortName, Workflow workflow, out DynamicActivityProperty property)
        {
            property = null;
            var prefix = shortName + ".";
            if (!localName.StartsWith(prefix, StringComparison.Ordinal))
            {
                return false;
            }
            var name = localName.Substring(prefix.Length);
            property = workflow.Properties.FirstOrDefault(p => p.Name == name);
            return property != null;
        }

        private void ApplyFixups()
        {
            foreach (var fixup in _fixups)
            {
                fixup();
            }
        }

        /// <summary>A value given as x:Reference, set once the whole file is read.</summary>
        private sealed class Reference
        {
            public string Name;
        }

        private object Lookup(Reference reference) =>
            _names.TryGetValue(reference.Name, out var value) ? value : throw new InvalidWorkflowException($"Unresolved reference '{reference.Name}' in the workflow file.");

        private object TryReadObject(XElement element, Type expectedType)
        {
            try
            {
                return ReadObject(element, expectedType);
            }
            catch (Exception e) when (e is not InvalidWorkflowException)
            {
                return null;
            }
        }

        internal object ReadObject(XElement element, Type expectedType)
        {
            if (element.Name == XName.Get("Null", XamlNamespace))
            {
                return null;
            }
            if (element.Name == XName.Get("Reference", XamlNamespace))
            {
                return new Reference { Name = element.Attribute("Name")?.Value ?? element.Value.Trim() };
            }
            // An element whose type is not loaded becomes an UnresolvedActivity, where System.Xaml
            // throws for an unknown type.
            var type = ResolveElementType(element);
            if (type == null)
            {
                return ReadUnresolved(element);
            }
            if (!element.HasElements && (XamlTypes.ContainsValue(type) || type.IsEnum || type.IsPrimitive))
            {
                return ConvertText(element.Value, type, element);
            }
            if (type == typeof(AssemblyReference))
            {
                return new AssemblyReference { AssemblyName = new AssemblyName(element.Value.Trim()) };
            }
            object instance;
            if (type.IsAbstract || type.IsInterface || type.GetConstructor(Type.EmptyTypes) == null)
            {
                return ReadUnresolved(element);
            }
            instance = Activator.CreateInstance(type);
            var name = element.Attribute(XName.Get("Name", XamlNamespace))?.Value;
            if (name != null)
            {
                _names[name] = instance;
            }
            foreach (var attribute in element.Attributes())
            {
                if (attribute.IsNamespaceDeclaration || attribute.Name.Namespace == XamlNamespace || attribute.Name.Namespace == XNamespace.Xml)
                {
                    continue;
                }
                var localName = attribute.Name.LocalName;
                if (localName.Contains('.'))
                {
                    AttachedProperties.SetValue(instance, localName, attribute.Value);
                    continue;
                }
                var property = PropertyOf(type, localName);
                // An attribute naming no public property is skipped without error, where
                // System.Xaml throws for an unknown member.
                if (property == null)
                {
                    continue;
                }
                SetProperty(instance, property, ReadAttributeValue(attribute.Value, property.PropertyType, element));
            }

            var content = new List<XElement>();
            foreach (var child in element.Elements())
            {
                var localName = child.Name.LocalName;
                var dot = localName.IndexOf('.');
                if (dot < 0)
                {
                    content.Add(child);
                    continue;
                }
                var owner = localName.Substring(0, dot);
                var member = localName.Substring(dot + 1);
                var property = IsOwner(type, owner) ? PropertyOf(type, member) : null;
                // A member element whose owner or property is not found is stored as an attached
                // value on the instance rather than raising an error as System.Xaml would.
                if (property == null)
                {
                    ReadAttachedMember(instance, child);
                    continue;
                }
                FillProperty(instance, property, child.Elements().ToList(), child);
            }

            if (instance is ITextExpression && !element.HasElements && !string.IsNullOrWhiteSpace(element.Value))
            {
                PropertyOf(type, nameof(ITextExpression.ExpressionText))?.SetValue(instance, element.Value);
            }
            else if (instance is Argument argument)
            {
                argument.Expression = content.Count > 0
                    ? ReadObject(content[0], null) as ActivityWithResult
                    : string.IsNullOrEmpty(element.Value) ? null : ExpressionFromText(element.Value, argument.ArgumentType, argument.Direction != ArgumentDirection.In, element);
            }
            else if (instance is IDictionary dictionary)
            {
                foreach (var child in content)
                {
                    var key = child.Attribute(XName.Get("Key", XamlNamespace))?.Value;
                    var keyType = type.IsGenericType ? type.GetGenericArguments()[0] : typeof(string);
                    dictionary[ConvertText(key, keyType, child)] = ReadObject(child, null);
                }
            }
            else if (content.Count > 0)
            {
                var contentName = ContentPropertyOf(type);
                var property = contentName == null ? null : PropertyOf(type, contentName);
                if (property != null)
                {
                    FillProperty(instance, property, content, element);
                }
                else if (instance is IList list)
                {
                    foreach (var child in content)
                    {
                        AddItem(list, ReadObject(child, null));
                    }
                }
            }
            return instance;
        }

        /// <summary>The public property of that name, the most derived one where a class hides its base's.</summary>
        private static PropertyInfo PropertyOf(Type type, string name)
        {
            for (var t = type; t != null; t = t.BaseType)
            {
                var property = t.GetProperty(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
                if (property != null)
                {
                    return property;
                }
            }
            return null;
        }

        private static bool IsOwner(Type type, string owner)
        {
            for (var t = type; t != null; t = t.BaseType)
            {
                if (t.Name.Split('`')[0] == owner)
                {
                    return true;
                }
            }
            return false;
        }

        private static string ContentPropertyOf(Type type)
        {
            var key = type.IsGenericType ? type.GetGenericTypeDefinition().Name : type.Name;
            // Types of this stub assembly take their content property from the fixed table, not
            // from a ContentPropertyAttribute as System.Xaml does. A type missing from the table
            // has no content property, so its content goes to the IList branch or is dropped.
            if (type.Assembly == typeof(Activity).Assembly)
            {
                return ContentProperties.TryGetValue(key, out var name) ? name : null;
            }
            for (var t = type; t != null; t = t.BaseType)
            {
                try
                {
                    var data = t.GetCustomAttributesData().FirstOrDefault(a => a.AttributeType.Name == "ContentPropertyAttribute");
                    if (data != null && data.ConstructorArguments.Count == 1)
                    {
                        return data.ConstructorArguments[0].Value as string;
                    }
                }
                catch (Exception e) when (e is IOException or TypeLoadException)
                {
                    return null;
                }
            }
            return null;
        }

        /// <summary>Sets a property from its property element: one value, or the items of a collection or dictionary.</summary>
        private void FillProperty(object instance, PropertyInfo property, List<XElement> children, XElement propertyElement)
        {
            var current = property.GetValue(instance);
            var isCollection = current is IList || current is IDictionary || IsGenericCollection(current);
            if (children.Count == 0)
            {
                SetProperty(instance, property, ReadAttributeValue(propertyElement.Value, property.PropertyType, propertyElement));
                return;
            }
            if (!isCollection)
            {
                SetProperty(instance, property, ReadObject(children[0], property.PropertyType));
                return;
            }
            foreach (var child in children)
            {
                var value = ReadObject(child, ItemType(property.PropertyType));
                if (children.Count == 1 && property.CanWrite && property.PropertyType.IsInstanceOfType(value))
                {
                    property.SetValue(instance, value);
                }
                else if (current is IDictionary dictionary)
                {
                    var key = child.Attribute(XName.Get("Key", XamlNamespace))?.Value;
                    var keyType = current.GetType().IsGenericType ? current.GetType().GetGenericArguments()[0] : typeof(string);
                    var keyValue = ConvertText(key, keyType, child);
                    if (value is Reference reference)
                    {
                        _fixups.Add(() => dictionary[keyValue] = Lookup(reference));
                    }
                    else
                    {
                        dictionary[keyValue] = value;
                    }
                }
                else
                {
                    AddItem(current, value);
                }
            }
        }

        private static bool IsGenericCollection(object value) =>
            value != null && value is not string && value.GetType().GetInterfaces().Any(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(ICollection<>));

        private static Type ItemType(Type collectionType)
        {
            var collection = collectionType.GetInterfaces().Concat(new[] { collectionType })
                .FirstOrDefault(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(ICollection<>));
            return collection?.GetGenericArguments()[0];
        }

        private void AddItem(object collection, object value)
        {
            if (value is Reference reference)
            {
                _fixups.Add(() => AddItem(collection, Lookup(reference)));
                return;
            }
            if (collection is IList list)
            {
                list.Add(value);
                return;
            }
            collection.GetType().GetMethod("Add", new[] { ItemType(collection.GetType()) ?? typeof(object) })?.Invoke(collection, new[] { value });
        }

        private void SetProperty(object instance, PropertyInfo property, object value)
        {
            if (value is Reference reference)
            {
                _fixups.Add(() => SetProperty(instance, property, Lookup(reference)));
                return;
            }
            // A read-only property is left unset without error. A value that still fails to fit
            // the property's type after conversion is also dropped below. System.Xaml throws in
            // both cases.
            if (!property.CanWrite)
            {
                return;
            }
            if (value != null && !property.PropertyType.IsInstanceOfType(value))
            {
                if (value is string text)
                {
                    value = ConvertText(text, property.PropertyType, null);
                }
                else if (typeof(Argument).IsAssignableFrom(property.PropertyType) && value is ActivityWithResult expression)
                {
                    var argument = Argument.Create(expression.ResultType, DirectionOf(property.PropertyType));
                    argument.Expression = expression;
                    value = argument;
                }
                if (!property.PropertyType.IsInstanceOfType(value))
                {
                    return;
                }
            }
            property.SetValue(instance, value);
        }

        private static ArgumentDirection DirectionOf(Type argumentType) =>
            typeof(InArgument).IsAssignableFrom(argumentType) ? ArgumentDirection.In
            : typeof(OutArgument).IsAssignableFrom(argumentType) ? ArgumentDirection.Out
            : ArgumentDirection.InOut;

        /// <summary>An attribute's text as the value of a property of the given type: markup extension, expression, argument or plain value.</summary>
        private object ReadAttributeValue(string text, Type propertyType, XElement element)
        {
            var trimmed = text.Trim();
            // Only x:Null, x:Reference and x:Type are understood. Any other markup extension, such
            // as {x:Static}, reaches ConvertText as plain text, which System.Xaml would evaluate.
            if (trimmed == "{x:Null}")
            {
                return null;
            }
            if (trimmed.StartsWith("{x:Reference ", StringComparison.Ordinal) && trimmed.EndsWith('}'))
            {
                return new Reference { Name = trimmed.Substring(13, trimmed.Length - 14).Trim() };
            }
            if (trimmed.StartsWith("{x:Type ", StringComparison.Ordinal) && trimmed.EndsWith('}'))
            {
                return ResolveTypeName(trimmed.Substring(8, trimmed.Length - 9).Trim(), element);
            }
            return ConvertText(text, propertyType, element);
        }

        /// <summary>
        /// Text as a value of the given type. Arguments and expressions get a literal, or a VB
        /// expression where the text is in brackets ("[x + 1]"), as the designer writes them.
        /// </summary>
        internal static object ConvertText(string text, Type type, XElement element)
        {
            if (text == null || type == null || type == typeof(string) || type == typeof(object))
            {
                return text;
            }
            if (typeof(Argument).IsAssignableFrom(type))
            {
                var valueType = type.IsGenericType ? type.GetGenericArguments()[0] : typeof(object);
                var direction = DirectionOf(type);
                var argument = Argument.Create(valueType, direction);
                argument.Expression = ExpressionFromText(text, valueType, direction != ArgumentDirection.In, element);
                return argument;
            }
            if (typeof(ActivityWithResult).IsAssignableFrom(type) && type.IsGenericType)
            {
                var resultType = type.GetGenericArguments()[0];
                var isReference = resultType.IsGenericType && resultType.GetGenericTypeDefinition() == typeof(Location<>);
                return ExpressionFromText(text, isReference ? resultType.GetGenericArguments()[0] : resultType, isReference, element);
            }
            if (type == typeof(Type))
            {
                return ResolveTypeName(text, element);
            }
            var underlying = Nullable.GetUnderlyingType(type) ?? type;
            if (underlying == typeof(TimeSpan))
            {
                return TimeSpan.Parse(text, CultureInfo.InvariantCulture);
            }
            if (underlying.IsEnum)
            {
                return Enum.Parse(underlying, text.Trim());
            }
            if (typeof(IConvertible).IsAssignableFrom(underlying))
            {
                return Convert.ChangeType(text, underlying, CultureInfo.InvariantCulture);
            }
            var converter = TypeDescriptor.GetConverter(underlying);
            // A type with no string conversion gets the raw text back, where System.Xaml throws.
            // SetProperty then drops that text because it does not fit the property.
            return converter.CanConvertFrom(typeof(string)) ? converter.ConvertFromInvariantString(text) : text;
        }

        private static ActivityWithResult ExpressionFromText(string text, Type valueType, bool isReference, XElement element)
        {
            var trimmed = text.Trim();
            if (trimmed.Length >= 2 && trimmed[0] == '[' && trimmed[^1] == ']')
            {
                var expression = trimmed.Substring(1, trimmed.Length - 2);
                var generic = isReference ? typeof(VisualBasicReference<>) : typeof(VisualBasicValue<>);
                return (ActivityWithResult)Activator.CreateInstance(generic.MakeGenericType(valueType), expression);
            }
            if (isReference || PlaceholderTypes.IsPlaceholder(valueType))
            {
                return null;
            }
            object value;
            try
            {
                value = ConvertText(text, valueType, element);
            }
            catch (Exception e) when (e is FormatException or InvalidCastException or NotSupportedException or ArgumentException or OverflowException)
            {
                throw new InvalidWorkflowException($"'{text}' is not a value of type {valueType.Name} (line {LineOf(element)}).", e);
            }
            return (ActivityWithResult)Activator.CreateInstance(typeof(Literal<>).MakeGenericType(valueType), value);
        }

        private static string LineOf(XElement element) =>
            element is System.Xml.IXmlLineInfo info && info.HasLineInfo() ? info.LineNumber.ToString(CultureInfo.InvariantCulture) : "?";

        private void ReadAttachedMember(object instance, XElement member)
        {
            var localName = member.Name.LocalName;
            switch (localName)
            {
                case "TextExpression.NamespacesForImplementation":
                    TextExpression.SetNamespacesForImplementation(instance, ReadStrings(member));
                    return;
                case "TextExpression.Namespaces":
                    TextExpression.SetNamespaces(instance, ReadStrings(member));
                    return;
                case "TextExpression.ReferencesForImplementation":
                    TextExpression.SetReferencesForImplementation(instance, ReadReferences(member));
                    return;
                case "TextExpression.References":
                    TextExpression.SetReferences(instance, ReadReferences(member));
                    return;
            }
            AttachedProperties.SetValue(instance, localName, ReadAttachedElement(member));
        }

        private object ReadAttachedElement(XElement member)
        {
            switch (member.Name.LocalName)
            {
                case "TextExpression.NamespacesForImplementation":
                case "TextExpression.Namespaces":
                    return ReadStrings(member);
                case "TextExpression.ReferencesForImplementation":
                case "TextExpression.References":
                    return ReadReferences(member);
            }
            var children = member.Elements().ToList();
            if (children.Count == 1)
            {
                return children[0].Name == XName.Get("Null", XamlNamespace) ? null : TryReadObject(children[0], null) ?? (object)children[0];
            }
            return children.Count == 0 ? member.Value : member;
        }

        private static List<string> ReadStrings(XElement member) =>
            member.Descendants().Where(e => !e.HasElements).Select(e => e.Value.Trim()).Where(v => v.Length > 0).ToList();

        private static List<AssemblyReference> ReadReferences(XElement member) =>
            ReadStrings(member).Select(n => new AssemblyReference { AssemblyName = new AssemblyName(n) }).ToList();

        private UnresolvedActivity ReadUnresolved(XElement element)
        {
            var activity = new UnresolvedActivity(element);
            var name = element.Attribute(XName.Get("Name", XamlNamespace))?.Value;
            if (name != null)
            {
                _names[name] = activity;
            }
            foreach (var attribute in element.Attributes().Where(a => !a.IsNamespaceDeclaration))
            {
                if (attribute.Name.LocalName == "DisplayName" && attribute.Name.Namespace == XNamespace.None)
                {
                    activity.DisplayName = attribute.Value;
                }
                else if (attribute.Name.LocalName.Contains('.'))
                {
                    AttachedProperties.SetValue(activity, attribute.Name.LocalName, attribute.Value);
                }
            }
            foreach (var child in element.Elements())
            {
                var localName = child.Name.LocalName;
                var dot = localName.IndexOf('.');
                if (dot < 0)
                {
                    activity.AddContent(ReadObject(child, null));
                    continue;
                }
                var owner = localName.Substring(0, dot);
                if (owner != element.Name.LocalName)
                {
                    ReadAttachedMember(activity, child);
                    continue;
                }
                var member = localName.Substring(dot + 1);
                var values = child.Elements().ToList();
                if (values.Count == 0)
                {
                    activity.Properties[member] = child.Value;
                }
                else if (values.Any(v => v.Attribute(XName.Get("Key", XamlNamespace)) != null))
                {
                    var keyed = new Dictionary<string, object>();
                    foreach (var value in values)
                    {
                        keyed[value.Attribute(XName.Get("Key", XamlNamespace))?.Value ?? string.Empty] = ReadObject(value, null);
                    }
                    activity.Properties[member] = keyed;
                }
                else if (values.Count == 1)
                {
                    var value = ReadObject(values[0], null);
                    if (value is Reference reference)
                    {
                        _fixups.Add(() => activity.Properties[member] = Lookup(reference));
                    }
                    activity.Properties[member] = value;
                }
                else
                {
                    activity.Properties[member] = values.Select(v => ReadObject(v, null)).ToList();
                }
            }
            return activity;
        }

        private Type ResolveElementType(XElement element)
        {
            var typeArguments = element.Attribute(XName.Get("TypeArguments", XamlNamespace))?.Value;
            var arguments = typeArguments == null ? Array.Empty<Type>() : SplitTypeList(typeArguments).Select(t => ResolveTypeName(t, element)).ToArray();
            return ResolveType(element.Name.Namespace.NamespaceName, element.Name.LocalName, arguments, false);
        }

        /// <summary>A XAML type name ("InArgument(scg:List(x:String))", "x:String[]") as a type; prefixes are those in scope at the element.</summary>
        internal static Type ResolveTypeName(string name, XElement scope)
        {
            if (string.IsNullOrWhiteSpace(name))
            {
                return typeof(object);
            }
            name = name.Trim();
            if (name.EndsWith("[]", StringComparison.Ordinal))
            {
                return ResolveTypeName(name.Substring(0, name.Length - 2), scope).MakeArrayType();
            }
            var open = name.IndexOf('(');
            var arguments = Array.Empty<Type>();
            if (open >= 0 && name.EndsWith(')'))
            {
                arguments = SplitTypeList(name.Substring(open + 1, name.Length - open - 2)).Select(t => ResolveTypeName(t, scope)).ToArray();
                name = name.Substring(0, open);
            }
            var colon = name.IndexOf(':');
            var prefix = colon < 0 ? string.Empty : name.Substring(0, colon);
            var localName = name.Substring(colon + 1);
            var ns = prefix.Length == 0 ? scope.GetDefaultNamespace() : scope.GetNamespaceOfPrefix(prefix);
            if (ns == null)
            {
                throw new InvalidWorkflowException($"The prefix '{prefix}' of type '{name}' is not declared in the workflow file.");
            }
            return ResolveType(ns.NamespaceName, localName, arguments, true);
        }

        private static IEnumerable<string> SplitTypeList(string list)
        {
            var depth = 0;
            var start = 0;
            for (var i = 0; i < list.Length; i++)
            {
                switch (list[i])
                {
                    case '(':
                        depth++;
                        break;
                    case ')':
                        depth--;
                        break;
                    case ',' when depth == 0:
                        yield return list.Substring(start, i - start).Trim();
                        start = i + 1;
                        break;
                }
            }
            if (list.Substring(start).Trim().Length > 0)
            {
                yield return list.Substring(start).Trim();
            }
        }

        /// <summary>
        /// The type a XAML namespace and name stand for. A type that is not loaded yields null
        /// for an element (read as UnresolvedActivity), or a placeholder type of the same full
        /// name for a type name (argument and variable types).
        /// </summary>
        private static Type ResolveType(string xmlNamespace, string localName, Type[] arguments, bool placeholder)
        {
            var clrName = arguments.Length > 0 ? localName + "`" + arguments.Length : localName;
            Type found = null;
            if (xmlNamespace == XamlNamespace)
            {
                // x:Array resolves to no type here, so an x:Array element is read as an
                // UnresolvedActivity instead of being built into an array as System.Xaml does.
                if (localName == "Array" || !XamlTypes.TryGetValue(localName, out found))
                {
                    found = null;
                }
            }
            else if (xmlNamespace == ActivitiesNamespace)
            {
                found = ActivitiesClrNamespaces.Select(n => typeof(Activity).Assembly.GetType(n + "." + clrName)).FirstOrDefault(t => t != null);
            }
            else if (xmlNamespace.StartsWith("clr-namespace:", StringComparison.Ordinal))
            {
                var parts = xmlNamespace.Substring(14).Split(';');
                var clrNamespace = parts[0];
                var assembly = parts.Skip(1).Select(p => p.Trim()).FirstOrDefault(p => p.StartsWith("assembly=", StringComparison.Ordinal))?.Substring(9);
                found = FindClrType(clrNamespace + "." + clrName, assembly);
                if (found == null && placeholder)
                {
                    found = PlaceholderTypes.Get(clrNamespace, clrName);
                }
            }
            // A type name that cannot be resolved yields an empty placeholder type from a dynamic
            // assembly, where System.Xaml throws for an unknown type.
            if (found == null)
            {
                if (!placeholder)
                {
                    return null;
                }
                found = PlaceholderTypes.Get(xmlNamespace, clrName);
            }
            if (arguments.Length > 0)
            {
                if (!found.IsGenericTypeDefinition)
                {
                    return placeholder ? found : null;
                }
                return found.MakeGenericType(arguments);
            }
            return found;
        }

        private static Type FindClrType(string fullName, string assemblyName)
        {
            var type = Type.GetType(fullName, false);
            if (type != null)
            {
                return type;
            }
            if (assemblyName == "System.Activities" || assemblyName == null)
            {
                type = typeof(Activity).Assembly.GetType(fullName);
                if (type != null)
                {
                    return type;
                }
            }
            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (assembly.IsDynamic && assembly.GetName().Name == PlaceholderTypes.AssemblyName)
                {
                    continue;
                }
                try
                {
                    type = assembly.GetType(fullName, false);
                }
                catch (Exception e) when (e is IOException or BadImageFormatException or TypeLoadException)
                {
                    type = null;
                }
                if (type != null)
                {
                    return type;
                }
            }
            return null;
        }
    }

    /// <summary>
    /// Types named in a workflow file whose assembly is not loaded (argument and variable types of
    /// activity packages): a type of the same namespace and name, so callers still read the name.
    /// </summary>
    internal static class PlaceholderTypes
    {
        internal const string AssemblyName = "System.Activities.UnresolvedTypes";

        private static readonly Dictionary<string, Type> Types = new Dictionary<string, Type>();
        private static System.Reflection.Emit.ModuleBuilder _module;

        internal static bool IsPlaceholder(Type type) => type.Assembly.IsDynamic && type.Assembly.GetName().Name == AssemblyName;

        internal static Type Get(string clrNamespace, string clrName)
        {
            var ns = clrNamespace.Contains("://") ? "Unresolved" : clrNamespace;
            var fullName = ns + "." + clrName;
            lock (Types)
            {
                if (Types.TryGetValue(fullName, out var type))
                {
                    return type;
                }
                _module ??= System.Reflection.Emit.AssemblyBuilder
                    .DefineDynamicAssembly(new AssemblyName(AssemblyName), System.Reflection.Emit.AssemblyBuilderAccess.Run)
                    .DefineDynamicModule(AssemblyName);
                var builder = _module.DefineType(fullName, TypeAttributes.Public | TypeAttributes.Class);
                var tick = clrName.IndexOf('`');
                if (tick > 0)
                {
                    var count = int.Parse(clrName.Substring(tick + 1), CultureInfo.InvariantCulture);
                    builder.DefineGenericParameters(Enumerable.Range(1, count).Select(i => "T" + i).ToArray());
                }
                type = builder.CreateType();
                Types[fullName] = type;
                return type;
            }
        }
    }
}
