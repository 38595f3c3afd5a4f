/*
 * Generates the C# source for a project's object repository descriptors from the object models
 * that an IObjectBrowseService returns for a target directory. GenerateCodeAsyncInternal stores
 * the project name, then GetCodeInternal uses Roslyn SyntaxFactory to build two namespaces.
 * {project}.ObjectRepository holds a static Descriptors class with one nested static class per app
 * and one static property per screen. {project}._Implementation holds the descriptor definition
 * classes and one class per screen or element, in nested namespaces that follow the
 * app/screen/element path. While building, GenerateObjectsClass and the constructor generators
 * record each model reference and its generated name in _referencesToNameMap; a snapshot taken
 * before the build is compared with it afterwards, and renamed references are reported through
 * BeforeObjectRepositoryChanged.
 */
using System;
using System.Collections.Generic;
using System.IO.Abstractions;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using UiPath.CodedWorkflows.ObjectRepository.Shared;
using UiPath.Shared;
using UiPath.Studio.CodedWorkflow.Shared.Interfaces;
using UiPath.Studio.CodedWorkflow.Shared.Models;
using UiPath.Studio.CodedWorkflow.Shared.Utils;
using UiPath.Studio.ObjectBrowser.Core.Interfaces;
using UiPath.Studio.ObjectBrowser.Workflow.Services;
using UiPath.Studio.Plugin.Workflow.Contracts.ObjectBrowser.Models;

namespace UiPath.Studio.CodedWorkflow.Shared.Services;

/// <summary>
/// Instances keep state across generations: the cached browse service, the project name of the
/// latest run and the reference-to-name map. One instance's generations therefore depend on each
/// other.
/// </summary>
internal class ObjectRepositoryCodeGeneratorService : BaseCodeGeneratorService, IObjectRepositoryCodeGeneratorService
{
    /// <summary>
    /// Optional factory for the browse service; when it is null, GetObjectBrowserService constructs
    /// an ObjectBrowseService itself.
    /// </summary>
    private readonly Func<IObjectBrowseService> _objectBrowserServiceFunc;
    /// <summary>
    /// Element, Screen and App are compared against ObjectModel.Type when filtering models; Element
    /// and Screen also name properties of the generated definition classes.
    /// </summary>
    private const string Element = "Element";
    private const string Screen = "Screen";
    private const string App = "App";
    /// <summary>
    /// Name of the root static class in the generated ObjectRepository namespace and the first path
    /// segment built by GetObjectReferenceSyntax.
    /// </summary>
    private const string Descriptors = "Descriptors";
    private const string ObjectRepository = "ObjectRepository";
    /// <summary>
    /// Raised from GetCodeInternal with a map from reference to new generated name, only for
    /// references that existed before the regeneration and whose name changed.
    /// </summary>
    public event UiPath.Shared.AsyncEventHandler<Dictionary<string, string>>? BeforeObjectRepositoryChanged;

    /// <summary>
    /// Maps a model reference to its generated name: the app class name for apps, and the display
    /// name for screens and elements. Entries are written during generation and overwritten on
    /// later runs; nothing in this class removes them.
    /// </summary>
    private readonly Dictionary<string, string> _referencesToNameMap = new();
    private readonly IActivityObjectInspector? _activityObjectInspector;
    /// <summary>
    /// Lazily created cache; it stays null while the factory returns null, so each call to
    /// GetObjectBrowserService invokes the factory again.
    /// </summary>
    private IObjectBrowseService? _objectBrowseService;
    /// <summary>
    /// Project name of the most recent generation; namespace names are built from it, so it must be
    /// set before any syntax is built.
    /// </summary>
    private string _projectName;

    public ObjectRepositoryCodeGeneratorService(IFileSystem fileSystem, ICodedWorkflowFileSystemService codedWfSystem,
        ICodedWorkflowFileService codedWorkflowFileService, ICodedWorkflowDirectoryProviderService directoryProviderService,
        IActivityObjectInspector? activityObjectInspector = null, Func<IObjectBrowseService>? objectBrowserServiceFunc = null)
        : base(fileSystem, codedWfSystem, codedWorkflowFileService, directoryProviderService)
    {
        _activityObjectInspector = activityObjectInspector;
        _objectBrowserServiceFunc = objectBrowserServiceFunc;
    }
    
    /// <summary>
    /// Returns null when no browse service can be obtained; otherwise it delegates the
    /// monitored-source lookup for the path.
    /// </summary>
    public LibrarySourceModelDirectoryMonitor? GetMonitorSource(string path)
    {
        return GetObjectBrowserService()?.GetMonitoredSource(path);
    }

    /// <summary>
    /// Generation also needs a browse service, so the first check creates and caches one.
    /// </summary>
    public override bool CanGenerate(string projectDirectory)
    {
        return base.CanGenerate(projectDirectory) && IsPlatformAvailable();
    }

    public override string GetOutputPath(string projectDirectory)
    {
        return _directoryProviderService.GetCodedWorkflowObjectsPath(projectDirectory);
    }

