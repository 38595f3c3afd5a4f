/*
 * Generates, for each coded workflow entry point, a C# source file that holds a workflow activity
 * wrapper, and writes it under the execution install directory. GenerateEnrichedEntryPoints works
 * out the output path from where the entry point lives. GenerateEntryPointInternal then builds a
 * compilation unit with merged using directives, one namespace, a public parent class deriving
 * from System.Activities.Activity, and a child class supplied by the derived generator. The parent
 * exposes argument properties, and its constructor builds the child with each child property bound
 * to the parent's through Argument.CreateReference. The protected helpers emit the pieces a
 * derived child class needs: the workflow method call, a Run wrapper, and packing results into a
 * string-to-object dictionary. The overridable filter properties are checked in each builder that
 * emits properties, bindings or call arguments.
 */
using System;
using System.Collections.Generic;
using System.IO.Abstractions;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Microsoft.CodeAnalysis.Simplification;
using NuGet.Versioning;
using UiPath.Studio.CodedWorkflow.Shared.Extensions;
using UiPath.Studio.CodedWorkflow.Shared.Interfaces;
using UiPath.Studio.CodedWorkflow.Shared.Models;
using UiPath.Studio.CodedWorkflow.Shared.Utils;
using static Microsoft.CodeAnalysis.CSharp.SyntaxFactory;

namespace UiPath.Studio.CodedWorkflow.Shared.Services
{
    /// <summary>
    /// Derived classes must supply the child class declaration and the void check. They can also
    /// add template usings and filter argument types by overriding the virtual properties.
    /// </summary>
    internal abstract class BaseEntrypointCodeGeneratorService : IEntrypointGeneratorService
    {
        /// <summary>
        /// Protected so derived generators share the same file system abstraction; every directory
        /// creation and file write in this class goes through it.
        /// </summary>
        protected readonly IFileSystem _fileSystem;

        /// <summary>
        /// Resolves both the install directory and the generated content directory from the target
        /// directory.
        /// </summary>
        private readonly ICodedWorkflowDirectoryProviderService _codedWorkflowDirectoryProviderService;
        /// <summary>
        /// Used only by CanGenerate, to look for compilable user-defined .cs files.
        /// </summary>
        private readonly ICodedWorkflowFileSystemService _codedWfFileSystem;
        /// <summary>
        /// Threshold for WrapWithControlledExecution: an installed coded workflows version at or
        /// above it makes the emitted code call CodedExecutionHelper.Run instead of
        /// ControlledExecution.Run.
        /// </summary>
        private static readonly SemanticVersion CodedWorkflowsMinimumCodedExecutionVersion = new(24, 10, 1);

        public BaseEntrypointCodeGeneratorService(
            IFileSystem fileSystem,
            ICodedWorkflowDirectoryProviderService codedWorkflowDirectoryProviderService,
            ICodedWorkflowFileSystemService codedWfFileSystem)
        {
            _fileSystem = fileSystem;
            _codedWorkflowDirectoryProviderService = codedWorkflowDirectoryProviderService;
            _codedWfFileSystem = codedWfFileSystem;
        }


        /// <summary>
        /// Not supported here. Entry point generation goes through GenerateEnrichedEntryPoints,
        /// which also needs the list of entry points that this signature cannot receive.
        /// </summary>
        public Task<GenerateCodeResponse> GenerateCodeAsync(GenerateCodeOptions codeOptions)
        {
            throw new NotImplementedException("Please use the GenerateEnrichedEntryPoints variand");
        }

        /// <summary>
        /// Not supported either, because each generated file gets its own path;
        /// GenerateEnrichedEntryPoints returns those paths instead.
        /// </summary>
        public string GetOutputPath(string targetDirectory)
        {
            throw new NotImplementedException("Please use the GenerateEnrichedEntryPoints variand");
        }

        /// <summary>
        /// True once the file system service reports one compilable user-defined .cs file; Any
        /// stops enumerating at the first match.
        /// </summary>
        public bool CanGenerate(string projectDirectory) =>
            _codedWfFileSystem.GetCompilableUserDefinedProjectFiles(projectDirectory, "*.cs").Any();

