/*
 * Turns one loaded workflow into the C# source text of a public activity class. GenerateTypeCode
 * builds a CodeDOM namespace holding the default imports and a class with designer attributes.
 * Each workflow property becomes a property with its own backing field. The class is then finished
 * in one of two shapes: a "fake" shape with an Implementation property and a Constraints
 * collection but no base type, or a real subclass of Activity with a constructor snippet.
 * GenerateCode renders the tree with the C# provider. The names and snippets it uses are constants
 * declared in the other partial part of this class.
 */
using System;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using Microsoft.CSharp;
using UiPath.ActivityCompiler.Preprocessing;
using System.Activities;
using System.Activities.Expressions;
using System.Activities.Validation;
using System.Activities.XamlIntegration;
using System.Collections.Generic;
using System.Activities.Presentation.Annotations;
using UiPath.Studio.Plugin.Workflow.Utilities;

namespace UiPath.ActivityCompiler.CodeGeneration
{
    internal partial class ActivityClassGenerator
    {
        /// <summary>
        /// Imported into every generated namespace. This is an instance list, so anything added to
        /// it also shows up in later calls on the same generator.
        /// </summary>
        private readonly List<string> _defaultNamespaces = new List<string>
        {
            "System",
            "System.Collections",
            "System.Activities",
            "System.ComponentModel"
        };

        /// <summary>
        /// Keyed by Type.Name, so a closed generic such as InArgument&lt;string&gt; has the name
        /// "InArgument`1" and matches the open generic entry. Any type not listed here falls back
        /// to CategoryProperties in DefineArgumentCategory.
        /// </summary>
        private static readonly Dictionary<string, string> ArgTypeToCategory = new Dictionary<string, string>
        {
            { typeof(InArgument).Name, CategoryInput },
            { typeof(InArgument<>).Name, CategoryInput },
            { typeof(OutArgument).Name, CategoryOutput },
            { typeof(OutArgument<>).Name, CategoryOutput },
            { typeof(InOutArgument).Name, "Input/Output" },
            { typeof(InOutArgument<>).Name, "Input/Output" },
        };

        /// <summary>
        /// fakeType selects the shape without a base type or constructor and takes precedence over
        /// includeOriginalXaml. asPartial marks the class partial so that another declaration of
        /// the same name can be merged with it.
        /// </summary>
        public string GenerateTypeCode(ActivityBuilder activityBuilder, WorkflowDocument document, bool includeOriginalXaml, bool fakeType, bool asPartial)
        {
            var nameSpace = new CodeNamespace(document.ClassNamespace);
            _defaultNamespaces.ForEach(import => nameSpace.Imports.Add(new CodeNamespaceImport(import)));

            var newType = new CodeTypeDeclaration
            {
                Name = document.ClassName,
                IsClass = true,
                Attributes = MemberAttributes.Public,
                IsPartial = asPartial,
            };

            nameSpace.Types.Add(newType);

            // DisplayName
            DefineAttribute<DisplayNameAttribute>(newType, Path.GetFileNameWithoutExtension(document.DocumentPath));
            // Category
            DefineAttribute<CategoryAttribute>(newType, document.Category);
            // Browsable
            DefineBrowsableAttribute(newType, document.PublishActivity);
            // Description
            DefineDescriptionAttribute(newType, GetDescriptionInformation(activityBuilder));

            // Properties are emitted in the builder's order. Each one produces a pair of members:
            // the public property and its "____"-prefixed field.
            foreach (var property in activityBuilder.Properties)
            {
                var (codeMemberProperty, codeFieldProperty) = CreateGetSetProperty(property.Name, property.Type);

                DefineProperty(codeMemberProperty, property, document);

                newType.Members.Add(codeMemberProperty);
                newType.Members.Add(codeFieldProperty);
            }

            if (fakeType)
            {
                // The fake shape exposes an Implementation slot of type Activity instead of
                // deriving from Activity.
                var (implementationProperty, implementationField) = CreateGetSetProperty("Implementation", typeof(Activity));
                newType.Members.Add(implementationProperty);
                newType.Members.Add(implementationField);

                DefineGetProperty(newType, "Constraints", typeof(System.Collections.ObjectModel.Collection<Constraint>));
            }
            else
            {
                if (includeOriginalXaml)
                {
                    // Only the real Activity subclass carries the constant that names the original
                    // XAML resource.
                    DefineOriginalXamlConstant(newType, document.ClassNamespace);
                }
                
                newType.BaseTypes.Add(new CodeTypeReference(typeof(Activity)));
                // The constructor body is the initializer snippet, so the generated class relies
                // on UiPath.ActivityCompiler.XamlActivityInitializer being available at compile
                // time.
                DefineConstructor(newType);
            }

            // generate C#
            return GenerateCode(nameSpace);
        }

        private string GetDescriptionInformation(ActivityBuilder activity)
        {
            var activityInformation = WorkflowInformationHelper.ExtractInformation(activity);
            return WorkflowInformationHelper.SerializeAsTypeInformation(activityInformation);
        }

        private void DefineProperty(CodeTypeMember codeMemberProperty, DynamicActivityProperty property, WorkflowDocument document)
        {
            // try to get the argument direction
            var argument = document.Arguments.FirstOrDefault(arg => arg.Name == property.Name);
            // A property with no argument of the same name in the document gives null, and "==
            // true" then treats it as not required. An in-argument gets RequiredArgument only when
            // it is required and has no default value.
            if (argument?.IsInArgument == true && argument.Required && !argument.HasDefaultValue)
            {
                DefineAttribute<RequiredArgumentAttribute>(codeMemberProperty);
            }

            // When the annotation text is null, no Description attribute is added.
            DefineDescriptionAttribute(codeMemberProperty, Annotation.GetAnnotationText(property));
        }