    /// <summary>
    /// Creates the service once: from the factory when one was given, otherwise directly. If the
    /// factory throws, the exception is swallowed and a directly constructed ObjectBrowseService is
    /// cached instead. A factory that returns null leaves the cache empty.
    /// </summary>
    public IObjectBrowseService? GetObjectBrowserService()
    {
        try
        {
            _objectBrowseService ??= _objectBrowserServiceFunc != null
                ? _objectBrowserServiceFunc?.Invoke()
                : new ObjectBrowseService(_fileSystem, _activityObjectInspector);
            return _objectBrowseService;
        }
        catch (Exception)
        {
            _objectBrowseService = new ObjectBrowseService(_fileSystem, _activityObjectInspector);
            return _objectBrowseService;
        }
    }

    private bool IsPlatformAvailable()
    {
        return GetObjectBrowserService() != null;
    }

    /// <summary>
    /// The project name is stored first because GenerateObjectsClass, ImplementationNamespace and
    /// GetNamespacesFromCompilation all derive namespace names from it.
    /// </summary>
    protected override async Task<string> GenerateCodeAsyncInternal(GenerateCodeOptions codeOptions)
    {
        _projectName = codeOptions.ProjectName;
        return await GetCodeInternal(codeOptions.TargetDirectory);
    }

    /// <summary>
    /// Without a browse service the unit stays empty, and GetCodeInternal then emits only the using
    /// directive. Otherwise the models found under the directory become the two namespaces, and
    /// building them updates _referencesToNameMap as a side effect.
    /// </summary>
    private async Task<CompilationUnitSyntax> BuildDescriptorsCompilationSyntax(string targetDirectory)
    {
        var compilationUnit = SyntaxFactory.CompilationUnit();
        var objectBrowser = GetObjectBrowserService();
        if (objectBrowser != null)
        {
            var librarySourceModel = objectBrowser.GetSource(targetDirectory);
            var objectModels = await objectBrowser.GetObjectsMetadataRecursiveAsync(librarySourceModel);
            // The models are materialised into a list because GenerateObjectsClass filters the
            // same sequence many times.
            var (objectsClassNamespace, descriptorClassNamespace) = GenerateObjectsClass(objectModels.ToList(), Descriptors);
            compilationUnit = compilationUnit.AddMembers(objectsClassNamespace, descriptorClassNamespace).NormalizeWhitespace();
        }

        return compilationUnit;
    }

    /// <summary>
    /// The map is copied before the build because the build rewrites it in place. The copy is the
    /// baseline for the differences.
    /// </summary>
    private async Task<string> GetCodeInternal(string targetDirectory)
    {
        var oldEntries = new Dictionary<string, string>(_referencesToNameMap);
        var objectsCompilationUnit = await BuildDescriptorsCompilationSyntax(targetDirectory);
        // On the first generation of an instance the map is empty, so no change event is raised
        // then.
        if (oldEntries.Any())
        {
            var differences = GetDifferingValues(oldEntries, _referencesToNameMap);
            if (differences.Any())
                await AsyncEventInvoker.SafeInvokeAsync(BeforeObjectRepositoryChanged, this, differences);
        }

        // Both namespaces are picked out by their names and re-added to a fresh unit. A namespace
        // that is not found, as with an empty unit, is simply left out.
        var (objectNamespace, descriptorNamespace) = GetNamespacesFromCompilation(objectsCompilationUnit);
        var resultCompilationUnit = SyntaxFactory.CompilationUnit();

        if (objectNamespace is not null) resultCompilationUnit = resultCompilationUnit.AddMembers(objectNamespace);
        if (descriptorNamespace is not null) resultCompilationUnit = resultCompilationUnit.AddMembers(descriptorNamespace);

        // Added after the namespaces are in place; usings still print ahead of the members in the
        // final text.
        resultCompilationUnit = AddUsingDirectiveIfNotExists(resultCompilationUnit, "UiPath.CodedWorkflows.DescriptorIntegration");
        return resultCompilationUnit.NormalizeWhitespace().ToFullString();
    }

    
    /// <summary>
    /// Reports only keys present in both maps whose values differ by ordinal comparison, carrying
    /// the new value; keys that were added or removed are ignored. Example: old {r1: Login}, new
    /// {r1: SignIn, r2: Cart} gives {r1: SignIn}.
    /// </summary>
    private static Dictionary<string, string> GetDifferingValues(Dictionary<string, string> oldValues, Dictionary<string, string> newValues)
    {
        var differingValues = new Dictionary<string, string>();

        foreach (var kvp in oldValues)
        {
            var key = kvp.Key;
            var oldValue = kvp.Value;

            if (newValues.TryGetValue(key, out var newValue) && !string.Equals(oldValue, newValue))
            {
                differingValues[key] = newValue;
            }
        }

        return differingValues;
    }