        /// <summary>
        /// Writes one file per entry point and returns the written paths in input order. An empty
        /// list still creates the install directory but writes nothing and returns an empty list.
        /// </summary>
        public IList<string> GenerateEnrichedEntryPoints(GenerateCodeOptions codeOptions, IList<ICodedWorkflowWithEntryPoint> entrypoints)
        {
            var installDirectory = _codedWorkflowDirectoryProviderService.GetExecutionInstallDirectory(codeOptions.TargetDirectory);
            // Created up front, so the install directory exists even when there are no entry
            // points.
            _fileSystem.Directory.CreateDirectory(installDirectory);

            // Needed below to choose the base directory that each entry point path is made
            // relative to.
            var generatedContentDirectory = _codedWorkflowDirectoryProviderService.GetGeneratedContentDirectoryDirectory(codeOptions.TargetDirectory);

            // ToList forces the lambda to run now. Without it the Select would stay lazy, so no
            // file would be written until the caller enumerated the result, and the files would be
            // rewritten on every enumeration.
            return entrypoints
               .Select(file =>
               {
                   // Files under the generated content directory are made relative to it, all
                   // others to the target directory, so both kinds map into the same install tree.
                   // The test is a plain string prefix on the path.
                   var wfPath = file.FilePath.StartsWith(generatedContentDirectory) ? generatedContentDirectory : codeOptions.TargetDirectory;
                   var relativeFilePath = GetRelativePath(wfPath, file.FilePath);

                   var coreFileName = _fileSystem.Path.GetFileNameWithoutExtension(file.FilePath);
                   var outClassName = file.ClassName + "Activity";

                   // Example: workflow file Sub/Main.cs with class Main gives outClassName
                   // MainActivity and the file name Main+MainActivity.cs.
                   var outFileName = coreFileName + "+" + outClassName + ".cs";

                   // Mirrors the relative folder under the install directory. Relative path
                   // Sub/Main.cs yields installDir/Sub/Main+MainActivity.cs. A file at the root
                   // has an empty directory name and lands directly in installDir.
                   var outPath = _fileSystem.Path.Combine(installDirectory, _fileSystem.Path.GetDirectoryName(relativeFilePath), outFileName);

                   // Entry points can sit in different subfolders, so each file's folder is
                   // created before it is written.
                   _fileSystem.Directory.CreateDirectory(_fileSystem.Path.GetDirectoryName(outPath)!);

                   // Turning the normalized syntax tree into a string gives the final source text.
                   var generatedCodeFile = GenerateEntryPointInternal(codeOptions, file, outClassName, relativeFilePath).ToString();

                   // Any file already at this path is overwritten.
                   _fileSystem.File.WriteAllText(outPath, generatedCodeFile);

                   return outPath;
               })
               .ToList();
        }

        /// <summary>
        /// Derived generators build the child activity class here under the given child name.
        /// Because the parent constructor assigns properties by name in an object initializer, the
        /// child must declare each bound property for the emitted code to compile.
        /// </summary>
        protected abstract ClassDeclarationSyntax CreateChildClassDeclaration(
            ICodedWorkflowWithEntryPoint codedWf,
            GenerateCodeOptions codeOptions,
            string outClassName);

        /// <summary>
        /// Abstract check for whether a workflow is void, implemented by derived classes.
        /// GenerateActivityExecuteMethodInvocation takes the void flag as a parameter rather than
        /// computing it.
        /// </summary>
        protected abstract bool IsVoid(ICodedWorkflowWithEntryPoint codedWf);

        /// <summary>
        /// Usings placed in every generated file ahead of the workflow's own. This default, like
        /// the two filters below, returns a new empty collection on each access, so nothing is
        /// added or filtered.
        /// </summary>
        protected virtual HashSet<string> TemplateUsings => [];

        /// <summary>
        /// Output type names listed here get no OutArgument property and no binding in the parent
        /// constructor.
        /// </summary>
        protected virtual HashSet<string> GetFilteredOutputTypes => [];

        /// <summary>
        /// Maps an input type name to an identifier. Inputs of that type get no InArgument property
        /// and no binding, and the workflow call passes the mapped identifier instead of reading an
        /// argument from the context.
        /// </summary>
        protected virtual Dictionary<string, string> GetFilteredInputTypes => [];

        /// <summary>
        /// Turns the workflow's default value text into initializer text. The literals null and
        /// default become null, so no initializer is emitted; any other text, such as 42, passes
        /// through unchanged.
        /// </summary>
        private string GetDefaultExpression(string inputExpression)
        {
            if (inputExpression == "null" || inputExpression == "default")
            {
                return null;
            }

            return inputExpression;
        }

        /// <summary>
        /// Builds the complete compilation unit for one entry point; the caller turns it into text.
        /// </summary>
        private CompilationUnitSyntax GenerateEntryPointInternal(
            GenerateCodeOptions codeOptions,
            ICodedWorkflowWithEntryPoint codedWf,
            string outClassname, string relativeFilePath)
        {
            // Example: MainActivity gives the child class name MainActivityChild.
            var childClassName = GetChildActivityName(outClassname);

            var compilationUnit = CompilationUnit();

            // Template usings come first and empty workflow usings are dropped. The HashSet
            // removes exact duplicates between the two sources.
            var allUsings = TemplateUsings.Concat(codedWf.Usings.Where(u => !string.IsNullOrEmpty(u))).ToHashSet();

            compilationUnit = AddUsings(compilationUnit, allUsings);

            var parentClass = GenerateParentActivityClass(
                outClassname,
                childClassName,
                codedWf);

            // The child comes from the derived class under the same Child name that the parent
            // constructor instantiates.
            var childClass = CreateChildClassDeclaration(codedWf, codeOptions, childClassName);

            // Both classes go into one namespace, parent first, derived from the project name and
            // the file's relative path. NormalizeWhitespace with a four-space indent and CRLF sets
            // the layout of the whole tree.
            return compilationUnit
                .AddMembers(
                    NamespaceDeclaration(IdentifierName(CodeSourceParseUtil.GenerateValidNamespace(codeOptions.ProjectName, relativeFilePath)))
                        .AddMembers(parentClass, childClass))
                .NormalizeWhitespace("    ", "\r\n");
        }

