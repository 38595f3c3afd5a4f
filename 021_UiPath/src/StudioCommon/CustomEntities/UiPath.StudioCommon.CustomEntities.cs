/*
 * Compiles a bundle of entity type descriptions into an in-memory .NET library. Compile checks the
 * options and identifiers, then turns the bundle into one C# syntax tree: the generated classes
 * sit in the requested namespace, and an internal static CompilerConfiguration class returns the
 * bundle and the options as JSON strings. It gathers assemblies from a fixed core set and from the
 * CLR types found in base types, interfaces, attributes and properties. It maps each assembly by
 * simple name to a metadata reference from the options, places the tree into a shared empty
 * compilation and emits it. The result holds the image bytes or the diagnostics, plus the
 * generated tree in both cases.
 */
using System;
using System.Activities.DesignViewModels;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.IO;
using System.Linq;
using System.Reflection;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Microsoft.CodeAnalysis.Emit;
using Newtonsoft.Json;

namespace UiPath.StudioCommon.CustomEntities
{
    /// <summary>
    /// Keeps one prepared compilation and derives a new one on each Compile call through Roslyn's
    /// immutable With* and Replace* methods, so the shared field never changes and the service can
    /// be reused.
    /// </summary>
    public class CustomEntityCompilerService
    {
        /// <summary>
        /// Shared compilation that does not contain any references,
        /// initialized once in the constructor.
        /// </summary>
        private readonly CSharpCompilation _compilation;

        /// <summary>
        /// Default CTOR
        /// </summary>
        public CustomEntityCompilerService()
        {
            // Produces a DLL built in Release mode for AnyCpu, with nullable annotations enabled;
            // warnings are suppressed globally.
            CSharpCompilationOptions defaultCompilationOptions =
                new CSharpCompilationOptions(
                    OutputKind.DynamicallyLinkedLibrary,
                    false)
                .WithOptimizationLevel(OptimizationLevel.Release)
                .WithPlatform(Microsoft.CodeAnalysis.Platform.AnyCpu)
                .WithNullableContextOptions(NullableContextOptions.Enable)
                .WithGeneralDiagnosticOption(ReportDiagnostic.Suppress);

            // Holds one empty placeholder tree with no assembly name and no references; Compile
            // swaps this tree for the generated one, so the placeholder must exist.
            _compilation = CSharpCompilation.Create(
                null,
                new List<SyntaxTree> { CSharpSyntaxTree.ParseText("") },
                null,
                defaultCompilationOptions);
        }

        /// <summary>
        /// Options are checked first, then identifiers, and only then is code generated and
        /// emitted; failed emits return diagnostics instead of throwing.
        /// </summary>
        public CustomEntityCompilerResult Compile(EntitiesBundle bundle, CustomDataTypesCompilerOptions options)
        {
            if (options == null)
            {
                throw new ArgumentNullException("options");
            }

            if (options.AvailableReferences == null)
            {
                throw new ArgumentException("No metadata references are available");
            }

            if (string.IsNullOrWhiteSpace(options.AssemblyName))
            {
                throw new ArgumentException("Assembly name must be specified", "bundle");
            }

            if (string.IsNullOrWhiteSpace(options.Namespace))
            {
                throw new ArgumentException("Namespace must be specified", "bundle");
            }

            // Rejects type or property names that cannot be C# identifiers before any syntax is
            // built, so they surface as ArgumentException rather than as compiler diagnostics.
            VerifyBundle(bundle, options);

            CollectBundleReferences(bundle);
            var generatedCompilationUnit = GenerateCompilationUnit(bundle, options);

            var generatedSyntaxTree = generatedCompilationUnit.SyntaxTree;

            // Union removes duplicates, so an assembly that is both a core assembly and referenced
            // by the bundle is added only once.
            var referenceAssemblies = GetDefaultReferenceAssemblies();
            referenceAssemblies = referenceAssemblies.Union(CollectBundleReferences(bundle));

            // Select is deferred, so this lambda runs and may throw only when WithReferences
            // consumes the sequence.
            var references = referenceAssemblies.Select(clrAssembly =>
            {
                // The simple name, such as "System.Runtime", is the lookup key; version and public
                // key play no part in matching.
                var clrName = clrAssembly.GetName().Name;
                if (clrName == null)
                {
                    throw new ArgumentNullException(nameof(clrAssembly));
                }

                // The TryGetValue result is not checked; a missing key and a key mapped to null
                // both leave metadataRef null and are rejected the same way.
                options.AvailableReferences.TryGetValue(clrName, out var metadataRef);
                if (metadataRef == null)
                {
                    throw new ArgumentException($"{clrName} not found in available references.");
                }

                return metadataRef;
            });

            var compilation = _compilation.WithAssemblyName(options.AssemblyName).WithReferences(references);

            // The compilation has exactly one tree, the constructor's placeholder, so First()
            // picks it for replacement.
            compilation = compilation.ReplaceSyntaxTree(compilation.SyntaxTrees.First(), generatedSyntaxTree);

            using (var stream = new MemoryStream())
            {
                // Emit writes the PE image into the memory stream; its bytes are copied out only
                // when Success is true.
                var compilationResult = compilation.Emit(stream);
                if (compilationResult.Success)
                {
                    return new CustomEntityCompilerResult
                    {
                        Bytes = stream.ToArray(),
                        SyntaxTree = generatedSyntaxTree,
                        Success = true
                    };
                }

                // On failure Bytes is null and the full diagnostic list is returned, which lets
                // callers map errors back to the returned syntax tree.
                return new CustomEntityCompilerResult()
                {
                    Bytes = null,
                    SyntaxTree = generatedSyntaxTree,
                    Success = false,
                    CompilationErrors = compilationResult.Diagnostics
                };
            }
        }