    /// <summary>
    /// Builds the dotted access path to an object in the generated Descriptors class, optionally
    /// prefixed by the source name and ObjectRepository. Models of other types are skipped. For
    /// apps the class name recorded in _referencesToNameMap wins, so results depend on a prior
    /// generation. Example: source Lib, an app mapped to Web, then a screen and an element gives
    /// Lib.ObjectRepository.Descriptors.Web.&lt;screen&gt;.&lt;element&gt;, with each segment from
    /// GenerateValidIdentifier.
    /// </summary>
    public string GetObjectReferenceSyntax(IEnumerable<ObjectModel> objectModels, string? sourceName)
    {
        var sb = new StringBuilder();
        if (sourceName != null)
        {
            sb.Append(sourceName);
            sb.Append('.');
            sb.Append(ObjectRepository);
            sb.Append('.');
        }

        sb.Append(Descriptors);
        foreach (var objectModel in objectModels)
        {
            if (objectModel.Type is not (App or Screen or Element))
                continue;
            sb.Append('.');
            sb.Append(objectModel.Type == App && _referencesToNameMap.TryGetValue(objectModel.Reference, out var appClassName)
                ? appClassName
                : objectModel.Name.GenerateValidIdentifier());
        }

        return sb.ToString();
    }

    /// <summary>
    /// Builds the public object tree and the implementation namespace in one pass over the apps.
    /// The implementation namespace starts with the two shared definition classes, then gains one
    /// nested namespace per generated screen and element class.
    /// </summary>
    private (NamespaceDeclarationSyntax namespaceDeclarationSyntax, NamespaceDeclarationSyntax
        implementationNamespaceDeclarationSyntax) GenerateObjectsClass(List<ObjectModel> objectModels, string className)
    {
        var objectsClass = CreateStaticClass(className);
        var implementationNamespaceDeclarationSyntax = SyntaxFactory.NamespaceDeclaration(SyntaxFactory.ParseName(ImplementationNamespace));
        var applications = objectModels.FindAll(model => model.Type == App);

        implementationNamespaceDeclarationSyntax = implementationNamespaceDeclarationSyntax.AddMembers(
            GenerateScreenDescriptorDefinition(),
            GenerateElementDescriptorDefinition()
        );

        foreach (var app in applications)
        {
            // The first model parented to the app is taken as its intermediate node, and screens
            // hang under it. An app without such a node produces no class and no map entry.
            var versionOfApp = objectModels.FirstOrDefault(x => x.ParentRef == app.Reference);
            if (versionOfApp == null) continue;

            var appName = app.Name;
            // Every model under that node is treated as a screen, whatever its Type.
            var objectProperties = objectModels.Where(x => x.ParentRef == versionOfApp.Reference) ?? [];
            // A screen property named like its enclosing app class would be a member with the same
            // name as its enclosing type, which C# rejects. In that case the app name gets the __
            // prefix.
            if (objectProperties.Any(x => x.Name == app.Name))
                appName = AsIdentifier(app.Name);

            var appClassName = AsValidIdentifier(appName);
            var appClass = CreateStaticClass(appClassName);
            // Recorded after any prefixing, so GetObjectReferenceSyntax and later change detection
            // see the final class name.
            _referencesToNameMap[app.Reference] = appClassName;
            // GenerateReadOnlyField's private readonly modifiers are replaced by static alone, so
            // this prints as static string _reference = "<app reference>"; with the reference as
            // an escaped string literal.
            appClass = appClass.AddMembers(GenerateReadOnlyField("_reference", "string").WithInitializer(
                    SyntaxFactory.EqualsValueClause(
                        SyntaxFactory.LiteralExpression(
                            SyntaxKind.StringLiteralExpression,
                            SyntaxFactory.Literal(app.Reference))))
                .WithModifiers(SyntaxFactory.TokenList(SyntaxFactory.Token(SyntaxKind.StaticKeyword))));
            foreach (var screen in objectProperties)
            {
                var screenName = AsValidIdentifier(screen.Name);
                // The __ prefix keeps the screen class apart from the _{screen} namespace segment
                // used for its elements. For example, class _Web.__Login is distinct from
                // namespace _Web._Login.
                var screenClass = CreateClass(AsIdentifier(screenName), "IScreenDescriptor");
                // The screen constructor must exist before the element pass, because
                // UpdateFirstConstructor appends each element's initialisation to it.
                screenClass = AddScreenMethods(screenClass, screen);
                var elements = objectModels.FindAll(model => model.Type == Element && model.ParentRef == screen.Reference);
                // True marks the screen level: element properties there are created with (this,
                // null), passing the screen itself as screen descriptor and no parent element.
                GenerateObjectsClassForElements(objectModels, ref screenClass, elements, $"_{appClassName}._{screenName}", ref implementationNamespaceDeclarationSyntax, true);
                // Example: app class Web and screen Login give public static
                // _Implementation._Web.__Login Login { get; private set; } = new
                // _Implementation._Web.__Login(); inside Descriptors.Web. The _Implementation name
                // resolves because both generated namespaces share the project prefix.
                appClass = appClass.AddMembers(CreateStaticPropertyWithInitializer($"_Implementation._{appClassName}.{AsIdentifier(screenName)}", screenName, $"new _Implementation._{appClassName}.{AsIdentifier(screenName)}()"));
                implementationNamespaceDeclarationSyntax = implementationNamespaceDeclarationSyntax.AddMembers(WrapWithNamespace($"_{appClassName}", screenClass));
            }

            objectsClass = objectsClass.AddMembers(appClass);
        }

        // The public tree goes in {project}.ObjectRepository. An empty model list still yields an
        // empty Descriptors class plus the two definition classes.
        return (WrapWithNamespace(_projectName + ".ObjectRepository", objectsClass), implementationNamespaceDeclarationSyntax);
    }