        /// <summary>
        /// Adds one directive per distinct entry and keeps the plain and static forms apart.
        /// </summary>
        private static CompilationUnitSyntax AddUsings(
           CompilationUnitSyntax compilationUnit,
           IEnumerable<string> usings)
        {
            foreach (var usingStatement in usings)
            {
                // A non-null result marks a static using and supplies the type name to import.
                // Otherwise the entry text is used as the namespace name.
                var staticTypeName = usingStatement.GetStaticUsingTypeName();
                bool isStatic = staticTypeName != null;
                string trimmedUsingStatement = staticTypeName ?? usingStatement;

                // Static usings get the Simplifier annotation and the static keyword; plain ones
                // are parsed as they stand.
                var usingDirective = isStatic
                    ? UsingDirective(ParseName(trimmedUsingStatement))
                      .WithAdditionalAnnotations(Simplifier.Annotation)
                      .WithStaticKeyword(Token(SyntaxKind.StaticKeyword))
                    : UsingDirective(ParseName(trimmedUsingStatement));

                // Skips a directive only when both its static flag and its name text match one
                // already present, so using X and using static X can coexist.
                if (!compilationUnit.Usings.Any(existingUsing =>
                    existingUsing.StaticKeyword.IsKind(SyntaxKind.StaticKeyword) == isStatic
                    && existingUsing.Name.ToString() == trimmedUsingStatement))
                    compilationUnit = compilationUnit.AddUsings(usingDirective);
            }

            return compilationUnit;
        }

        /// <summary>
        /// Emits a public parameterless constructor that sets DisplayName to the workflow class
        /// name as a string literal, or to an empty string when the class name is null.
        /// </summary>
        protected static ConstructorDeclarationSyntax GenerateConstructorDeclaration(
            string className,
            ICodedWorkflowWithEntryPoint codedWf)
        {
            return ConstructorDeclaration(Identifier(className))
                      .WithModifiers(TokenList(Token(SyntaxKind.PublicKeyword)))
                      .WithBody(
                          Block(
                              SingletonList<StatementSyntax>(
                                  ExpressionStatement(
                                      AssignmentExpression(
                                          SyntaxKind.SimpleAssignmentExpression,
                                          IdentifierName("DisplayName"),
                                          LiteralExpression(
                                              SyntaxKind.StringLiteralExpression,
                                              Literal(codedWf.ClassName ?? ""))))))
                      );
        }

        /// <summary>
        /// The parent builds both the child class name and the type its constructor instantiates
        /// from this one result, so the two always agree.
        /// </summary>
        private static string GetChildActivityName(string className) => className + "Child";


        /// <summary>
        /// Returns namespace.Class when a namespace is given, otherwise the bare class name. The
        /// namespace text goes into a single identifier, so a dotted value such as A.B with class C
        /// prints as A.B.C.
        /// </summary>
        protected static NameSyntax GetQualifiedName(string wfClassnamespace, string wfClassname)
        {
            if (!string.IsNullOrEmpty(wfClassnamespace))
            {
                return QualifiedName(
                    IdentifierName(wfClassnamespace),
                    IdentifierName(wfClassname));
            }

            return IdentifierName(wfClassname);
        }

        /// <summary>
        /// Builds public class outClassName : System.Activities.Activity, marked Browsable(false),
        /// with argument properties and a constructor that creates the child.
        /// </summary>
        private ClassDeclarationSyntax GenerateParentActivityClass(
            string outClassName,
            string childClassName,
            ICodedWorkflowWithEntryPoint codedWf)
        {
            var parentClass = ClassDeclaration(outClassName)
                                  .WithModifiers(
                                      TokenList(
                                          Token(
                                              SyntaxKind.PublicKeyword)))
                                  .WithBaseList(
                                      BaseList(
                                          SingletonSeparatedList<BaseTypeSyntax>(
                                              SimpleBaseType(
                                                  IdentifierName(
                                                      "System.Activities.Activity")))));

            // Passing false leaves the newResult dictionary property off the parent.
            parentClass = AddClassProperties(parentClass, codedWf, false);
            parentClass = parentClass.AddMembers(GenerateParentConstructor(outClassName, childClassName, codedWf));

            var attributeList = AttributeList(
                                    SingletonSeparatedList(
                                        Attribute(IdentifierName("System.ComponentModel.Browsable"))
                                            .AddArgumentListArguments(
                                            AttributeArgument(LiteralExpression(SyntaxKind.FalseLiteralExpression)))));

            parentClass = parentClass.WithAttributeLists(SingletonList(attributeList));
            return parentClass.NormalizeWhitespace("    ", "\r\n");
        }