        /// <summary>
        /// Walks each bundle type's base type, interfaces, attributes and properties and collects
        /// the assemblies that declare the CLR types found; the HashSet keeps each assembly once.
        /// </summary>
        public static IEnumerable<Assembly> CollectBundleReferences(EntitiesBundle bundle)
        {
            HashSet<Assembly> set = new HashSet<Assembly>();

            // Local function that takes care of adding assemblies to the `HashSet`.
            void AddAssemblies(Type type)
            {
                // References without a CLR type and missing generic arguments end up here as null
                // and add nothing.
                if (type == null)
                {
                    return;
                }

                // GetAllInterfaces also returns the base class chain, so for a type deriving from
                // a framework class the assemblies of every ancestor are added as well.
                set.Add(type.Assembly);
                foreach (var i in GetAllInterfaces(type))
                {
                    set.Add(i.Assembly);
                }

                // Process generic arguments
                if (type.IsGenericType)
                {
                    // Recurses into generic arguments, so for List<Foo> the assembly of Foo is
                    // added alongside the one of List<>.
                    foreach (var arg in type.GetGenericArguments())
                    {
                        AddAssemblies(arg);
                    }
                }
            }

            // Covers both parts of an entity type reference: its own CLR type when set, and its
            // type arguments, each handled recursively.
            void AddEntityTypeRefAssemblies(EntityTypeReference type)
            {
                if (type == null)
                {
                    return;
                }

                var clrType = type.ClrType;
                if (clrType != null)
                {
                    AddAssemblies(clrType);
                }

                if (type.TypeArguments != null)
                {
                    foreach (var ta in type.TypeArguments)
                    {
                        AddEntityTypeRefAssemblies(ta);
                    }
                }
            }

            // An attribute adds its own type, constructor arguments declared as type references
            // whose value is a Type, and named arguments of the same kind.
            void AddAttributeAssemblies(EntityAttribute attr)
            {
                AddEntityTypeRefAssemblies(attr.Type);

                foreach (var cArg in attr.ConstructorArguments)
                {
                    if (cArg.Type.ClrType == typeof(EntityTypeReference) && cArg.Value is Type cArgClrType)
                    {
                        AddAssemblies(cArgClrType);
                    }
                }

                foreach (var namedArg in attr.NamedArguments)
                {
                    if (namedArg.Value.Type.ClrType != typeof(EntityTypeReference))
                    {
                        continue;
                    }

                    // ResourceType is read through TryResolveValue and converted back to an
                    // EntityTypeReference so that its type arguments are walked too; other named
                    // arguments use their raw Type value.
                    if (namedArg.Name == "ResourceType")
                    {
                        if (namedArg.Value.TryResolveValue(out object resolvedValue) && resolvedValue is Type type)
                        {
                            AddEntityTypeRefAssemblies((EntityTypeReference)type);
                        }
                    }
                    else if (namedArg.Value.Value is Type namedArgClrType)
                    {
                        AddAssemblies(namedArgClrType);
                    }
                }
            }

            // First, gather external type references
            foreach (var type in bundle.Types)
            {
                // A null base type is ignored by the guard inside AddEntityTypeRefAssemblies.
                AddEntityTypeRefAssemblies(type.BaseType);
                // Missing interface and attribute lists are treated as empty.
                foreach (var refTypeRef in type.ImplementedInterfaces ?? Array.Empty<EntityTypeReference>())
                {
                    AddEntityTypeRefAssemblies(refTypeRef);
                }

                foreach (var attr in type.Attributes ?? Array.Empty<EntityAttribute>())
                {
                    AddAttributeAssemblies(attr);
                }

                foreach (var prop in type.Properties)
                {
                    AddEntityTypeRefAssemblies(prop.Type);
                    // Collection properties also add the assembly of their element type.
                    if (prop.CollectionGenericType != null)
                    {
                        AddEntityTypeRefAssemblies(prop.CollectionGenericType);
                    }

                    foreach (var attr in prop.Attributes ?? Array.Empty<EntityAttribute>())
                    {
                        AddAttributeAssemblies(attr);
                    }
                }
            }

            return set;
        }

