/*
 * Builds the key that identifies an entities assembly for a view model and bundle options, and
 * runs the bundle's creation delegate.
 */
using System.Activities.DesignViewModels;
using System.Activities.ViewModels.Interfaces;
using System.Activities.ViewModels.Services.References;
using System.Collections.Generic;
using UiPath.StudioCommon.CustomEntities;
using System.Reflection;
using Nito.Disposables.Internals;

namespace UiPath.Studio.JitAssemblyCompiler.Helpers;

public static class EntityHelpers
{
    public static EntityAssemblyKey GetEntityAssemblyKey(
        IDesignerPropertiesViewModel viewModel,
        BundleOptions options,
        string? namePrefix = null
    ) {
        AssemblyName assemblyName = viewModel.GetType().Assembly.GetName();
        // Null pieces are dropped before joining; view model assembly Foo and bundle name " Sales
        // " give Foo.SWEntities.Sales, and prefix P gives P_Foo.SWEntities.Sales.
        IEnumerable<string> namePieces = new List<string?>
        {
            assemblyName.Name,
            "SWEntities",
            options.BundleName?.Trim()
        }.WhereNotNull();
        
        string name = string.Join(".", namePieces);
        if (!string.IsNullOrEmpty(namePrefix)) name = $"{namePrefix}_{name}";
        // A null or empty bundle hash leaves Hash null; otherwise it is base64 of its UTF-8 bytes
        // with non-alphanumeric characters removed.
        string hash = string.IsNullOrEmpty(options.Hash) ? null : JitAssemblyUtils.StringToBase64(options.Hash);
        return new()
        {
            Name = name,
            Hash = hash,
            AssemblyName = EntityAssemblyKey.CreateAssemblyName(options.BundleName),
        };
    }

    public static Task<EntitiesBundle> GetEntitiesBundle(BundleOptions options)
        => options.CreateBundle.Invoke();
}