        /// <summary>
        /// Appends properties in a fixed order: inputs, outputs, in/outs, then newResult when
        /// requested. The filters here match those in GenerateInitializationArguments, so each
        /// binding in the parent constructor names a property emitted here.
        /// </summary>
        protected ClassDeclarationSyntax AddClassProperties(
            ClassDeclarationSyntax classDeclaration,
            ICodedWorkflowWithEntryPoint codedWf,
            bool addResultParameter = true)
        {
            foreach (var inArg in codedWf.InArgs)
            {
                // Inputs whose type is a key of GetFilteredInputTypes get no property; their value
                // comes from the mapped identifier at the call site.
                if (!GetFilteredInputTypes.ContainsKey(inArg.TypeInfo.TypeName()))
                {
                    classDeclaration = AddInputArgClassMember(
                       classDeclaration,
                       inArg.TypeInfo.TypeName(),
                       inArg.TypeInfo.IdentifierName,
                       GetDefaultExpression(inArg.DefaultValueExpression));
                }
            }

            foreach (var outArg in codedWf.OutArgs)
            {
                if (!GetFilteredOutputTypes.Contains(outArg.TypeName()))
                {
                    // The boolean result is ignored, so the out value is used as the type name
                    // whether or not unwrapping succeeds.
                    outArg.TypeName().TryUnwrapTaskArgument(out var outArgumentTypeName);

                    classDeclaration = AddClassMembers(
                        classDeclaration,
                        $"OutArgument<{outArgumentTypeName}>",
                        outArg.IdentifierName);
                }
            }

            // In/out arguments are never filtered.
            foreach (var inOutArg in codedWf.InOutArgs)
            {
                classDeclaration = AddClassMembers(
                    classDeclaration,
                    $"InOutArgument<{inOutArg.TypeName()}>",
                    inOutArg.IdentifierName);
            }

            // newResult is the dictionary that the generated execute lambda fills and returns; see
            // GenerateActivityExecuteMethodInvocation.
            if (addResultParameter)
            {
                classDeclaration = AddClassMembers(
                    classDeclaration,
                    "System.Collections.Generic.IDictionary<string, object>",
                    "newResult");
            }

            return classDeclaration;
        }

        /// <summary>
        /// Emits public InArgument&lt;T&gt; Name { get; set; }. An initializer wrapping the value
        /// in a new InArgument&lt;T&gt;(value) expression is added only when value is non-null; for
        /// example, type int with value 5 wraps 5.
        /// </summary>
        private static ClassDeclarationSyntax AddInputArgClassMember(
            ClassDeclarationSyntax classDeclaration,
            string typeName,
            string identifierName,
            string value = null)
        {
            var propertyDeclaration = GenerateClassProperty($"InArgument<{typeName}>", identifierName);

            if (value != null)
            {
                var equalsValueClause = EqualsValueClause(ParseExpression($"new InArgument<{typeName}>({value});"));
                propertyDeclaration = propertyDeclaration.WithInitializer(equalsValueClause);
            }

            return classDeclaration.AddMembers(propertyDeclaration);
        }

        /// <summary>
        /// A plain get/set property with no initializer, used for outputs, in/outs and newResult.
        /// </summary>
        private static ClassDeclarationSyntax AddClassMembers(
           ClassDeclarationSyntax classDeclaration,
           string typeName,
           string identifierName)
        {
            var propertyDeclaration = GenerateClassProperty(typeName, identifierName);

            return classDeclaration.AddMembers(propertyDeclaration);
        }

        /// <summary>
        /// The type text goes into one identifier token, so a generic name such as
        /// OutArgument&lt;int&gt; is emitted verbatim rather than parsed into a generic type node.
        /// </summary>
        private static PropertyDeclarationSyntax GenerateClassProperty(string propertyType, string propertyName)
        {
            return PropertyDeclaration(IdentifierName(propertyType), propertyName)
                .WithModifiers(TokenList(Token(SyntaxKind.PublicKeyword)))
                .WithAccessorList(
                    AccessorList(
                        List(new[]
                        {
                            AccessorDeclaration(SyntaxKind.GetAccessorDeclaration)
                                .WithSemicolonToken(Token(SyntaxKind.SemicolonToken)),
                            AccessorDeclaration(SyntaxKind.SetAccessorDeclaration)
                                .WithSemicolonToken(Token(SyntaxKind.SemicolonToken))
                        })));
        }

        /// <summary>
        /// Emits a constructor that sets this.Implementation to a lambda returning new Child() {
        /// bindings }. A new child instance is created each time that lambda is invoked.
        /// </summary>
        private ConstructorDeclarationSyntax GenerateParentConstructor(
            string className, string childClassName,
            ICodedWorkflowWithEntryPoint codedWf)
        {
            // Each binding is followed by a comma token, the last one included; with no arguments
            // the object initializer is empty.
            var args = GenerateInitializationArguments(codedWf);
            return ConstructorDeclaration(Identifier(className))
                      .WithModifiers(TokenList(Token(SyntaxKind.PublicKeyword)))
                      .WithBody(
                          Block(
                              SingletonList<StatementSyntax>(
                                  ExpressionStatement(
                                      AssignmentExpression(
                                          SyntaxKind.SimpleAssignmentExpression,
                                          MemberAccessExpression(
                                              SyntaxKind.SimpleMemberAccessExpression,
                                              ThisExpression(),
                                              IdentifierName("Implementation")),
                                          ParenthesizedLambdaExpression()
                                              .WithBlock(
                                                  Block(SingletonList<StatementSyntax>(
                                                      ReturnStatement(
                                                          ObjectCreationExpression(
                                                                  IdentifierName(childClassName))
                                                              .WithArgumentList(ArgumentList())
                                                              .WithInitializer(
                                                                  InitializerExpression(
                                                                      SyntaxKind.ObjectInitializerExpression,
                                                                      SeparatedList<ExpressionSyntax>(args)))))))))))
                      );
        }

