/*
 * Compiles a list of workflow XAML documents into one library assembly and writes it to the output
 * folder. Compile first seeds a shared code list with generated type-resolver and assembly-info
 * sources. It then loads each document into an ActivityBuilder, collects its type dependencies and
 * passes it to CompileXaml, which compiles throwaway assemblies in memory and adds the document's
 * code and XAML resources to the shared lists. CompileXaml also registers the intermediate
 * assembly with the shared type resolver, which later documents are loaded through. Last, an
 * assembly initializer listing every collected reference is appended, all gathered code and
 * resources are compiled together, and the bytes are written as LibraryName.dll.
 */
using System;
using System.Activities;
using System.Activities.Expressions;
using System.Activities.XamlIntegration;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

using UiPath.ActivityCompiler.CodeGeneration;
using UiPath.ActivityCompiler.Logging;
using UiPath.ActivityCompiler.Preprocessing;
using UiPath.ActivityCompiler.Properties;
using UiPath.ActivityCompiler.TypeResolvers;
using UiPath.ActivityCompiler.Utils;
using UiPath.ActivityCompiler.XamlGeneration;
using UiPath.WorkflowProcessor.Common.Logging;

using PortableExecutableReference = Microsoft.CodeAnalysis.PortableExecutableReference;
using ResourceDescription = Microsoft.CodeAnalysis.ResourceDescription;
using XamlSchemaContext = System.Xaml.XamlSchemaContext;
using XamlXmlReader = System.Xaml.XamlXmlReader;
using XamlReader = System.Xaml.XamlReader;
using XamlServices = System.Xaml.XamlServices;

namespace UiPath.ActivityCompiler.Compiler
{
    public class XamlCompiler
    {
        // Class to generate the source code
        private readonly ActivityClassGenerator _activityClassGenerator;

        // Options to compile the activities
        private readonly XamlCompilerOptions _options;

        /// <summary>
        /// Accumulates assembly references from every document's expressions on top of the
        /// configured dependencies; its full list feeds each generated assembly initializer.
        /// </summary>
        private readonly IReferencedAssembliesService _referencedAssembliesService;

        /// <summary>
        /// Generated sources gathered across all documents and compiled together at the end of
        /// Compile; recreated at the start of every Compile, so CompileXaml relies on Compile
        /// having run its first step.
        /// </summary>
        private List<string> _codeList;
        /// <summary>
        /// Embedded resources for the final assembly: the generated XAML of each document and, when
        /// IncludeOriginalXaml is set, its original text.
        /// </summary>
        private List<ResourceDescription> _resourcesList;
        /// <summary>
        /// Generated type-resolver source text, kept in a field because it goes into the final code
        /// list and is also compiled into each document's intermediate assembly.
        /// </summary>
        private string _xamlTypeResolver;

        // Our custom type resolver
        private XamlTypeResolver _xamlResolver;

        /// <summary>
        /// The resolver is used as the schema context when documents are read, so assemblies added
        /// to it through AddFakeAssembly take part in later loads.
        /// </summary>
        public XamlCompiler(XamlCompilerOptions options, XamlTypeResolver xamlResolver)
        {
            _options = options;
            _activityClassGenerator = new ActivityClassGenerator();
            _xamlResolver = xamlResolver;
            _referencedAssembliesService = new ReferencedAssembliesService(_options.Dependencies);
        }

