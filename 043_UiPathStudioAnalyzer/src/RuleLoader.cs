using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Abstractions;
using System.Linq;
using System.Reflection;
using Microsoft.CodeAnalysis.Diagnostics;
using UiPath.Analyzer.Shared.Interfaces;
using UiPath.Analyzer.Shared.Service;
using UiPath.Shared;
using UiPath.Studio.Activities.Api;
using UiPath.Studio.Activities.Api.Analyzer.Rules;

namespace UiPath.Studio.Analyzer;

/// <summary>
/// Loads the rules and counters of the rules library, each as its class's Get builds it with its
/// default configuration (a rule written for any variable container is loaded for all of them),
/// and those that the assemblies of an additional rule folder register.
/// </summary>
public sealed class RuleLoader : AnalyzerConfigurationService, IRuleLoader
{
    private const string RulesLibraryNamespace = "UiPath.Studio.RulesLibrary";
    private string _additionalRuleFolder;
    private string _fileFilter;
    private bool _isLoaded;

    public override bool HasFeature(string name) => true;

    public DiagnosticAnalyzer[] GetCodedRules() => [];

    public void SetAdditionalRuleFolder(string additionalRuleFolder, string fileFilter = null)
    {
        _additionalRuleFolder = additionalRuleFolder;
        _fileFilter = fileFilter;
    }

    public void LoadRulesAndCounters(string profileKey)
    {
        // Rules are loaded once; a later profile only changes which of them apply.
        ActiveProfile = profileKey;
        if (_isLoaded)
        {
            return;
        }

        _isLoaded = true;
        foreach (var type in GetLoadableTypes(typeof(RuleLoader).Assembly).Where(IsRulesLibraryClass))
        {
            var get = CloseGeneric(type)?.GetMethod("Get", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
            if (get == null || !(typeof(Rule).IsAssignableFrom(get.ReturnType) || typeof(Counter).IsAssignableFrom(get.ReturnType)))
            {
                continue;
            }

            var arguments = get.GetParameters().Select(p => GetArgument(p.ParameterType, profileKey)).ToArray();
            if (arguments.Contains(null))
            {
                continue;
            }

            Register(get.Invoke(null, arguments));
        }

        LoadAdditionalRules();
    }

    /// <summary>
    /// What a rule's Get asks for: the profile, this configuration service or the file system.
    /// </summary>
    private object GetArgument(Type type, string profileKey) =>
        type == typeof(string) ? profileKey
        : type.IsInstanceOfType(this) ? this
        : type == typeof(IFileSystem) ? new FileSystem()
        : null;

    /// <summary>
    /// The types of an assembly that load here; types built on the desktop UI do not load without it.
    /// </summary>
    private static IEnumerable<Type> GetLoadableTypes(Assembly assembly)
    {
        try
        {
            return assembly.GetTypes();
        }
        catch (ReflectionTypeLoadException ex)
        {
            return ex.Types.Where(t => t != null);
        }
    }

    private static bool IsRulesLibraryClass(Type type)
    {
        try
        {
            return type.Namespace?.StartsWith(RulesLibraryNamespace, StringComparison.Ordinal) == true &&
                   type.IsClass && type.IsAbstract && type.IsSealed && !type.IsNested;
        }
        catch (FileNotFoundException)
        {
            // A type nested in one built on the desktop UI cannot even say where it is declared.
            return false;
        }
    }

    /// <summary>
    /// A rule class written for any T of a kind (where T : IVariableContainer) is loaded for that kind.
    /// </summary>
    private static Type CloseGeneric(Type type)
    {
        if (!type.IsGenericTypeDefinition)
        {
            return type;
        }

        var parameters = type.GetGenericArguments();
        var constraints = parameters.Select(p => p.GetGenericParameterConstraints().FirstOrDefault(c => c.IsInterface)).ToArray();
        return constraints.Any(c => c == null) ? null : type.MakeGenericType(constraints);
    }

    private void LoadAdditionalRules()
    {
        if (string.IsNullOrEmpty(_additionalRuleFolder) || !Directory.Exists(_additionalRuleFolder))
        {
            return;
        }

        foreach (var file in Directory.GetFiles(_additionalRuleFolder, string.IsNullOrEmpty(_fileFilter) ? "*.dll" : _fileFilter))
        {
            try
            {
                foreach (var type in Assembly.LoadFrom(file).GetTypes()
                             .Where(t => !t.IsAbstract && typeof(IRegisterAnalyzerConfiguration).IsAssignableFrom(t)))
                {
                    ((IRegisterAnalyzerConfiguration)Activator.CreateInstance(type)).Initialize(this);
                }
            }
            catch (Exception ex)
            {
                // A rule assembly that does not load is skipped, so the others still register.
                ex.Trace(nameof(LoadAdditionalRules));
            }
        }
    }

    private void Register(object item)
    {
        var (name, type) = item switch
        {
            Rule => (nameof(AddRule), item.GetType()),
            Counter => (nameof(AddCounter), item.GetType()),
            _ => (null, null)
        };
        if (name == null || !type.IsGenericType)
        {
            return;
        }

        typeof(AnalyzerConfigurationService).GetMethod(name)!
            .MakeGenericMethod(type.GetGenericArguments()[0])
            .Invoke(this, [item]);
    }
}
