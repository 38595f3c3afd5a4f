/*
 * Builds a public Roslyn class declaration for an entity type, then adds one or more member
 * declarations for each of its properties. The class declaration comes from a base list (base type
 * first, then interfaces), attribute lists taken from the entity's attributes, and a fallback
 * CompilerGenerated attribute. Derived generators can replace any of these steps or the property
 * generator through the virtual methods. One AttributesGenerator is created per instance and
 * shared with the property generator.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Activities.DesignViewModels;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;

namespace UiPath.StudioCommon.CustomEntities
{
    internal class CustomEntityTypeGenerator
    {
        /// <summary>
        /// Written with the global:: alias so the generated attribute name binds to the framework
        /// type even if the generated code has a type or namespace that hides System.
        /// </summary>
        private static readonly QualifiedNameSyntax GlobalCompilerGeneratedSyntax =
           SyntaxFactory.QualifiedName(
           SyntaxFactory.QualifiedName(
           SyntaxFactory.QualifiedName(
           SyntaxFactory.AliasQualifiedName(
               SyntaxFactory.IdentifierName(
                   SyntaxFactory.Token(SyntaxKind.GlobalKeyword)),
               SyntaxFactory.IdentifierName("System")),
           SyntaxFactory.IdentifierName("Runtime")),
           SyntaxFactory.IdentifierName("CompilerServices")),
           SyntaxFactory.IdentifierName("CompilerGenerated"));

        // we're not exposing this to avoid methods ambiguities
        protected readonly AttributesGenerator AttributesGenerator;

        protected EntitiesBundle Bundle { get; }
        protected EntityType EntityType { get; }

        internal CustomEntityTypeGenerator(EntityType type, EntitiesBundle bundle)
        {
            Bundle = bundle;
            EntityType = type;
            AttributesGenerator = new AttributesGenerator();
        }

        public virtual BaseTypeDeclarationSyntax GenerateTypeDeclaration()
        {
            var propertyGenerator = CreatePropertyGenerator();

            // SelectMany lets one entity property yield several members; the sequence is only
            // enumerated when AddRange consumes it below.
            var members = EntityType.Properties
                                    .SelectMany(propertyGenerator.GeneratePropertyDeclaration);

            var retVal = GenerateClassDeclaration();

            return retVal.WithMembers(retVal.Members
                .AddRange(members));
        }

        protected virtual CustomEntityPropertyGenerator CreatePropertyGenerator()
        {
            return new CustomEntityPropertyGenerator(EntityType, AttributesGenerator);
        }

        protected virtual ClassDeclarationSyntax GenerateClassDeclaration()
        {
            var cls = SyntaxFactory.ClassDeclaration(EntityType.Name);

            // base class
            cls = AddBaseClasses(cls);

            // interfaces
            cls = AddImplementedInterfaces(cls);

            // attributes
            cls = AddAttributes(cls, EntityType.Attributes);

            // All is true for an empty collection, so an entity with no attributes also gets
            // CompilerGenerated. WithAttributeLists replaces what AddAttributes produced, so an
            // entity whose only attributes are CompilerGeneratedAttribute ends up with a single
            // global-qualified attribute.
            if (EntityType.Attributes.All(a => a.Type.ClrType == typeof(CompilerGeneratedAttribute)))
            {

                cls = cls.WithAttributeLists(SyntaxFactory.SingletonList(
                        SyntaxFactory.AttributeList(SyntaxFactory.SingletonSeparatedList(
                        SyntaxFactory.Attribute(GlobalCompilerGeneratedSyntax)))));

            }

            return cls.WithModifiers(SyntaxFactory.TokenList(SyntaxFactory.Token(SyntaxKind.PublicKeyword)));
        }

        protected virtual ClassDeclarationSyntax AddImplementedInterfaces(ClassDeclarationSyntax cls)
        {
            if (EntityType.ImplementedInterfaces == null)
                return cls;

            // Null interface references, and references with no definition name and no CLR type,
            // are skipped rather than emitted as empty base types.
            var baseTypes = EntityType.ImplementedInterfaces
                                      .Where(intf => intf != null)
                                      .Select(GetTypeReferenceName)
                                      .Where(name => name != null)
                                      .Select(name => SyntaxFactory.SimpleBaseType(SyntaxFactory.ParseTypeName(name)))
                                      .ToArray();

            if (baseTypes.Length == 0)
                return cls;

            // Runs after AddBaseClasses, so the base class stays first in the base list, which C#
            // requires.
            return cls.AddBaseListTypes(baseTypes);

        }

        protected virtual ClassDeclarationSyntax AddBaseClasses(ClassDeclarationSyntax cls)
        {
            // A null BaseType yields a null name, and the class then keeps no base list entry.
            var baseTypeName = GetTypeReferenceName(EntityType.BaseType);

            if (baseTypeName == null)
                return cls;

            return cls.AddBaseListTypes(SyntaxFactory.SimpleBaseType(SyntaxFactory.ParseTypeName(baseTypeName)));
        }

        private ClassDeclarationSyntax AddAttributes(ClassDeclarationSyntax cls, IReadOnlyCollection<EntityAttribute> entityAttributes)
        {
            if (entityAttributes == null || entityAttributes.Count == 0)
                return cls;

            // Each entity attribute becomes its own attribute list, for example [A][B] rather than
            // [A, B].
            return cls.WithAttributeLists(SyntaxFactory.List(entityAttributes.Select(AttributesGenerator.CreateAttributeListSyntax)));
        }

        protected static string GetTypeReferenceName(EntityTypeReference typeReference)
        {
            // DefinitionName takes precedence, so a reference with DefinitionName "Order" and a
            // CLR type set gives "Order". The CLR friendly full name is used only when there is no
            // definition name.
            return typeReference?.DefinitionName ?? 
                   typeReference?.ClrType?.GetFriendlyFullName() ?? 
                   null;
        }
    }
}
