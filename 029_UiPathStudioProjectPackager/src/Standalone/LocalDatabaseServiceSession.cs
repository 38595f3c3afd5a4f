/*
 * Sets up an in-process database service for a project and releases it on disposal.
 * CreateLocalDatabaseService builds a fresh service locator and registers the database server and
 * object-browser services plus the given assembly loader. It loads package-binding metadata read
 * from the assemblies into the bindings service. It then creates the init service through the
 * factory with the server disabled, starts it, gives it the project folder and assemblies, and
 * returns its adapter. DisposeAsync disposes the init service and then the locator, the two fields
 * the create step fills. Before the create step, disposal has nothing to release.
 */
using UiPath.Shared;
using UiPath.Studio.Activities.Api.PackageBindings;
using UiPath.Studio.App.ServiceLocator;
using UiPath.Studio.Contracts;
using UiPath.Studio.DataBaseServer.Services.Interfaces;
using UiPath.Studio.DataBaseServer.Shared.Services;
using UiPath.Studio.Plugin.Workflow.Shared.Api;
using UiPath.StudioWeb.StudioCommon.Bindings.Json;
using UiPath.WorkflowCompiler.Bindings.Services;

namespace UiPath.Studio.ProjectPackager.Standalone;

internal sealed class LocalDatabaseServiceSession : ILocalDatabaseSession
{
    private readonly IAssemblyLoader _localAssembliesResolver;
    private readonly LocalDatabaseInitService.Factory _dbInitFactory;
    private IServiceLocator _dbServiceLocator;
    private ILocalDataBaseInitService _initService;

    public LocalDatabaseServiceSession(IAssemblyLoader localAssembliesResolver, LocalDatabaseInitService.Factory dbInitFactory)
    {
        _localAssembliesResolver = localAssembliesResolver;
        _dbInitFactory = dbInitFactory;
    }

    public async Task<IDataBaseService> CreateLocalDatabaseService(string projectFolder, string[] assemblies)
    {
        _dbServiceLocator = ServiceLocator.New();
        UiPath.Studio.DataBaseServer.ServiceRegistry.Register(_dbServiceLocator);
        UiPath.Studio.ObjectBrowser.Workflow.ServiceRegistry.Register(_dbServiceLocator);
        // From here on, the work runs against this new locator, which the init service later
        // reaches through the first delegate.
        _dbServiceLocator.RegisterInstance<IAssemblyLoader>(_localAssembliesResolver);
        var packageBindings = _dbServiceLocator.ResolveType<IPackageBindingsApiService>();
        // Null assemblies count as none. One metadata item is produced per binding of each
        // activity, with Key and Description null unless the binding takes them from a property.
        foreach (var metadata in GetPackageBindingsMetadata(assemblies))
        {
            packageBindings.AddPackageBindingMetadata(metadata);
        }

        // The first delegate reads the field when called, so it returns this session's locator;
        // the second always returns null.
        _initService = _dbInitFactory(() => _dbServiceLocator, () => null);
        // Set before Start so the service starts with the server disabled.
        _initService.EnableServer = false;

        // Start must finish before project data is sent.
        await _initService.Start();
        await _initService.SetProjectData(new DbProjectDataArgs(projectFolder, assemblies));

        return _initService.Adapter;
    }

    /// <summary>The bindings the activities of the assemblies declare (as the package-bindings repair reads them), one a binding of an activity.</summary>
    private static IEnumerable<PackageBindingMetadata> GetPackageBindingsMetadata(string[] assemblies) =>
        PackageBindingsMetadataRepairService.AggregateRegistrations(assemblies ?? []).ActivityBindings
            .SelectMany(activity => activity.Value.Select(binding => new PackageBindingMetadata
            {
                ActivityType = activity.Key,
                BindingType = binding.Type,
                Key = ToPropertyMetadata(null, binding.Key),
                Description = ToPropertyMetadata(null, binding.Description),
                PropertiesMetadata = ToPropertiesMetadata(binding.Values),
                Metadata = ToPropertiesMetadata(binding.Arguments)
            }));

    /// <summary>
    /// A null dictionary counts as empty, and entries not sourced from a property are dropped. For
    /// example, {a: property "Name", b: constant} gives one item with ContractName "a" and
    /// PropertyName "Name".
    /// </summary>
    private static List<PropertyMetadata> ToPropertiesMetadata(ValueDefDictionary values) =>
        (values ?? []).Select(value => ToPropertyMetadata(value.Key, value.Value)).Where(metadata => metadata != null).ToList();

    /// <summary>A value the activity's property holds; a constant names no property, so it has none.</summary>
    private static PropertyMetadata ToPropertyMetadata(string contractName, ValueDef value) =>
        value?.ValueSource == ValueSource.Property ? new PropertyMetadata { ContractName = contractName, PropertyName = value.Value } : null;

    /// <inheritdoc />
    public async ValueTask DisposeAsync()
    {
        try
        {
            // A null init service awaits a completed task; failures are traced and swallowed so
            // the locator below is still disposed.
            await (_initService?.DisposeAsync() ?? ValueTask.CompletedTask);
        }
        catch (Exception e)
        {
            e.Trace(nameof(LocalDatabaseServiceSession));
        }

        _dbServiceLocator?.Dispose();
    }
}