        /// <summary>
        /// Builds the property assignments, separated by commas, used in the object initializer
        /// of the child activity: all input, output and input/output arguments of the original wf method.
        /// </summary>
        private SyntaxNodeOrToken[] GenerateInitializationArguments(
            ICodedWorkflowWithEntryPoint codedWf)
        {
            // Alternates nodes and comma tokens, which is the shape SeparatedList expects.
            var args = new List<SyntaxNodeOrToken>();
            foreach (var inArg in codedWf.InArgs)
            {
                // Same input filter as AddClassProperties, so no binding refers to a property that
                // was left out.
                if (!GetFilteredInputTypes.ContainsKey(inArg.TypeInfo.TypeName()))
                {
                    args.Add(GeneratePropertyAssigmentSyntax(inArg.TypeInfo, "InArgument"));
                    args.Add(Token(SyntaxKind.CommaToken));
                }
            }

            foreach (var outArg in codedWf.OutArgs)
            {
                // Same output filter as AddClassProperties, for the same reason.
                if (!GetFilteredOutputTypes.Contains(outArg.TypeName()))
                {
                    args.Add(GeneratePropertyAssigmentSyntax(outArg, "OutArgument"));
                    args.Add(Token(SyntaxKind.CommaToken));
                }
            }

            foreach (var inOutArg in codedWf.InOutArgs)
            {
                args.Add(GeneratePropertyAssigmentSyntax(inOutArg, "InOutArgument"));
                args.Add(Token(SyntaxKind.CommaToken));
            }

            return [.. args];
        }

        /// <summary>
        /// Emits Name = (this.Name == null ? (Dir&lt;T&gt;)Argument.CreateReference((Argument)new
        /// Dir&lt;T&gt;(), "Name") : (Dir&lt;T&gt;)Argument.CreateReference((Argument)this.Name,
        /// "Name")), where Dir is InArgument, OutArgument or InOutArgument. Either way the child
        /// property receives a reference named after the property. When the parent property was
        /// never set, a new empty argument backs the reference, so the child property is not null.
        /// </summary>
        private static AssignmentExpressionSyntax GeneratePropertyAssigmentSyntax(ITypeInfo typeInfo, string argumentDirection)
        {
            // The unwrapped name serves as the generic type argument in both casts and in the new
            // expression; the boolean result is ignored.
            typeInfo.TypeName().TryUnwrapTaskArgument(out var typeName);
            return AssignmentExpression(
                    SyntaxKind.SimpleAssignmentExpression,
                    IdentifierName(typeInfo.IdentifierName),
                    ParenthesizedExpression(
                        ConditionalExpression(
                            BinaryExpression(SyntaxKind.EqualsExpression,
                                MemberAccessExpression(
                                    SyntaxKind.SimpleMemberAccessExpression,
                                    ThisExpression(),
                                    IdentifierName(typeInfo.IdentifierName)),
                                LiteralExpression(SyntaxKind.NullLiteralExpression)),
                            CastExpression(
                                GenericName(Identifier(argumentDirection), TypeArgumentList(SingletonSeparatedList<TypeSyntax>(IdentifierName(typeName)))),
                                InvocationExpression(
                                        MemberAccessExpression(
                                            SyntaxKind.SimpleMemberAccessExpression,
                                            IdentifierName("Argument"),
                                            IdentifierName("CreateReference"))
                                    )
                                    .WithArgumentList(
                                        ArgumentList(
                                            SeparatedList<ArgumentSyntax>(
                                                new SyntaxNodeOrToken[]{
                                                    Argument(CastExpression(
                                                        IdentifierName("Argument"),
                                                        ObjectCreationExpression(
                                                            GenericName(Identifier(argumentDirection),
                                                                    TypeArgumentList(
                                                                        SingletonSeparatedList<TypeSyntax>(
                                                                            IdentifierName(typeName)))))
                                                                .WithArgumentList(
                                                                    ArgumentList()))),
                                                Token(SyntaxKind.CommaToken),
                                                Argument(
                                                    LiteralExpression(
                                                        SyntaxKind.StringLiteralExpression,
                                                        Literal(typeInfo.IdentifierName)))})))),
                            CastExpression(
                                GenericName(Identifier(argumentDirection), TypeArgumentList(SingletonSeparatedList<TypeSyntax>(IdentifierName(typeName)))),
                                InvocationExpression(
                                        MemberAccessExpression(
                                            SyntaxKind.SimpleMemberAccessExpression,
                                            IdentifierName("Argument"),
                                            IdentifierName("CreateReference"))
                                    )
                                    .WithArgumentList(
                                        ArgumentList(
                                            SeparatedList<ArgumentSyntax>(
                                                new SyntaxNodeOrToken[]{
                                                    Argument(CastExpression(
                                                        IdentifierName("Argument"),
                                                        MemberAccessExpression(SyntaxKind.SimpleMemberAccessExpression, ThisExpression(), IdentifierName(typeInfo.IdentifierName)))),
                                                    Token(SyntaxKind.CommaToken),
                                                    Argument(LiteralExpression(SyntaxKind.StringLiteralExpression, Literal(typeInfo.IdentifierName)))})))))));
        }