        /// <summary>
        /// Core assemblies every generated library references; on .NET Core several of these typeof
        /// lookups resolve to the same assembly, which the HashSet merges.
        /// </summary>
        internal IEnumerable<Assembly> GetDefaultReferenceAssemblies()
        {
            return new HashSet<Assembly>
            {
                // Add core references
                typeof(Guid).Assembly,
                typeof(object).Assembly,
                typeof(System.IO.File).Assembly,
                typeof(System.Collections.Generic.ISet<>).Assembly,
                typeof(System.ComponentModel.INotifyPropertyChanged).Assembly,
                typeof(System.Runtime.CompilerServices.ITuple).Assembly,
                typeof(System.Tuple).Assembly,

                // Add explicit assembly references
                Assembly.Load("netstandard"),
                Assembly.Load("System.Runtime"),
            };
        }

        /// <summary>
        /// Builds the full compilation unit: the assembly attributes, the namespace holding the
        /// generated classes, and CompilerConfiguration in the global namespace beside it.
        /// </summary>
        internal CompilationUnitSyntax GenerateCompilationUnit(
            EntitiesBundle bundle,
            CustomDataTypesCompilerOptions options)
        {
            // No using directives are emitted, so every type name in the generated code must be
            // fully qualified.
            IEnumerable<UsingDirectiveSyntax> GetUsingDirectives()
            {
                return Array.Empty<UsingDirectiveSyntax>();
            }

            if (bundle == null)
            {
                throw new ArgumentNullException("bundle");
            }

            // An empty bundle is rejected because it would compile into a library without entity
            // types.
            if (!bundle.Types.Any())
            {
                throw new ArgumentException("Bundle does not contain any types", "bundle");
            }

            var bundleGenerator = new CustomEntityBundleGenerator(bundle);

            var classDeclarations = bundleGenerator.GenerateClasses();

            // Add compiler configuration class
            var compilerConfigurationClassDeclaration =
                GenerateCompilerConfigurationClassDeclaration(bundle, options);

            // Create a namespace: (namespace CustomTypes {...})
            var @namespace = SyntaxFactory.NamespaceDeclaration(SyntaxFactory.ParseName(options.Namespace))
                .WithMembers(SyntaxFactory.List<MemberDeclarationSyntax>(classDeclarations));

            // Add the namespace and the configuration class to the unit.
            var members = SyntaxFactory.List<MemberDeclarationSyntax>(new List<MemberDeclarationSyntax>
            {
                @namespace,
                compilerConfigurationClassDeclaration
            });
            // Emits [assembly: global::System.Reflection.AssemblyVersion("1.0.0")] with a fixed
            // version, followed by one attribute per bundle metadata entry; the global:: alias
            // keeps resolution correct even if the bundle defines a namespace named System.
            var unit =
                SyntaxFactory.CompilationUnit()
                    .WithAttributeLists(SyntaxFactory.List(new[]
                    {
                        SyntaxFactory.AttributeList(
                                SyntaxFactory.SingletonSeparatedList(
                                    SyntaxFactory.Attribute(SyntaxFactory.QualifiedName(
                                            SyntaxFactory.QualifiedName(
                                                SyntaxFactory.AliasQualifiedName(SyntaxFactory.IdentifierName(
                                                    SyntaxFactory.Token(SyntaxKind.GlobalKeyword)),
                                                    SyntaxFactory.IdentifierName("System")),
                                                SyntaxFactory.IdentifierName("Reflection")),
                                            SyntaxFactory.IdentifierName("AssemblyVersion")))
                                        .WithArgumentList(SyntaxFactory.AttributeArgumentList(
                                            SyntaxFactory.SingletonSeparatedList(
                                                SyntaxFactory.AttributeArgument(
                                                    SyntaxFactory.LiteralExpression(
                                                        SyntaxKind.StringLiteralExpression,
                                                        SyntaxFactory.Literal("1.0.0"))))))))
                                .WithTarget(
                                    SyntaxFactory.AttributeTargetSpecifier(
                                        SyntaxFactory.Token(SyntaxKind.AssemblyKeyword))),
                        }
                        // add the bundle metadata as assembly attributes
                        .Concat(
                            SyntaxTreeHelpers.GenerateAssemblyMetadataAttributes(
                                bundle.Metadata ?? ImmutableDictionary<string, string>.Empty))))
                    .WithUsings(SyntaxFactory.List(GetUsingDirectives()))
                    .WithMembers(members);

            // Normalize whitespace.
            return unit.NormalizeWhitespace();
        }

