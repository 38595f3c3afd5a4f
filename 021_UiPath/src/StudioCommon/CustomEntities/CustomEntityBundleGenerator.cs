/*
 * Turns an EntitiesBundle into Roslyn type declarations: non-enum entity types go through a
 * per-type class generator, enum types through an enum generator, and the results are gathered
 * into one list. Types that ask for change notifications get a notifying generator whose
 * CodeGenHelperRequired event sets a shared flag. After generation, that flag decides whether a
 * reflection-based helper class, parsed once from an embedded source template, is appended. When
 * any type asks for notifications, two event-args classes from a second template are appended as
 * well.
 */
using System;
using System.Activities.DesignViewModels;
using System.Collections.Generic;
using System.Linq;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;

namespace UiPath.StudioCommon.CustomEntities
{
    internal class CustomEntityBundleGenerator
    {
        private readonly EntitiesBundle _bundle;
        /// <summary>
        /// Set only by the notifying generators' event during GenerateClasses, and reset at its
        /// start so a previous run's value is not carried into the next.
        /// </summary>
        private bool _codeGenHelperRequired;

        /// <summary>
        /// Source for a static helper that raises PropertyChanging or PropertyChanged on any object
        /// by reflection. It walks up the base-type chain for a non-public instance field with the
        /// event's name and caches the result per runtime type, null included, so types without the
        /// event are not searched again. It invokes each subscriber on its own and, once all have
        /// run, rethrows their exceptions together as one AggregateException.
        /// </summary>
        private const string CodeGenHelperTemplate = @"
[global::System.Runtime.CompilerServices.CompilerGenerated]
internal static class CodeGenHelper_bce574d32a4845c4b02032e8f265cf76
{
    private static readonly global::System.Collections.Generic.Dictionary<System.Type, global::System.Reflection.FieldInfo> PropertyChangingCache =
        new  global::System.Collections.Generic.Dictionary<System.Type, global::System.Reflection.FieldInfo>();

    private static global::System.Reflection.FieldInfo GetPropertyChangingField(object source)
    {
        var t = source.GetType();
        global::System.Reflection.FieldInfo eventField;
        lock (PropertyChangingCache)
        {
            if (PropertyChangingCache.TryGetValue(t, out eventField)) return eventField;
        }

        while (t != null)
        {
            eventField = t.GetField(""PropertyChanging"", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic);
            if (eventField != null)
                break;
            t = t.BaseType;
        }
        lock (PropertyChangingCache)
        {
            PropertyChangingCache[source.GetType()] = eventField;
        }
        return eventField;
    }

    private static readonly global::System.Collections.Generic.Dictionary<System.Type, global::System.Reflection.FieldInfo> PropertyChangedCache =
        new  global::System.Collections.Generic.Dictionary<System.Type, global::System.Reflection.FieldInfo>();

    private static global::System.Reflection.FieldInfo GetPropertyChangedField(object source)
    {
        var t = source.GetType();
        global::System.Reflection.FieldInfo eventField;
        lock (PropertyChangedCache)
        {
            if (PropertyChangedCache.TryGetValue(t, out eventField)) return eventField;
        }

        while (t != null)
        {
            eventField = t.GetField(""PropertyChanged"", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic);
            if (eventField != null)
                break;
            t = t.BaseType;
        }
        lock (PropertyChangedCache)
        {
            PropertyChangedCache[source.GetType()] = eventField;
        }
        return eventField;
    }

    public static void OnPropertyChanging(object source, string propertyName, global::System.Runtime.CompilerServices.ITuple tuple)
    {
        var eventField = GetPropertyChangingField(source);
        if (eventField == null)
            return;
        var multicastDelegate = (global::System.MulticastDelegate)eventField.GetValue(source);
        if (multicastDelegate == null)
            return;
        var exceptions = new global::System.Collections.Generic.List<global::System.Exception>();
        foreach (var del in multicastDelegate.GetInvocationList())
        {
            try
            {
                del.Method.Invoke(del.Target, new object[]{source, new PropertyChangingEventArgs_bce574d32a4845c4b02032e8f265cf76(propertyName, tuple)});
            }
            catch (global::System.Reflection.TargetInvocationException ex)
            {
                exceptions.Add(ex.InnerException);
            }
        }

        if (exceptions.Count > 0)
        {
            throw new global::System.AggregateException(exceptions);
        }
    }

    public static void OnPropertyChanged(object source, string propertyName, global::System.Runtime.CompilerServices.ITuple tuple)
    {
        var eventField = GetPropertyChangedField(source);
        if (eventField == null)
            return;
        var multicastDelegate = (global::System.MulticastDelegate)eventField.GetValue(source);
        if (multicastDelegate == null)
            return;
        var exceptions = new global::System.Collections.Generic.List<global::System.Exception>();
        foreach (var del in multicastDelegate.GetInvocationList())
        {
            try
            {
                del.Method.Invoke(del.Target, new object[]{source, new PropertyChangedEventArgs_bce574d32a4845c4b02032e8f265cf76(propertyName, tuple)});
            }
            catch (global::System.Reflection.TargetInvocationException ex)
            {
                exceptions.Add(ex.InnerException);
            }
        }

        if (exceptions.Count > 0)
        {
            throw new global::System.AggregateException(exceptions);
        }
    }
}
";