        /// <summary>
        /// Returns an argument holding a parameterless lambda that calls the workflow method inside
        /// a Run wrapper and then returns newResult. The emitted code refers to codedWorkflow,
        /// context, cancellationToken and newResult, which the surrounding generated code must
        /// declare.
        /// </summary>
        protected virtual ArgumentSyntax GenerateActivityExecuteMethodInvocation(ICodedWorkflowWithEntryPoint codedWf, GenerateCodeOptions codeOptions, bool hasVoidReturn)
        {
            var invocationExpression = GenerateActivityInvocation(codedWf);

            // Starts empty; the statements chosen below are added, and then the whole block is
            // wrapped.
            var resultSyntaxStatement = Block();

            // With any in/out argument or more than one output, the call result is unpacked member
            // by member. Example: outputs a and b give newResult = { {"a", result.a}, {"b",
            // result.b} }.
            if (codedWf.InOutArgs.Any() || codedWf.OutArgs.Count() > 1)
            {
                var invokationAssignment = AssignInvocationToResult(invocationExpression);
                var resultSyntax = GenerateResultDictionaryWithMultipleOuts(codedWf, "newResult");
                resultSyntaxStatement = resultSyntaxStatement.AddStatements(invokationAssignment, resultSyntax);
            }
            else
            {
                // Otherwise a non-void call stores its whole return value under the first output's
                // name. Example: output total gives newResult = { {"total", result} }.
                if (!hasVoidReturn)
                {
                    var invokationAssignment = AssignInvocationToResult(invocationExpression);
                    var returnStatement = GenerateResultDictionaryWithOneOutput(codedWf.OutArgs.First().IdentifierName, "newResult");
                    resultSyntaxStatement = resultSyntaxStatement.AddStatements(invokationAssignment, returnStatement);
                }
                else
                {
                    // A void call runs as a plain statement and leaves newResult as it was.
                    resultSyntaxStatement = resultSyntaxStatement
                        .AddStatements(ExpressionStatement(invocationExpression));
                }
            }

            // Wrapping happens before the return is appended, so the return stays outside the Run
            // lambda and reads the newResult value that the lambda assigned.
            resultSyntaxStatement = WrapWithControlledExecution(resultSyntaxStatement, codeOptions.CodedWorkflowsVersion);
            resultSyntaxStatement = resultSyntaxStatement.AddStatements(GetSimpleReturnStatement("newResult"));

            // The finished block becomes the body of a parameterless lambda, passed as a single
            // argument.
            return Argument(ParenthesizedLambdaExpression().WithBlock(resultSyntaxStatement));
        }

        /// <summary>
        /// Returns a new block whose only statement is Helper.Run(() =&gt; { original block },
        /// cancellationToken), where Helper depends on the installed version. isAsync marks the
        /// lambda async, which an awaited workflow call needs in order to compile.
        /// </summary>
        protected static BlockSyntax WrapWithControlledExecution(BlockSyntax blockSyntax, SemanticVersion codedWorkflowInstalledVersion, bool isAsync = false)
        {
            var startWorkflowMethod = "ControlledExecution";

            // NuGet semantic version comparison. Example: 24.10.0 keeps ControlledExecution and
            // 24.10.1 switches to CodedExecutionHelper; a prerelease of 24.10.1 sorts below the
            // release and also keeps ControlledExecution.
            if (codedWorkflowInstalledVersion >= CodedWorkflowsMinimumCodedExecutionVersion)
            {
                startWorkflowMethod = "CodedExecutionHelper";
            }

            // Build expression: ControlledExecution.Run(() => { ...invocation... }, cancellationToken);
            var lambdaExpression = ParenthesizedLambdaExpression()
                .WithAsyncKeyword(Token(isAsync ? SyntaxKind.AsyncKeyword : SyntaxKind.None))
                .WithBlock(Block(SingletonList<StatementSyntax>(blockSyntax)));

            var invocation = InvocationExpression(
                MemberAccessExpression(
                    SyntaxKind.SimpleMemberAccessExpression,
                    IdentifierName(startWorkflowMethod),
                        IdentifierName("Run")))
                .WithArgumentList(
                    ArgumentList(
                        SeparatedList<ArgumentSyntax>(
                            new SyntaxNodeOrToken[] { Argument(lambdaExpression), Token(SyntaxKind.CommaToken), Argument(IdentifierName("cancellationToken")) })));

            return Block()
                .AddStatements(ExpressionStatement(invocation));

        }

        protected static ReturnStatementSyntax GetSimpleReturnStatement(string identifierName)
        {
            return ReturnStatement(IdentifierName(identifierName));
        }

        protected static ReturnStatementSyntax GetNullReturnStatement()
        {
            return ReturnStatement(LiteralExpression(SyntaxKind.NullLiteralExpression));
        }