        /// <summary>
        /// Accepts a leading letter or underscore followed by letters, digits or underscores; for
        /// example "_id2" and "Name" pass, while "2id", "my-name" and "" fail. char.IsLetter admits
        /// Unicode letters, so "Größe" also passes.
        /// </summary>
        private static bool IsPossibleValidIdentifier(string name)
        {
            if (string.IsNullOrWhiteSpace(name))
            {
                return false;
            }

            if ((name[0] != '_') && !char.IsLetter(name[0]))
            {
                return false;
            }

            for (var i = 1; i < name.Length; i++)
            {
                if (!char.IsLetterOrDigit(name[i]) && (name[i] != '_'))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Throws at the first invalid type or property name, naming the bundle's assembly in the
        /// message.
        /// </summary>
        private static void VerifyBundle(EntitiesBundle bundle, CustomDataTypesCompilerOptions options)
        {
            foreach (var type in bundle.Types)
            {
                if (!IsPossibleValidIdentifier(type.Name))
                {
                    throw new ArgumentException("Unsupported type identifier: '" + type.Name + "' in bundle : " + options.AssemblyName, "bundle");
                }

                foreach (var property in type.Properties)
                {
                    if (!IsPossibleValidIdentifier(property.Name))
                    {
                        throw new ArgumentException($"Unsupported property identifier: '{property.Name}', in type: {type.Name}, in bundle: {options.AssemblyName}", "bundle");
                    }
                }
            }
        }

        /// <summary>
        /// The generated class is internal static and holds two methods, so the compiled library
        /// carries the bundle and the options it was built from as JSON text.
        /// </summary>
        private static ClassDeclarationSyntax GenerateCompilerConfigurationClassDeclaration(
            EntitiesBundle bundle,
            CustomDataTypesCompilerOptions options)
        {
            return SyntaxFactory.ClassDeclaration("CompilerConfiguration")
                .WithModifiers(
                    SyntaxFactory.TokenList(SyntaxFactory.Token(SyntaxKind.InternalKeyword),
                        SyntaxFactory.Token(SyntaxKind.StaticKeyword)))
                .WithMembers(SyntaxFactory.List<MemberDeclarationSyntax>(
                    new List<MemberDeclarationSyntax>
                    {
                        GenerateMethodDeclaration("GetBundleJson", bundle),
                        GenerateMethodDeclaration("GetCompilerOptionsJson", options)
                    }));
        }

        /// <summary>
        /// Returns the interfaces whose IsPublic matches the flag, followed by every base class up
        /// to object; nested interfaces report IsPublic false and so are left out by default.
        /// </summary>
        internal static IEnumerable<Type> GetAllInterfaces(
            Type type, bool isPublic = true)
        {
            var classInterfaces = type.GetInterfaces()
                .Where(i => i.IsPublic == isPublic);
            var baseTypes = new List<Type>();

            var bt = type.BaseType;
            while (bt != null)
            {
                baseTypes.Add(bt);
                bt = bt.BaseType;
            }
            return classInterfaces.Concat(baseTypes);
        }

        /// <summary>
        /// Serializes the item with Json.NET's default settings and wraps it as public static
        /// string Name() { return "&lt;json&gt;"; }; SyntaxFactory.Literal escapes quotes and
        /// backslashes, so the JSON text is preserved when the generated method is compiled.
        /// </summary>
        internal static MethodDeclarationSyntax GenerateMethodDeclaration<T>(string methodName, T serializableItem)
        {
            var serialiezedItem = JsonConvert.SerializeObject(serializableItem);
            return SyntaxFactory.MethodDeclaration(
                    SyntaxFactory.PredefinedType(SyntaxFactory.Token(SyntaxKind.StringKeyword)),
                    SyntaxFactory.Identifier(methodName))
                .WithModifiers(
                    SyntaxFactory.TokenList(SyntaxFactory.Token(SyntaxKind.PublicKeyword),
                        SyntaxFactory.Token(SyntaxKind.StaticKeyword)))
                .WithBody(SyntaxFactory.Block(
                    SyntaxFactory.SingletonList<StatementSyntax>(
                        SyntaxFactory.ReturnStatement(
                            SyntaxFactory.LiteralExpression(
                                SyntaxKind.StringLiteralExpression,
                                SyntaxFactory.Literal(serialiezedItem))))));
        }
    }
}