        /// <summary>
        /// The four logging steps run in order: setup, documents, assembly, write. outputAssembly
        /// is set only by the assembly step and read only by the writer.
        /// </summary>
        public void Compile(LoggingScope scope)
        {
            byte[] outputAssembly = null;
            // Lets the same dependency collected from several documents appear once in the final
            // reference list.
            PortableExecutableReferenceComparer dependencyComparer = new PortableExecutableReferenceComparer();

            LoggingManager.ExecuteXamlTypeResolver(scope, _ =>
            {
                _codeList = new List<string>();
                _resourcesList = new List<ResourceDescription>();

                string xamlActivitiesAttributes = _activityClassGenerator.GenerateAssemblyInfo(_options.AssemblyVersion);
                _xamlTypeResolver = _activityClassGenerator.GenerateXamlTypeResolver();

                _codeList.Add(_xamlTypeResolver);
                _codeList.Add(xamlActivitiesAttributes);
            });

            // Grows with each document's dynamic references; with zero documents the final compile
            // gets no extra references.
            IEnumerable<PortableExecutableReference> portableExecutableReferences = Enumerable.Empty<PortableExecutableReference>();
            DependencyHelper dependencyHelper = new DependencyHelper();
            
            LoggingManager.ExecuteDocumentsCompiler(scope, (documentsScope) => 
            {
                for (int documentIndex = 0; documentIndex < _options.XamlDocuments.Count; documentIndex++)
                {
                    WorkflowDocument document = _options.XamlDocuments[documentIndex];
                    
                    LoggingManager.ExecuteDocumentCompiler(documentsScope, (documentScope) =>
                    {
                        // Documents are loaded in list order, so each load sees whatever earlier
                        // documents' CompileXaml calls added to the resolver.
                        ActivityBuilder activityBuilder = GetActivityBuilder(document.Document.OuterXml);

                        (IReadOnlyCollection<Type> allTypes, IReadOnlyCollection<PortableExecutableReference> dynamicReferences) = dependencyHelper.GetDependencies(activityBuilder);

                        CompileXaml(documentScope, document, activityBuilder, allTypes, dynamicReferences);

                        // ToList materialises the Concat/Distinct chain on every pass, so the
                        // captured variable holds a plain list rather than a stack of deferred
                        // queries; if documents 1 and 2 reference the same assembly, it is kept
                        // once.
                        portableExecutableReferences = portableExecutableReferences.Concat(dynamicReferences).Distinct(dependencyComparer).ToList();
                    }, _options, document, documentIndex);
                }
            });

            LoggingManager.ExecuteAssemblyCompiler(scope, (assemblyCompilerScope) =>
            {
                // Generated after all documents, so the initializer lists the references added by
                // every document, not only those known when the last per-document initializer was
                // made.
                var initializeAssemblyReferences = 
                    _activityClassGenerator.GenerateAssemblyInitializer(_referencedAssembliesService.GetAllReferences().Select(asm => asm.FullName));
                _codeList.Add(initializeAssemblyReferences);
                
                var result = UiPath.ActivityCompiler.CodeGeneration.CodeCompiler.CompileCode(assemblyCompilerScope, _options.LibraryName, _codeList.ToArray(), _resourcesList.ToArray(), portableExecutableReferences);

                // Only the emitted bytes (Item1) are kept; the value stays null if this step does
                // not complete.
                outputAssembly = result.Item1;
            });

            // For example, OutputFolder "out" and LibraryName "Lib" give out\Lib.dll.
            string outputFilePath = Path.Combine(_options.OutputFolder, _options.LibraryName + ".dll");

            LoggingManager.ExecuteAssemblyWriter(scope, _ =>
            {
                File.WriteAllBytes(outputFilePath, outputAssembly);
            }, outputFilePath);
        }