    /// <summary>
    /// Gives a screen class a GetDefinition accessor, the _screenDescriptor member it returns, and
    /// a parameterless constructor that fills that member. The constructor generator also records
    /// screen.Reference in the map.
    /// </summary>
    private ClassDeclarationSyntax AddScreenMethods(ClassDeclarationSyntax screenClass, ObjectModel screen)
    {
        var objectName = AsValidIdentifier(screen.Name);
        screenClass = screenClass.AddMembers(GetDescriptorDefinition());
        screenClass = screenClass.AddMembers(GenerateReadOnlyField("_screenDescriptor", "ScreenDescriptorDefinition"));
        screenClass = screenClass.AddMembers(GenerateScreenConstructor(AsIdentifier(objectName), screen.Reference, screen.Name));
        return screenClass;
    }

    /// <summary>
    /// Recursively emits one class per element and wires it into its parent. objectsClass is the
    /// parent screen or element class and is rewritten through ref. namespaceDeclarationSyntax
    /// collects each element class inside a namespace named by parentFullyQualifiedName, for
    /// example _Web._Login for a screen's elements and _Web._Login._User for children of User.
    /// </summary>
    private ClassDeclarationSyntax GenerateObjectsClassForElements(List<ObjectModel> objectModels, ref ClassDeclarationSyntax objectsClass, List<ObjectModel> elements, string parentFullyQualifiedName, ref NamespaceDeclarationSyntax namespaceDeclarationSyntax, bool isScreen = false)
    {
        foreach (var element in elements)
        {
            // Children are Element models whose ParentRef is this element, so nesting depth
            // follows the model data.
            var subElements = objectModels.FindAll(model => model.Type == Element && model.ParentRef == element.Reference);
            var objectName = AsValidIdentifier(element.Name);
            var elementClass = CreateClass(AsIdentifier(objectName), "IElementDescriptor");
            // The constructor is added before the recursive call so that child elements can append
            // their initialisations to it.
            elementClass = AddElementsMethods(elementClass, element);
            // Children are built and namespaced before this element is wrapped, so deeper
            // namespaces are added to the implementation namespace first.
            var objectClass = GenerateObjectsClassForElements(objectModels, ref elementClass, subElements, $"{parentFullyQualifiedName}._{objectName}", ref namespaceDeclarationSyntax);
            objectsClass = objectsClass.AddMembers(CreatePublicProperty($"_Implementation.{parentFullyQualifiedName}.{AsIdentifier(objectName)}", objectName));
            // At element level the child is created with (screenDescriptor, this): the constructor
            // parameter passes the screen down, and this element becomes the parent.
            // ParseTypeName("screenDescriptor") only serves to produce that identifier expression.
            // At screen level it prints, for example, User = new
            // _Implementation._Web._Login.__User(this, null);.
            objectsClass = UpdateFirstConstructor(objectsClass,
                $"_Implementation.{parentFullyQualifiedName}.{AsIdentifier(objectName)}", objectName,
                isScreen is not true ? SyntaxFactory.ParseTypeName("screenDescriptor") : SyntaxFactory.ThisExpression(),
                isScreen is not true ? SyntaxFactory.ThisExpression() : SyntaxFactory.LiteralExpression(SyntaxKind.NullLiteralExpression));
            namespaceDeclarationSyntax = namespaceDeclarationSyntax.AddMembers(WrapWithNamespace(parentFullyQualifiedName ?? "", objectClass));
        }

        return objectsClass;
    }

    /// <summary>
    /// Element classes carry screen, parent and own definition members, a GetDefinition accessor
    /// and a two-parameter constructor. GenerateElementConstructor also records element.Reference
    /// in the map.
    /// </summary>
    private ClassDeclarationSyntax AddElementsMethods(ClassDeclarationSyntax elementClass, ObjectModel element)
    {
        var objectName = AsValidIdentifier(element.Name);
        elementClass = elementClass.AddMembers(GenerateReadOnlyField("_screenDescriptor", "IScreenDescriptor"));
        elementClass = elementClass.AddMembers(GenerateReadOnlyField("_parentElementDescriptor", "IElementDescriptor"));
        elementClass = elementClass.AddMembers(GenerateReadOnlyField("_elementDescriptor", "IElementDescriptorDefinition"));
        elementClass = elementClass.AddMembers(GetElementDefinition());
        elementClass = elementClass.AddMembers(GenerateElementConstructor(AsIdentifier(objectName), element.Reference, element.Name));
        return elementClass;
    }