        private static void DefineOriginalXamlConstant(CodeTypeDeclaration newType, string nameSpace)
        {
            // For namespace "My.Flows" and class "Main", the value is
            // "My.Flows.Main_original.xaml".
            var fullName = nameSpace + "." + newType.Name + XamlOriginalFileSuffix;
            var codeMemberField = new CodeMemberField(new CodeTypeReference(typeof(string)), XamlOriginalFileField)
            {
                Attributes = MemberAttributes.Const | MemberAttributes.Private,
                InitExpression = new CodePrimitiveExpression(fullName),
            };
            newType.Members.Add(codeMemberField);
        }

        private static void DefineDescriptionAttribute(CodeTypeMember newType, string description)
        {
            // Only null is skipped; an empty string still yields a Description("") attribute.
            if (description == null) return;
            DefineAttribute<DescriptionAttribute>(newType, description);
        }

        private static CodeAttributeDeclaration GetAttribute<T>(object attributeValue = null) where T : Attribute
        {
            var attribute = new CodeAttributeDeclaration(new CodeTypeReference(typeof(T)));
            // With no value, the attribute is emitted without arguments, as in [RequiredArgument].
            if (attributeValue != null)
            {
                attribute.Arguments.Add(new CodeAttributeArgument(
                    new CodePrimitiveExpression(attributeValue)));
            }

            return attribute;
        }

        private static void DefineAttribute<T>(CodeTypeMember newType, object attributeValue = null) where T : Attribute
        {
            var attribute = GetAttribute<T>(attributeValue);
            newType.CustomAttributes.Add(attribute);
        }

        private static void DefineBrowsableAttribute(CodeTypeMember newType, bool browsable)
        {
            // Browsable(false) is emitted only for unpublished activities; published ones carry no
            // Browsable attribute.
            if (browsable) return;
            DefineAttribute<BrowsableAttribute>(newType, false);
        }

        private static void DefineConstructor(CodeTypeDeclaration newType)
        {
            var constructor = new CodeConstructor
            {
                Attributes = MemberAttributes.Public | MemberAttributes.Final
            };
            // The snippet is inserted verbatim and is not checked until the generated code is
            // compiled.
            constructor.Statements.Add(new CodeSnippetStatement(CtorStatement));
            newType.Members.Add(constructor);
        }

        /// <summary>
        /// Read-only property backed by a "_"-prefixed field that is initialized with new().
        /// propertyType therefore needs a public parameterless constructor.
        /// </summary>
        private static void DefineGetProperty(CodeTypeDeclaration newType, string propertyName, Type propertyType)
        {
            var fieldName = "_" + propertyName;
            var codeMemberField = new CodeMemberField(new CodeTypeReference(propertyType), fieldName)
            {
                InitExpression = new CodeObjectCreateExpression(new CodeTypeReference(propertyType)),
            };

            var codeMemberProperty = new CodeMemberProperty
            {
                Name = propertyName,
                Type = new CodeTypeReference(propertyType),
                Attributes = MemberAttributes.Public | MemberAttributes.Final,
                HasGet = true,
                HasSet = false
            };
            codeMemberProperty.GetStatements.Add(new CodeMethodReturnStatement(
                new CodeFieldReferenceExpression(
                    new CodeThisReferenceExpression(), fieldName)));


            newType.Members.Add(codeMemberField);
            newType.Members.Add(codeMemberProperty);
        }

        private static (CodeMemberProperty codeProperty, CodeMemberField codeField) CreateGetSetProperty(string propertyName, Type propertyType)
        {
            CodeFieldReferenceExpression BuildFieldReference(string codeFieldReference) =>
                new CodeFieldReferenceExpression(new CodeThisReferenceExpression(), codeFieldReference);

            var codeMemberProperty = new CodeMemberProperty
            {
                Name = propertyName,
                Type = new CodeTypeReference(propertyType),
                Attributes = MemberAttributes.Public | MemberAttributes.Final,
                HasGet = true,
                HasSet = true
            };

            // Four underscores keep the backing field's name apart from the property itself and
            // from the single-underscore fields of DefineGetProperty.
            var fieldName = "____" + propertyName;

            var codeMemberField = new CodeMemberField(new CodeTypeReference(propertyType), fieldName);

            // Every get/set property, including the fake Implementation one, gets a Category
            // attribute based on its type.
            DefineArgumentCategory(propertyType, codeMemberProperty);
            codeMemberProperty.GetStatements.Add(new CodeMethodReturnStatement(BuildFieldReference(fieldName)));
            codeMemberProperty.SetStatements.Add(new CodeAssignStatement(
                BuildFieldReference(fieldName),
                new CodePropertySetValueReferenceExpression()));

            return (codeMemberProperty, codeMemberField);
        }

        private static void DefineArgumentCategory(Type propertyType, CodeMemberProperty property)
        {
            var category = ArgTypeToCategory.ContainsKey(propertyType.Name)
                ? ArgTypeToCategory[propertyType.Name]
                : CategoryProperties;
            DefineAttribute<CategoryAttribute>(property, category);
        }

        private static string GenerateCode(CodeNamespace nameSpace)
        {
            var compileUnit = new CodeCompileUnit();
            compileUnit.Namespaces.Add(nameSpace);

            var provider = new CSharpCodeProvider();
            var sb = new StringBuilder();
            // Generated code is indented with four spaces per level.
            var indentedWriter = new IndentedTextWriter(new StringWriter(sb), "    ");
            provider.GenerateCodeFromCompileUnit(compileUnit, indentedWriter, new CodeGeneratorOptions());
            // Closing the writer flushes buffered text into sb before it is read.
            indentedWriter.Close();
            return sb.ToString();
        }
    }
}
