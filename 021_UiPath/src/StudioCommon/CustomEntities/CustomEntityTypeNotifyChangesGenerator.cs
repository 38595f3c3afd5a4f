/*
 * Builds the Roslyn class declaration for a custom entity so that it raises property-changing and
 * property-changed notifications, extending the base entity generator and using a notifying
 * property generator. For each of the two interfaces it walks the entity's base chain and picks
 * one of three outcomes: declare the interface and its event here, rely on a custom base entity
 * that already does, or forward to a helper when the base is a CLR type that implements it. The
 * choice drives both the members added in GenerateClassDeclaration and the interfaces added in
 * AddBaseClasses. When a helper is needed, the CodeGenHelperRequired event tells subscribers that
 * the generated code depends on it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using System.Activities.DesignViewModels;
using System.ComponentModel;

namespace UiPath.StudioCommon.CustomEntities
{
    /// <summary>
    /// Generates the code for a CustomEntityType with INotifyPropertyChanged and INotifyPropertyChanging interfaces.
    /// </summary>
    internal class CustomEntityTypeNotifyChangesGenerator : CustomEntityTypeGenerator
    {
        /// <summary>
        /// Where an interface already comes from: None means nothing in the chain provides it, so
        /// this class declares it; CustomEntity means a generated base entity already declares it,
        /// so nothing is added; ClrType means a CLR base type implements it, so only a forwarding
        /// invoker is added.
        /// </summary>
        internal enum InterfaceImplementationKind
        {
            None,
            CustomEntity,
            ClrType
        }

        /// <summary>
        /// Source text parsed only to extract its members. The wrapping Template class and its base
        /// list are discarded. The handler is copied into nothing; the event is raised only when at
        /// least one subscriber is attached.
        /// </summary>
        private const string NotifyPropertyChangingMembers = @"
        internal class Template : INotifyPropertyChanging
        {
            public event global::System.ComponentModel.PropertyChangingEventHandler PropertyChanging;

            protected virtual void OnPropertyChanging(string propertyName, global::System.Runtime.CompilerServices.ITuple tuple)
            {
                if (PropertyChanging == null) return;
                PropertyChanging.Invoke(this, new PropertyChangingEventArgs_bce574d32a4845c4b02032e8f265cf76(propertyName, tuple));
            }
        }";

        /// <summary>
        /// Written with the global:: alias so that a generated or user type named System or
        /// ComponentModel cannot shadow the framework interface in the emitted code.
        /// </summary>
        private static readonly BaseTypeSyntax
            NotifyPropertyChangingBaseTypeSyntax =
                SyntaxFactory.SimpleBaseType(
                    SyntaxFactory.QualifiedName(
                        SyntaxFactory.QualifiedName(
                            SyntaxFactory.AliasQualifiedName(
                                SyntaxFactory.IdentifierName(
                                    SyntaxFactory.Token(SyntaxKind.GlobalKeyword)), SyntaxFactory.IdentifierName("System")), 
                            SyntaxFactory.IdentifierName("ComponentModel")),
                        SyntaxFactory.IdentifierName("INotifyPropertyChanging")));

        private static readonly BaseTypeSyntax
            NotifyPropertyChangedBaseTypeSyntax =
                SyntaxFactory.SimpleBaseType(
                    SyntaxFactory.QualifiedName(
                        SyntaxFactory.QualifiedName(
                            SyntaxFactory.AliasQualifiedName(
                                SyntaxFactory.IdentifierName(
                                    SyntaxFactory.Token(SyntaxKind.GlobalKeyword)), SyntaxFactory.IdentifierName("System")), 
                            SyntaxFactory.IdentifierName("ComponentModel")),
                        SyntaxFactory.IdentifierName("INotifyPropertyChanged")));

        /// <summary>
        /// Parsed once on first use and cached as an array, so every generated class reuses the
        /// same member nodes instead of reparsing the template. Members[0] is the Template class,
        /// whose members are taken.
        /// </summary>
        private static readonly Lazy<IEnumerable<MemberDeclarationSyntax>> LazyNotifyPropertyChangingMembers
            = new(() => ((ClassDeclarationSyntax)SyntaxFactory.ParseCompilationUnit(NotifyPropertyChangingMembers).Members[0]).Members.ToArray());

        private const string NotifyPropertyChangedMembers = @"
     internal class Template : INotifyPropertyChanged
     {
         public event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

         protected virtual void OnPropertyChanged(string propertyName, global::System.Runtime.CompilerServices.ITuple tuple)
         {
             if (PropertyChanged == null) return;
             PropertyChanged.Invoke(this, new PropertyChangedEventArgs_bce574d32a4845c4b02032e8f265cf76(propertyName, tuple));
         }
     }";

        private static readonly Lazy<IEnumerable<MemberDeclarationSyntax>> LazyNotifyPropertyChangedMembers
            = new(() => ((ClassDeclarationSyntax)SyntaxFactory.ParseCompilationUnit(NotifyPropertyChangedMembers).Members[0]).Members.ToArray());

        /// <summary>
        /// No event is declared here because the CLR base type already owns it. The notification is
        /// passed on with this instance to a helper type, and generating it triggers
        /// CodeGenHelperRequired.
        /// </summary>
        private const string NotifyPropertyChangingReflectionInvoker = @"
     internal class Template
     {
         protected virtual void OnPropertyChanging(string propertyName, global::System.Runtime.CompilerServices.ITuple tuple)
         {
            CodeGenHelper_bce574d32a4845c4b02032e8f265cf76.OnPropertyChanging(this, propertyName, tuple);
         }
     }";

        private static readonly Lazy<IEnumerable<MemberDeclarationSyntax>> LazyNotifyPropertyChangingReflectionInvoker
            = new(() => ((ClassDeclarationSyntax)SyntaxFactory.ParseCompilationUnit(NotifyPropertyChangingReflectionInvoker).Members[0]).Members.ToArray());

        private const string NotifyPropertyChangedReflectionInvoker = @"
 internal class Template
 {
     protected virtual void OnPropertyChanged(string propertyName, global::System.Runtime.CompilerServices.ITuple tuple)
     {
        CodeGenHelper_bce574d32a4845c4b02032e8f265cf76.OnPropertyChanged(this, propertyName, tuple);
     }
 }";

        private static readonly Lazy<IEnumerable<MemberDeclarationSyntax>> LazyNotifyPropertyChangedReflectionInvoker
            = new(() => ((ClassDeclarationSyntax)SyntaxFactory.ParseCompilationUnit(NotifyPropertyChangedReflectionInvoker).Members[0]).Members.ToArray());

        public CustomEntityTypeNotifyChangesGenerator([NotNull] EntityType type, [NotNull] EntitiesBundle bundle) : base(type, bundle)
        {
        }

        /// <summary>
        /// Swaps in a property generator whose properties notify changes, sharing this generator's
        /// entity type and attributes generator.
        /// </summary>
        protected override CustomEntityPropertyGenerator CreatePropertyGenerator()
        {
            return new CustomEntityPropertyNotifyChangesGenerator(EntityType, AttributesGenerator);
        }

        /// <summary>
        /// Adds members separately for each interface after the base declaration is built. None
        /// adds the event and its raiser, ClrType adds the forwarding raiser, and CustomEntity adds
        /// nothing because the members are inherited. If both interfaces resolve to ClrType,
        /// CodeGenHelperRequired is raised twice for one declaration.
        /// </summary>
        protected override ClassDeclarationSyntax GenerateClassDeclaration()
        {
            var declaration = base.GenerateClassDeclaration();

            switch (GetBaseNotifyPropertyChangingKind())
            {
                case InterfaceImplementationKind.None:
                    declaration = declaration.WithMembers(declaration.Members.AddRange(LazyNotifyPropertyChangingMembers.Value));
                    break;
                case InterfaceImplementationKind.ClrType:
                    declaration = declaration.WithMembers(declaration.Members.AddRange(LazyNotifyPropertyChangingReflectionInvoker.Value));
                    OnCodeGenHelperRequired();
                    break;
            }

            switch (GetBaseNotifyPropertyChangedKind())
            {
                case InterfaceImplementationKind.None:
                    declaration = declaration.WithMembers(declaration.Members.AddRange(LazyNotifyPropertyChangedMembers.Value));
                    break;
                case InterfaceImplementationKind.ClrType:
                    declaration = declaration.WithMembers(declaration.Members.AddRange(LazyNotifyPropertyChangedReflectionInvoker.Value));
                    OnCodeGenHelperRequired();
                    break;
            }

            return declaration;
        }

        /// <summary>
        /// Raised whenever a generated class forwards to the helper type, so a subscriber can make
        /// sure the helper is emitted too.
        /// </summary>
        public event EventHandler CodeGenHelperRequired;

        protected virtual void OnCodeGenHelperRequired()
        {
            CodeGenHelperRequired?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Interfaces are added only when this class declares their members (kind None). Adding
        /// them in the other cases would restate interfaces that a base already supplies.
        /// </summary>
        protected override ClassDeclarationSyntax AddBaseClasses(ClassDeclarationSyntax cls)
        {
            // Call base implementation to set the base if needed
            cls = base.AddBaseClasses(cls);

            // May stay empty, in which case no base types are appended.
            List<BaseTypeSyntax> baseTypes = [];

            if (GetBaseNotifyPropertyChangingKind() == InterfaceImplementationKind.None)
            {
                baseTypes.Add(NotifyPropertyChangingBaseTypeSyntax);
            }

            if (GetBaseNotifyPropertyChangedKind() == InterfaceImplementationKind.None)
            {
                baseTypes.Add(NotifyPropertyChangedBaseTypeSyntax);
            }

            return cls.AddBaseListTypes(baseTypes.ToArray());
        }

        /// <summary>
        /// Lazily yields the entity's resolved custom base types, nearest first, by resolving each
        /// base's DefinitionName in the bundle. The walk stops at a base with no definition name,
        /// at a name the bundle cannot resolve, or at a name already seen. For example, with A : B
        /// : C and C's base resolving back to B, it yields B, then C, then stops.
        /// </summary>
        private IEnumerable<EntityType> FindBaseEntityTypes()
        {
            HashSet<string> findBaseTypes = new ();
            if (string.IsNullOrEmpty(EntityType.BaseType?.DefinitionName))
            {
                yield break;
            }

            if (!Bundle.TryResolveType(EntityType.BaseType.DefinitionName, out EntityType bt))
            {
                yield break;
            }

            while (bt != null)
            {
                findBaseTypes.Add(bt.Name);
                yield return bt;

                if (string.IsNullOrEmpty(bt.BaseType?.DefinitionName))
                {
                    yield break;
                }

                if (!Bundle.TryResolveType(bt.BaseType.DefinitionName, out bt))
                {
                    yield break;
                }

                // Stops on a cycle in the base chain, which would otherwise loop forever.
                if (findBaseTypes.Contains(bt.Name))
                {
                    yield break; 
                }
            }
        }

        /// <summary>
        /// Checks are ordered: no base gives None, then the entity's own CLR base, then any custom
        /// base that generates notifications, then the CLR base of the farthest resolved ancestor.
        /// For example, if A's base B does not generate notifications and B's base is a CLR type
        /// implementing INotifyPropertyChanging, the result is ClrType.
        /// </summary>
        private InterfaceImplementationKind GetBaseNotifyPropertyChangingKind()
        {
            if (EntityType.BaseType == null)
            {
                return InterfaceImplementationKind.None;
            }

            if (HasClrTypeImplementingInterface(EntityType))
            {
                return InterfaceImplementationKind.ClrType;
            }

            EntityType[] baseEntityTypes = FindBaseEntityTypes().ToArray();

            // One notifying custom ancestor is enough, since its generated members are inherited
            // by every class below it.
            if (baseEntityTypes.Any(t => t.GenerateChangeNotifications))
            {
                return InterfaceImplementationKind.CustomEntity;
            }

            // Type.IsAssignableFrom returns false for null, so a missing entity, base, or CLR type
            // counts as not implementing the interface.
            static bool HasClrTypeImplementingInterface(EntityType t)
                => typeof(INotifyPropertyChanging).IsAssignableFrom(t?.BaseType?.ClrType);
            
            // The farthest ancestor is checked because only the top of the custom chain can sit on
            // a CLR base type. LastOrDefault on an empty chain gives null and so false.
            if (HasClrTypeImplementingInterface(baseEntityTypes.LastOrDefault()))
            {
                return InterfaceImplementationKind.ClrType;
            }

            return InterfaceImplementationKind.None;
        }

        /// <summary>
        /// Mirrors the property-changing check step for step, testing INotifyPropertyChanged
        /// instead, so the two interfaces can resolve to different kinds.
        /// </summary>
        private InterfaceImplementationKind GetBaseNotifyPropertyChangedKind()
        {
            if (EntityType.BaseType == null)
            {
                return InterfaceImplementationKind.None;
            }

            if (HasClrTypeImplementingInterface(EntityType))
            {
                return InterfaceImplementationKind.ClrType;
            }

            EntityType[] baseEntityTypes = FindBaseEntityTypes().ToArray();

            if (baseEntityTypes.Any(t => t.GenerateChangeNotifications))
            {
                return InterfaceImplementationKind.CustomEntity;
            }

            static bool HasClrTypeImplementingInterface(EntityType t)
                => typeof(INotifyPropertyChanged).IsAssignableFrom(t?.BaseType?.ClrType);
            
            if (HasClrTypeImplementingInterface(baseEntityTypes.LastOrDefault()))
            {
                return InterfaceImplementationKind.ClrType;
            }

            return InterfaceImplementationKind.None;
        }
    }
}