    /// <summary>
    /// Appends Name = new Type(left, right); to the body of the first constructor found. A class
    /// without a constructor, or a constructor without a block body, gets no assignment, and the
    /// property then stays unset.
    /// </summary>
    private static ClassDeclarationSyntax UpdateFirstConstructor(ClassDeclarationSyntax classDeclaration, string propertyFullTypeName, string propertyName, ExpressionSyntax left,ExpressionSyntax right)
    {
        var constructor = classDeclaration.Members.OfType<ConstructorDeclarationSyntax>().FirstOrDefault();
        if (constructor != null)
        {
            var propertyInitialization = SyntaxFactory.AssignmentExpression(SyntaxKind.SimpleAssignmentExpression, SyntaxFactory.IdentifierName(propertyName),
                SyntaxFactory.ObjectCreationExpression(SyntaxFactory.ParseTypeName(propertyFullTypeName)).WithArgumentList(SyntaxFactory.ArgumentList(SyntaxFactory.SeparatedList<ArgumentSyntax>(
                    new SyntaxNodeOrToken[] { SyntaxFactory.Argument(left), SyntaxFactory.Token(SyntaxKind.CommaToken), SyntaxFactory.Argument(right) }))));

            var updatedConstructor = constructor.WithBody(constructor.Body?.AddStatements(SyntaxFactory.ExpressionStatement(propertyInitialization)));
            return classDeclaration.ReplaceNode(constructor, updatedConstructor);
        }

        return classDeclaration;
    }

    private static ClassDeclarationSyntax CreateStaticClass(string className)
    {
        return SyntaxFactory.ClassDeclaration(className)
            .AddModifiers(SyntaxFactory.Token(SyntaxKind.PublicKeyword), SyntaxFactory.Token(SyntaxKind.StaticKeyword));
    }

    private static ClassDeclarationSyntax CreateClass(string className, string baseClass)
    {
        return SyntaxFactory.ClassDeclaration(className)
            .AddModifiers(SyntaxFactory.Token(SyntaxKind.PublicKeyword))
            .AddBaseListTypes(SyntaxFactory.SimpleBaseType(SyntaxFactory.ParseTypeName(baseClass)));
    }

    private static string AsValidIdentifier(string identifier)
    {
        return identifier.GenerateValidIdentifier();
    }

    /// <summary>
    /// Produces T name { get; private set; } without leading modifiers; the callers add public, or
    /// public static.
    /// </summary>
    private static PropertyDeclarationSyntax CreateProperty(string typeName, string identifier)
    {
        var typeSyntax = SyntaxFactory.ParseTypeName(typeName);
        var nameSyntax = SyntaxFactory.Identifier(identifier);
        return SyntaxFactory.PropertyDeclaration(typeSyntax, nameSyntax)
            .AddAccessorListAccessors(
                SyntaxFactory.AccessorDeclaration(
                        SyntaxKind.GetAccessorDeclaration)
                    .WithSemicolonToken(SyntaxFactory.Token(SyntaxKind.SemicolonToken)),
                SyntaxFactory.AccessorDeclaration(
                        SyntaxKind.SetAccessorDeclaration)
                    .WithModifiers(SyntaxFactory.TokenList(SyntaxFactory.Token(SyntaxKind.PrivateKeyword)))
                    .WithSemicolonToken(SyntaxFactory.Token(SyntaxKind.SemicolonToken)));
    }

    /// <summary>
    /// Prints as public static T name { get; private set; } = initializer; with the initializer
    /// text parsed as an expression.
    /// </summary>
    private static PropertyDeclarationSyntax CreateStaticPropertyWithInitializer(string typeName, string identifier, string initializer)
    {
        return CreateProperty(typeName, identifier)
            .WithInitializer(SyntaxFactory.EqualsValueClause(SyntaxFactory.ParseExpression(initializer)))
            .WithSemicolonToken(SyntaxFactory.Token(SyntaxKind.SemicolonToken))
            .AddModifiers(SyntaxFactory.Token(SyntaxKind.PublicKeyword), SyntaxFactory.Token(SyntaxKind.StaticKeyword));
    }

    private static PropertyDeclarationSyntax CreatePublicProperty(string typeName, string identifier)
    {
        return CreateProperty(typeName, identifier).AddModifiers(SyntaxFactory.Token(SyntaxKind.PublicKeyword));
    }

    /// <summary>
    /// No accessor list is attached to this PropertyDeclaration node, so it prints as the
    /// field-style declaration private readonly T name;.
    /// </summary>
    private static PropertyDeclarationSyntax GenerateReadOnlyField(string propertyName, string propertyType)
    {
        return SyntaxFactory.PropertyDeclaration(
                SyntaxFactory.ParseTypeName(propertyType),
                propertyName)
            .WithModifiers(
                SyntaxFactory.TokenList(
                    SyntaxFactory.Token(SyntaxKind.PrivateKeyword),
                    SyntaxFactory.Token(SyntaxKind.ReadOnlyKeyword)))
            .WithSemicolonToken(SyntaxFactory.Token(SyntaxKind.SemicolonToken));
    }

    /// <summary>
    /// ParseName accepts dotted names, so a path like _Web._Login becomes one namespace declaration
    /// nested in the implementation namespace.
    /// </summary>
    private static NamespaceDeclarationSyntax WrapWithNamespace(string namespaceName, ClassDeclarationSyntax classDeclaration)
    {
        return SyntaxFactory.NamespaceDeclaration(SyntaxFactory.ParseName(namespaceName))
            .AddMembers(classDeclaration);
    }

    /// <summary>
    /// Matches on the exact text of each using's name; a unit with no usings always gets the new
    /// directive.
    /// </summary>
    public static CompilationUnitSyntax AddUsingDirectiveIfNotExists(CompilationUnitSyntax compilationUnit, string usingDirective)
    {
        if (!compilationUnit.Usings.Any(u => u.Name?.ToString() == usingDirective))
        {
            var newUsingDirective = SyntaxFactory.UsingDirective(SyntaxFactory.ParseName(usingDirective));
            compilationUnit = compilationUnit.AddUsings(newUsingDirective);
        }

        return compilationUnit;
    }