        /// <summary>
        /// Emits resultIdentifierName = new System.Collections.Generic.Dictionary&lt;string,
        /// object&gt; { { "outName", result } }, storing the whole call result, held in the local
        /// named result by AssignInvocationToResult, under one key. The fully qualified type name
        /// means no using for that namespace is needed.
        /// </summary>
        protected static ExpressionStatementSyntax GenerateResultDictionaryWithOneOutput(
            string outputArgIdentifierName,
            string resultIdentifierName)
        {
            return ExpressionStatement(
                       AssignmentExpression(
                           SyntaxKind.SimpleAssignmentExpression,
                           IdentifierName(resultIdentifierName),
                           ObjectCreationExpression(
                               QualifiedName(
                                   QualifiedName(
                                       QualifiedName(
                                           IdentifierName("System"),
                                           IdentifierName("Collections")),
                                       IdentifierName("Generic")),
                                   GenericName(
                                           Identifier("Dictionary"))
                                       .WithTypeArgumentList(
                                           TypeArgumentList(
                                               SeparatedList<TypeSyntax>(
                                                   new SyntaxNodeOrToken[]
                                                   {
                                                       PredefinedType(
                                                           Token(
                                                               SyntaxKind.StringKeyword)),
                                                       Token(
                                                           SyntaxKind
                                                               .CommaToken),
                                                       PredefinedType(
                                                           Token(
                                                               SyntaxKind.ObjectKeyword))
                                                   })))))
                              .WithInitializer(
                                   InitializerExpression(
                                       SyntaxKind
                                           .CollectionInitializerExpression,
                                       SingletonSeparatedList<ExpressionSyntax>(
                                           InitializerExpression(
                                               SyntaxKind
                                                   .ComplexElementInitializerExpression,
                                               SeparatedList<ExpressionSyntax>(
                                                   new SyntaxNodeOrToken[]
                                                   {
                                                       LiteralExpression(
                                                           SyntaxKind
                                                               .StringLiteralExpression,
                                                           Literal(
                                                               outputArgIdentifierName)),
                                                       Token(
                                                           SyntaxKind
                                                               .CommaToken),
                                                       IdentifierName("result"),
                                                   })))))));
        }

        /// <summary>
        /// Builds one { "name", result.name } pair: the key is the argument name and the value is
        /// the member of result with the same name.
        /// </summary>
        private static InitializerExpressionSyntax GetResultKeyPairSetter(string identifierName)
        {
            return InitializerExpression(
                       SyntaxKind
                           .ComplexElementInitializerExpression,
                       SeparatedList<ExpressionSyntax>(
                           new SyntaxNodeOrToken[]
                           {
                               LiteralExpression(
                                   SyntaxKind
                                       .StringLiteralExpression,
                                   Literal(identifierName)),
                               Token(
                                   SyntaxKind
                                       .CommaToken),
                               MemberAccessExpression(
                                   SyntaxKind.
                                       SimpleMemberAccessExpression,
                                   IdentifierName("result"),
                                   IdentifierName(identifierName)),
                           }));
        }

        /// <summary>
        /// Emits identifierName = new Dictionary&lt;string, object&gt; { pairs }, with one pair for
        /// each output that is neither void nor Task-typed, then one for each non-void in/out
        /// argument, each followed by a comma. When nothing qualifies, the dictionary is empty.
        /// </summary>
        protected static StatementSyntax GenerateResultDictionaryWithMultipleOuts(
            ICodedWorkflowWithEntryPoint codedWf,
            string identifierName)
        {
            var dictionaryResults = new List<SyntaxNodeOrToken>();

            foreach (var @out in codedWf.OutArgs)
            {
                if (!@out.IsVoid() && !@out.TypeName().IsTask())
                {
                    var resultKeyPairSetter = GetResultKeyPairSetter(@out.IdentifierName);
                    dictionaryResults.Add(resultKeyPairSetter);
                    dictionaryResults.Add(Token(SyntaxKind.CommaToken));
                }
            }

            foreach (var @inOut in codedWf.InOutArgs)
            {
                if (!@inOut.IsVoid())
                {
                    var resultKeyPairSetter = GetResultKeyPairSetter(@inOut.IdentifierName);
                    dictionaryResults.Add(resultKeyPairSetter);
                    dictionaryResults.Add(Token(SyntaxKind.CommaToken));
                }
            }

            return ExpressionStatement(
                AssignmentExpression(
                    SyntaxKind.SimpleAssignmentExpression,
                    IdentifierName(identifierName),
                    ObjectCreationExpression(
                        QualifiedName(
                            QualifiedName(
                                QualifiedName(
                                    IdentifierName("System"),
                                    IdentifierName("Collections")),
                                IdentifierName("Generic")),
                            GenericName(
                                    Identifier("Dictionary"))
                                .WithTypeArgumentList(
                                    TypeArgumentList(
                                        SeparatedList<TypeSyntax>(
                                            new SyntaxNodeOrToken[]
                                            {
                                               PredefinedType(
                                                    Token(
                                                        SyntaxKind.StringKeyword)),
                                                Token(
                                                    SyntaxKind
                                                        .CommaToken),
                                                PredefinedType(
                                                    Token(
                                                        SyntaxKind.ObjectKeyword))
                                            })))))
                       .WithInitializer(
                           InitializerExpression(
                               SyntaxKind
                                   .CollectionInitializerExpression, SeparatedList<ExpressionSyntax>(
                                   dictionaryResults)))));
        }