        /// <summary>
        /// Source for two event-args classes that add ITuple to the standard property-change args.
        /// The indexer and Length forward to the tuple given to the constructor, so handlers can
        /// read extra values next to the property name; with a null tuple, both would throw.
        /// </summary>
        private const string CodeGenArgsTemplate = @"
internal class PropertyChangingEventArgs_bce574d32a4845c4b02032e8f265cf76 : global::System.ComponentModel.PropertyChangingEventArgs, global::System.Runtime.CompilerServices.ITuple
{
    private readonly System.Runtime.CompilerServices.ITuple _tuple;

    public object this[int index] => _tuple[index];

    public int Length => _tuple.Length;

    public PropertyChangingEventArgs_bce574d32a4845c4b02032e8f265cf76(string propertyName, global::System.Runtime.CompilerServices.ITuple tuple) : base(propertyName)
    {
        _tuple = tuple;
    }
}

internal class PropertyChangedEventArgs_bce574d32a4845c4b02032e8f265cf76 : global::System.ComponentModel.PropertyChangedEventArgs, global::System.Runtime.CompilerServices.ITuple
{
    private readonly global::System.Runtime.CompilerServices.ITuple _tuple;

    public object this[int index] => _tuple[index];

    public int Length => _tuple.Length;

    public PropertyChangedEventArgs_bce574d32a4845c4b02032e8f265cf76(string propertyName, global::System.Runtime.CompilerServices.ITuple tuple) : base(propertyName)
    {
        _tuple = tuple;
    }
}
";
        
        /// <summary>
        /// Parsed on first use and then shared by all instances; the helper template holds a single
        /// class, so Members[0] is that class and the cast holds.
        /// </summary>
        private static readonly Lazy<ClassDeclarationSyntax> LazyCodeGenHelperSyntax = new(() => (ClassDeclarationSyntax)SyntaxFactory
                .ParseCompilationUnit(CodeGenHelperTemplate)
                .Members[0]);

        /// <summary>
        /// Yields both args classes in template order, Changing then Changed; the OfType filter
        /// runs again on each enumeration over the same parsed unit.
        /// </summary>
        private static readonly Lazy<IEnumerable<ClassDeclarationSyntax>> LazyCodeGenArgsSyntax = new(() => SyntaxFactory
                .ParseCompilationUnit(CodeGenArgsTemplate)
                .Members.OfType<ClassDeclarationSyntax>());
        
        public CustomEntityBundleGenerator(EntitiesBundle bundle)
        {
            _bundle = bundle;
        }

        /// <summary>
        /// Types with change notifications get the notifying generator, subscribed so that raising
        /// CodeGenHelperRequired marks the helper class as needed for this bundle; all other types
        /// get the plain generator.
        /// </summary>
        private CustomEntityTypeGenerator CreateGenerator(EntityType entityType, EntitiesBundle bundle)
        {
            if (entityType.GenerateChangeNotifications)
            {
                var generator = new CustomEntityTypeNotifyChangesGenerator(entityType, bundle);
                generator.CodeGenHelperRequired += (_, _) => _codeGenHelperRequired = true;
                return generator;
            }

            return new CustomEntityTypeGenerator(entityType, bundle);
        }
        
        /// <summary>
        /// Output order is classes, then enums, then the helper if requested, then the two args
        /// classes; generators that return null are dropped. Example: notifying type A that raises
        /// the event, plain type B and enum E give A, B, E, helper, PropertyChangingEventArgs,
        /// PropertyChangedEventArgs.
        /// </summary>
        public IReadOnlyList<BaseTypeDeclarationSyntax> GenerateClasses()
        {
            _codeGenHelperRequired = false;
            
            // ToList runs every generator here, so all CodeGenHelperRequired events have fired
            // before the flag is read below.
            var generatedClassDeclarations = _bundle.Types
                .Where(t => !t.IsEnum)
                .Select(t => CreateGenerator(t, _bundle).GenerateTypeDeclaration())
                .Where(type => type != null)
                .ToList();

            var generatedEnumDeclarations = _bundle.Types
                .Where(t => t.IsEnum)
                .Select(e => new CustomEnumTypeGenerator(e, _bundle).GenerateEnumDeclaration())
                .Where(type => type != null)
                .ToList();
            
            // Enum declarations go after all classes.
            generatedClassDeclarations.AddRange(generatedEnumDeclarations);

            // A bundle with no notifying types gets neither the helper nor the args classes.
            if (!_bundle.Types.Any(x => x.GenerateChangeNotifications))
            {
                return generatedClassDeclarations;
            }

            // A notifying type may not raise the event; then only the args classes are added.
            if (_codeGenHelperRequired)
            {
                generatedClassDeclarations.Add(LazyCodeGenHelperSyntax.Value);
            }
            
            // The helper builds these args types when raising events, so they must come with it;
            // they are still added when the helper is not.
            generatedClassDeclarations.AddRange(LazyCodeGenArgsSyntax.Value);
            return generatedClassDeclarations;
        }
    }
}