    /// <summary>
    /// Searches only top-level namespace declarations and returns the first whose name text
    /// matches, or null.
    /// </summary>
    private static NamespaceDeclarationSyntax? GetNamespaceByName(CompilationUnitSyntax compilationUnit, string namespaceName)
    {
        return
            compilationUnit.Members.OfType<NamespaceDeclarationSyntax>()
                .FirstOrDefault(namespaceDecl => namespaceDecl.Name.ToString() == namespaceName);
    }

    /// <summary>
    /// Root of all implementation types. Its {project} prefix matches the ObjectRepository
    /// namespace, which lets the generated code reach it as _Implementation.
    /// </summary>
    private string ImplementationNamespace => $"{_projectName}._Implementation";

    /// <summary>
    /// The __ prefix separates class names from the single-underscore namespace segments and from
    /// enclosing type names.
    /// </summary>
    private static string AsIdentifier(string name) => $"__{name}";

    private (NamespaceDeclarationSyntax? objectNamespace, NamespaceDeclarationSyntax? implementationNamespace)
        GetNamespacesFromCompilation(CompilationUnitSyntax compilationUnitSyntax)
    {
        var objectNamespace = GetNamespaceByName(compilationUnitSyntax, $"{_projectName}.ObjectRepository");
        var implementationNamespace = GetNamespaceByName(compilationUnitSyntax, ImplementationNamespace);
        return (objectNamespace, implementationNamespace);
    }

    /// <summary>
    /// Internal class that every generated screen constructor instantiates. All three
    /// auto-properties have get and set so that the object initializer in GenerateScreenConstructor
    /// can assign them.
    /// </summary>
    private static ClassDeclarationSyntax GenerateScreenDescriptorDefinition()
    {
        return SyntaxFactory.ClassDeclaration("ScreenDescriptorDefinition")
            .AddModifiers(SyntaxFactory.Token(SyntaxKind.InternalKeyword))
            .AddBaseListTypes(SyntaxFactory.SimpleBaseType(SyntaxFactory.ParseTypeName("IScreenDescriptorDefinition")))
            .AddMembers(
                SyntaxFactory.PropertyDeclaration(SyntaxFactory.ParseTypeName("IScreenDescriptor"), Screen)
                    .AddModifiers(SyntaxFactory.Token(SyntaxKind.PublicKeyword))
                    .AddAccessorListAccessors(
                        SyntaxFactory.AccessorDeclaration(SyntaxKind.GetAccessorDeclaration).WithSemicolonToken(SyntaxFactory.Token(SyntaxKind.SemicolonToken)),
                        SyntaxFactory.AccessorDeclaration(SyntaxKind.SetAccessorDeclaration).WithSemicolonToken(SyntaxFactory.Token(SyntaxKind.SemicolonToken))
                    ),
                SyntaxFactory.PropertyDeclaration(SyntaxFactory.ParseTypeName("string"), "Reference")
                    .AddModifiers(SyntaxFactory.Token(SyntaxKind.PublicKeyword))
                    .AddAccessorListAccessors(
                        SyntaxFactory.AccessorDeclaration(SyntaxKind.GetAccessorDeclaration).WithSemicolonToken(SyntaxFactory.Token(SyntaxKind.SemicolonToken)),
                        SyntaxFactory.AccessorDeclaration(SyntaxKind.SetAccessorDeclaration).WithSemicolonToken(SyntaxFactory.Token(SyntaxKind.SemicolonToken))
                    ),
                SyntaxFactory.PropertyDeclaration(SyntaxFactory.ParseTypeName("string"), "DisplayName")
                    .AddModifiers(SyntaxFactory.Token(SyntaxKind.PublicKeyword))
                    .AddAccessorListAccessors(
                        SyntaxFactory.AccessorDeclaration(SyntaxKind.GetAccessorDeclaration).WithSemicolonToken(SyntaxFactory.Token(SyntaxKind.SemicolonToken)),
                        SyntaxFactory.AccessorDeclaration(SyntaxKind.SetAccessorDeclaration).WithSemicolonToken(SyntaxFactory.Token(SyntaxKind.SemicolonToken))
                    )
            );
    }