        // Compile XAML
        private void CompileXaml(LoggingScope scope,
                                 WorkflowDocument document,
                                 ActivityBuilder activityBuilder,
                                 IReadOnlyCollection<Type> types,
                                 IReadOnlyCollection<PortableExecutableReference> dynamicReferences)
        {
            // This document's expression references are merged into the shared service before the
            // initializer text is generated, so they are included in it.
            IList<AssemblyReference> assemblyReferences = TextExpression.GetReferencesForImplementation(activityBuilder);
            _referencedAssembliesService.AddAssemblies(assemblyReferences);

            string initializeAssemblyReferences = _activityClassGenerator.GenerateAssemblyInitializer(_referencedAssembliesService.GetAllReferences().Select(asm => asm.FullName));

            // This is the code kept for the final assembly; the second GenerateTypeCode call
            // below, with the last two flags swapped, gives code compiled here only to obtain a
            // loadable type.
            string xamlActivitiesCode = _activityClassGenerator.GenerateTypeCode(activityBuilder, document, _options.IncludeOriginalXaml, false, true);

            // The comparison is exact and case-sensitive. For C#, compiled-expression code for the
            // root activity is appended to the generated class; other languages instead have their
            // expressions checked, which throws on errors.
            if(_options.ExpressionLanguage == "C#")
            {
                // GetRootActivity reads the document text a second time, independently of
                // activityBuilder, with expression compilation turned on.
                string rootActivityCode = ActivityClassGenerator.GenerateCodeForExpressionCompiler(GetRootActivity(document.Document.OuterXml), document.ClassName, document.ClassNamespace, _options.ExpressionLanguage, true);
                xamlActivitiesCode = $"{xamlActivitiesCode}{Environment.NewLine}{rootActivityCode}";
            }
            else
            {
                XamlCompilerValidation.CheckCompilationErrors(document, _options.ExpressionLanguage, types);
            }

            string codeToCompileXaml = _activityClassGenerator.GenerateTypeCode(activityBuilder, document, _options.IncludeOriginalXaml, true, false);
            // A throwaway assembly built from this document's code alone, against its dynamic
            // references, so that a runtime type exists for XAML generation.
            var assemblyCompileResults = CodeCompiler.CompileCode(scope, _options.LibraryName, new[] { codeToCompileXaml }, null, dynamicReferences);

            // Picks the first defined type whose full name contains ClassName as a substring;
            // First throws InvalidOperationException if none does.
            TypeInfo type = Assembly.Load(assemblyCompileResults.Item1).DefinedTypes.First(s => s.FullName.Contains(document.ClassName));
            string magicXaml = XamlGenerator.GenerateXaml(activityBuilder, type, _options.ResourceFilesExists);

            // Named after the type, for example Ns.Main.xaml for type Ns.Main; the factory encodes
            // the generated XAML as UTF-8 each time a stream is requested, and false marks the
            // resource non-public.
            ResourceDescription magicXamlResource = new ResourceDescription(
               type.FullName + ".xaml",
               () => new MemoryStream(System.Text.Encoding.UTF8.GetBytes(magicXaml)),
               false);

            // Include dependencies from "XAML" as well
            var assemblyDependencies = Assembly.Load(CodeCompiler.CompileCode(scope, _options.LibraryName, new[] { xamlActivitiesCode, _xamlTypeResolver, initializeAssemblyReferences }, new[] { magicXamlResource }, dynamicReferences).Item1);

            // The untouched document text is embedded next to the generated XAML, for example
            // Ns.Main_original.xaml beside Ns.Main.xaml.
            if (_options.IncludeOriginalXaml)
            {
                ResourceDescription originalXamlResource = new ResourceDescription(
                    type.FullName + "_original.xaml",
                    () => new MemoryStream(System.Text.Encoding.UTF8.GetBytes(document.Document.OuterXml)),
                    false);
                _resourcesList.Add(originalXamlResource);
            }

            // Reached only after both in-memory compilations succeeded; an exception earlier
            // leaves the shared lists without this document.
            _codeList.Add(xamlActivitiesCode);
            _resourcesList.Add(magicXamlResource);

            // Add dependencies from "XAML" as well
            _xamlResolver.AddFakeAssembly(assemblyDependencies);
        }

        // Get the ActivityBuilder from the document
        private ActivityBuilder GetActivityBuilder(string documentContent)
        {
            // The custom resolver is the schema context for both the XAML reader and the builder
            // reader, so the types it holds resolve during the load.
            try
            {
                // This is done because without loading this assembly we won't be able to find the ViewStateData in the document. Because of this "ViewState" is not 
                // added to the Attributes and an Exception is raised.
                // TL;DR looking for "ViewState" type we need a reference to "System.Activities.Presentation.Annotations.Annotation" 
                System.Activities.Presentation.Annotations.Annotation.GetAnnotationText(new object());

                object wfObj;
                using (var stringReader = new StringReader(documentContent))
                using (var xamlReader = new XamlXmlReader(stringReader, _xamlResolver))
                using (var builderReader = ActivityXamlServices.CreateBuilderReader(xamlReader, _xamlResolver))
                    wfObj = XamlServices.Load(builderReader);

                // If the root is not an ActivityBuilder, this cast throws InvalidCastException,
                // which the catch below wraps like any other load error.
                return (ActivityBuilder)wfObj;
            }
            catch (Exception exception)
            {
                // Adds only the first inner message; the original exception is kept as the inner
                // exception so the full chain stays available.
                string errorMessage = exception.Message;
                
                if(exception.InnerException != null)
                {
                    errorMessage += " " + exception.InnerException.Message;
                }

                throw new WorkflowProcessor.Common.Exceptions.UiPathLocalizedException(
                  string.Format(Resources.Unable_to_create_activity_builder_for_document, errorMessage),
                  exception);
            }
        }

        // Get the Activity from the document
        private Activity GetRootActivity(string documentContent)
        {
            // Loads from the text with CompileExpressions set, so the returned activity is loaded
            // with its expressions compiled.
            return ActivityXamlServices.Load(new StringReader(documentContent), new ActivityXamlServicesSettings() { CompileExpressions = true });
        }
    }
}