        /// <summary>
        /// Emits codedWorkflow.EntryPointMethodName(args), wrapped in await when the workflow has a
        /// Task return type.
        /// </summary>
        protected ExpressionSyntax GenerateActivityInvocation(ICodedWorkflowWithEntryPoint codedWf)
        {
            InvocationExpressionSyntax invocationExpression = InvocationExpression(
                MemberAccessExpression(
                    SyntaxKind.SimpleMemberAccessExpression,
                    IdentifierName("codedWorkflow"),
                    IdentifierName(codedWf.EntryPointMethodName)))
                .WithArgumentList(GenerateActivityArguments(codedWf));

            if (codedWf.HasTaskReturnType)
            {
                return AwaitExpression(invocationExpression);
            }

            return invocationExpression;
        }

        /// <summary>
        /// Builds the call's argument list in the entry point's declared order. Filtered input
        /// types pass their mapped identifier; all other arguments read Name.Get(context).
        /// </summary>
        protected virtual ArgumentListSyntax GenerateActivityArguments(ICodedWorkflowWithEntryPoint codedWf)
        {
            var args = new List<SyntaxNodeOrToken>();
            int count = 0;
            foreach (var arg in codedWf.OrderedEntryPointArgs)
            {
                if (GetFilteredInputTypes.ContainsKey(arg.Type))
                {
                    args.Add(Argument(IdentifierName(GetFilteredInputTypes[arg.Type])));
                }
                else
                {
                    args.Add(GenerateActivityArgument(arg.Name));
                }

                // Commas go only between arguments. Example with three arguments: counts 0 and 1
                // are below 2 and get a comma, and count 2 does not.
                if (count++ < codedWf.OrderedEntryPointArgs.Count() - 1)
                {
                    args.Add(Token(SyntaxKind.CommaToken));
                }
            }

            return ArgumentList(SeparatedList<ArgumentSyntax>(args.ToArray()));
        }

        /// <summary>
        /// Emits Name.Get(context), which reads the activity argument's value from the execution
        /// context.
        /// </summary>
        private static ArgumentSyntax GenerateActivityArgument(string identifierName)
        {
            return Argument(
                    InvocationExpression(
                            MemberAccessExpression(
                                SyntaxKind.SimpleMemberAccessExpression,
                                IdentifierName(identifierName),
                                IdentifierName("Get")))
                        .WithArgumentList(
                            ArgumentList(
                                SingletonSeparatedList<ArgumentSyntax>(
                                    Argument(IdentifierName("context"))))));
        }

        /// <summary>
        /// Emits var result = expression; the dictionary builders read from this local named
        /// result.
        /// </summary>
        protected static LocalDeclarationStatementSyntax AssignInvocationToResult(
            ExpressionSyntax invokationExpression)
        {
            return LocalDeclarationStatement(
                VariableDeclaration(
                    IdentifierName("var"))
                .WithVariables(
                    SeparatedList(new VariableDeclaratorSyntax[]{
                        VariableDeclarator(
                            Identifier("result"))
                        .WithInitializer(
                            EqualsValueClause(invokationExpression))
                    })));
        }

        /// <summary>
        /// Emits Name.Set(contextName, (T)resultName["Name"]), casting the dictionary entry to the
        /// unwrapped type. Example: output total of type int, with ctx and r, gives total.Set(ctx,
        /// (int)r["total"]).
        /// </summary>
        protected static InvocationExpressionSyntax GenerateResultSetter(
            ITypeInfo argumentTypeInfo,
            string contextName,
            string resultName)
        {
            argumentTypeInfo.TypeName().TryUnwrapTaskArgument(out var typeName);

            var contextIdentifierNameSyntax = IdentifierName(contextName);
            var resultIdentifierNameSyntax = IdentifierName(resultName);

            var castedArgumentName = CastExpression(
                IdentifierName(typeName),
                ElementAccessExpression(resultIdentifierNameSyntax)
                    .WithArgumentList(
                        BracketedArgumentList(
                            SingletonSeparatedList(Argument(LiteralExpression(SyntaxKind.StringLiteralExpression, Literal(argumentTypeInfo.IdentifierName)))))));

            var resultSetInvocation = InvocationExpression(
                    MemberAccessExpression(
                        SyntaxKind.SimpleMemberAccessExpression,
                    IdentifierName(argumentTypeInfo.IdentifierName),
                        IdentifierName("Set")), ArgumentList(SeparatedList(
                    new[]
                    {
                        Argument(contextIdentifierNameSyntax),
                        Argument(castedArgumentName)
                    })));
            return resultSetInvocation;
        }

        /// <summary>
        /// A string-only computation through System.IO.Path that bypasses the injected file system
        /// abstraction. Example: base C:\p and path C:\p\Sub\Main.cs give Sub\Main.cs.
        /// </summary>
        protected static string GetRelativePath(string targetDirectory, string path)
        {
            return System.IO.Path.GetRelativePath(targetDirectory, path);
        }
    }
}