    /// <summary>
    /// Element counterpart with two extra auto-properties, ParentElement and Element, which
    /// GenerateElementConstructor sets.
    /// </summary>
    private static ClassDeclarationSyntax GenerateElementDescriptorDefinition()
    {
        return SyntaxFactory.ClassDeclaration("ElementDescriptorDefinition")
            .AddModifiers(SyntaxFactory.Token(SyntaxKind.InternalKeyword))
            .AddBaseListTypes(SyntaxFactory.SimpleBaseType(SyntaxFactory.ParseTypeName("IElementDescriptorDefinition")))
            .AddMembers(
                SyntaxFactory.PropertyDeclaration(SyntaxFactory.ParseTypeName("IScreenDescriptor"), Screen)
                    .AddModifiers(SyntaxFactory.Token(SyntaxKind.PublicKeyword))
                    .AddAccessorListAccessors(
                        SyntaxFactory.AccessorDeclaration(SyntaxKind.GetAccessorDeclaration).WithSemicolonToken(SyntaxFactory.Token(SyntaxKind.SemicolonToken)),
                        SyntaxFactory.AccessorDeclaration(SyntaxKind.SetAccessorDeclaration).WithSemicolonToken(SyntaxFactory.Token(SyntaxKind.SemicolonToken))
                    ),
                SyntaxFactory.PropertyDeclaration(SyntaxFactory.ParseTypeName("string"), "Reference")
                    .AddModifiers(SyntaxFactory.Token(SyntaxKind.PublicKeyword))
                    .AddAccessorListAccessors(
                        SyntaxFactory.AccessorDeclaration(SyntaxKind.GetAccessorDeclaration).WithSemicolonToken(SyntaxFactory.Token(SyntaxKind.SemicolonToken)),
                        SyntaxFactory.AccessorDeclaration(SyntaxKind.SetAccessorDeclaration).WithSemicolonToken(SyntaxFactory.Token(SyntaxKind.SemicolonToken))
                    ),
                SyntaxFactory.PropertyDeclaration(SyntaxFactory.ParseTypeName("string"), "DisplayName")
                    .AddModifiers(SyntaxFactory.Token(SyntaxKind.PublicKeyword))
                    .AddAccessorListAccessors(
                        SyntaxFactory.AccessorDeclaration(SyntaxKind.GetAccessorDeclaration).WithSemicolonToken(SyntaxFactory.Token(SyntaxKind.SemicolonToken)),
                        SyntaxFactory.AccessorDeclaration(SyntaxKind.SetAccessorDeclaration).WithSemicolonToken(SyntaxFactory.Token(SyntaxKind.SemicolonToken))
                    ),
                SyntaxFactory.PropertyDeclaration(SyntaxFactory.ParseTypeName("IElementDescriptor"), "ParentElement")
                    .AddModifiers(SyntaxFactory.Token(SyntaxKind.PublicKeyword))
                    .AddAccessorListAccessors(
                        SyntaxFactory.AccessorDeclaration(SyntaxKind.GetAccessorDeclaration).WithSemicolonToken(SyntaxFactory.Token(SyntaxKind.SemicolonToken)),
                        SyntaxFactory.AccessorDeclaration(SyntaxKind.SetAccessorDeclaration).WithSemicolonToken(SyntaxFactory.Token(SyntaxKind.SemicolonToken))
                    ),
                SyntaxFactory.PropertyDeclaration(SyntaxFactory.ParseTypeName("IElementDescriptor"), Element)
                    .AddModifiers(SyntaxFactory.Token(SyntaxKind.PublicKeyword))
                    .AddAccessorListAccessors(
                        SyntaxFactory.AccessorDeclaration(SyntaxKind.GetAccessorDeclaration).WithSemicolonToken(SyntaxFactory.Token(SyntaxKind.SemicolonToken)),
                        SyntaxFactory.AccessorDeclaration(SyntaxKind.SetAccessorDeclaration).WithSemicolonToken(SyntaxFactory.Token(SyntaxKind.SemicolonToken))
                    )
            );
    }

    private static MethodDeclarationSyntax GetDescriptorDefinition()
    {
        return GetMethod("IScreenDescriptorDefinition", "GetDefinition", "_screenDescriptor");
    }

    private static MethodDeclarationSyntax GetElementDefinition()
    {
        return GetMethod("IElementDescriptorDefinition", "GetDefinition", "_elementDescriptor");
    }

    /// <summary>
    /// Emits public T name() { return field; }, where the returned member is a bare identifier that
    /// must exist in the generated class.
    /// </summary>
    private static MethodDeclarationSyntax GetMethod(string returnType, string methodName, string returnValue)
    {
        return SyntaxFactory.MethodDeclaration(SyntaxFactory.ParseTypeName(returnType), methodName)
            .AddModifiers(SyntaxFactory.Token(SyntaxKind.PublicKeyword))
            .WithBody(SyntaxFactory.Block(
                SyntaxFactory.ReturnStatement(SyntaxFactory.IdentifierName(returnValue))
            ));
    }

    /// <summary>
    /// Emits a parameterless public constructor that sets _screenDescriptor to a
    /// ScreenDescriptorDefinition holding the reference, the display name and the screen instance
    /// itself; Literal escapes both strings. It also maps the reference to the display name in
    /// _referencesToNameMap, which change detection reads.
    /// </summary>
    public ConstructorDeclarationSyntax GenerateScreenConstructor(string constructorName, string reference, string displayName)
    {
        var objectCreation = SyntaxFactory.ObjectCreationExpression(
            SyntaxFactory.ParseTypeName("ScreenDescriptorDefinition")
        ).WithInitializer(
            SyntaxFactory.InitializerExpression(
                SyntaxKind.ObjectInitializerExpression,
                SyntaxFactory.SeparatedList<ExpressionSyntax>(new ExpressionSyntax[]
                {
                    SyntaxFactory.AssignmentExpression(
                        SyntaxKind.SimpleAssignmentExpression,
                        SyntaxFactory.IdentifierName("Reference"),
                        SyntaxFactory.LiteralExpression(SyntaxKind.StringLiteralExpression, SyntaxFactory.Literal(reference))),
                    SyntaxFactory.AssignmentExpression(
                        SyntaxKind.SimpleAssignmentExpression,
                        SyntaxFactory.IdentifierName("DisplayName"),
                        SyntaxFactory.LiteralExpression(SyntaxKind.StringLiteralExpression, SyntaxFactory.Literal(displayName))),
                    SyntaxFactory.AssignmentExpression(
                        SyntaxKind.SimpleAssignmentExpression,
                        SyntaxFactory.IdentifierName(Screen),
                        SyntaxFactory.ThisExpression())
                })));

        var constructor = SyntaxFactory.ConstructorDeclaration(constructorName)
            .WithModifiers(SyntaxFactory.TokenList(SyntaxFactory.Token(SyntaxKind.PublicKeyword)))
            .WithBody(SyntaxFactory.Block(
                SyntaxFactory.ExpressionStatement(
                    SyntaxFactory.AssignmentExpression(
                        SyntaxKind.SimpleAssignmentExpression,
                        SyntaxFactory.IdentifierName("_screenDescriptor"),
                        objectCreation
                    )
                )
            ));
        _referencesToNameMap[reference] = displayName;
        return constructor;
    }

    /// <summary>
    /// Emits public Name(IScreenDescriptor screenDescriptor, IElementDescriptor
    /// parentElementDescriptor). The field assignments come before the definition object because
    /// its ParentElement is read from _parentElementDescriptor; reordering would store null there.
    /// </summary>
    public ConstructorDeclarationSyntax GenerateElementConstructor(string constructorName, string reference, string displayName)
    {
        var screenDescriptorParam = SyntaxFactory.Parameter(SyntaxFactory.Identifier("screenDescriptor"))
            .WithType(SyntaxFactory.IdentifierName("IScreenDescriptor"));

        var parentElementDescriptorParam = SyntaxFactory.Parameter(SyntaxFactory.Identifier("parentElementDescriptor"))
            .WithType(SyntaxFactory.IdentifierName("IElementDescriptor"));

        var objectCreation = SyntaxFactory.ObjectCreationExpression(
                SyntaxFactory.IdentifierName("ElementDescriptorDefinition")
            ).WithInitializer(
                SyntaxFactory.InitializerExpression(
                    SyntaxKind.ObjectInitializerExpression,
                    SyntaxFactory.SeparatedList<ExpressionSyntax>(new[]
                    {
                        SyntaxFactory.AssignmentExpression(SyntaxKind.SimpleAssignmentExpression,
                            SyntaxFactory.IdentifierName("Reference"),
                            SyntaxFactory.LiteralExpression(SyntaxKind.StringLiteralExpression, SyntaxFactory.Literal(reference))),
                        SyntaxFactory.AssignmentExpression(SyntaxKind.SimpleAssignmentExpression,
                            SyntaxFactory.IdentifierName("DisplayName"),
                            SyntaxFactory.LiteralExpression(SyntaxKind.StringLiteralExpression, SyntaxFactory.Literal(displayName))),
                        SyntaxFactory.AssignmentExpression(SyntaxKind.SimpleAssignmentExpression,
                            SyntaxFactory.IdentifierName(Element),
                            SyntaxFactory.ThisExpression()),
                        SyntaxFactory.AssignmentExpression(SyntaxKind.SimpleAssignmentExpression,
                            SyntaxFactory.IdentifierName("ParentElement"),
                            SyntaxFactory.IdentifierName("_parentElementDescriptor")),
                        SyntaxFactory.AssignmentExpression(SyntaxKind.SimpleAssignmentExpression,
                            SyntaxFactory.IdentifierName(Screen),
                            SyntaxFactory.IdentifierName("screenDescriptor")),
                    })));

        var constructor = SyntaxFactory.ConstructorDeclaration(constructorName)
            .AddModifiers(SyntaxFactory.Token(SyntaxKind.PublicKeyword))
            .AddParameterListParameters(screenDescriptorParam, parentElementDescriptorParam)
            .AddBodyStatements(
                SyntaxFactory.ExpressionStatement(
                    SyntaxFactory.AssignmentExpression(SyntaxKind.SimpleAssignmentExpression,
                        SyntaxFactory.IdentifierName("_screenDescriptor"),
                        SyntaxFactory.IdentifierName("screenDescriptor"))),
                SyntaxFactory.ExpressionStatement(
                    SyntaxFactory.AssignmentExpression(SyntaxKind.SimpleAssignmentExpression,
                        SyntaxFactory.IdentifierName("_parentElementDescriptor"),
                        SyntaxFactory.IdentifierName("parentElementDescriptor"))),
                SyntaxFactory.ExpressionStatement(
                    SyntaxFactory.AssignmentExpression(SyntaxKind.SimpleAssignmentExpression,
                        SyntaxFactory.IdentifierName("_elementDescriptor"),
                        objectCreation))
            );
        // Screens and elements share the map with apps, so a display name that changes between
        // runs for the same reference surfaces in GetDifferingValues.
        _referencesToNameMap[reference] = displayName;
        return constructor;
    }
}
