using UiPath.Studio.JitAssemblyCompiler.TypedDataTable.Models;
using System.Collections.Generic;
using System;
using System.Activities.ViewModels.Interfaces;
using System.Data;
using System.Linq;
using UiPath.StudioCommon.CustomEntities;
using Microsoft.CodeAnalysis;
using UiPath.Packaging.E2ETracing;
using Microsoft.CodeAnalysis.Scripting;
using UiPath.Studio.JitAssemblyCompiler.TypedDataTable.Helpers;

namespace UiPath.Studio.JitAssemblyCompiler.TypedDataTable.AssemblyGeneration;

internal partial class TypedDataTableGenerator
{
    private static readonly Lazy<Scriban.Template> LazyDataRowTemplate = new Lazy<Scriban.Template>(TypedDataTableUtils.LoadLazyTypedDataRowTemplate);
    private static readonly Lazy<Scriban.Template> LazyDataTableTemplate = new Lazy<Scriban.Template>(TypedDataTableUtils.LoadLazyTypedDataTableTemplate);
    private static readonly Lazy<Scriban.Template> LazyTypedDataTableAndRowWithExtensionsTemplate = new Lazy<Scriban.Template>(TypedDataTableUtils.LoadLazyTypedDataTableAndRowWithExtensionsTemplate);

    /// <summary>
    /// Transform DataColumn collection for compilation since the resultant byte assembly of a CustomEntity compilation
    /// cannot be serialized to CompilerParams.
    /// </summary>
    /// <param name="input">DataColumnDto collection.</param>
    /// <returns>A DataColumn array.</returns>
    ///
    internal static IReadOnlyList<DataColumn> ToReadOnlyCollections(IReadOnlyList<DataColumnDto> input)
    {
      return (input ?? Array.Empty<DataColumnDto>()).Select(x => x.ToDataColumn()).ToArray();
    }

    /// <summary>
    /// Transform NestedRowExtension collection for compilation since the resultant byte assembly of a CustomEntity compilation
    /// cannot be serialized to CompilerParams.
    /// </summary>
    /// <param name="input">NestedRowExtensionDto collection.</param>
    /// <returns>A NestedRowExtension array.</returns>
    ///
    internal static IReadOnlyList<NestedRowExtension> ToReadOnlyCollections(IReadOnlyList<NestedRowExtensionDto> input)
    {
      return (input ?? Array.Empty<NestedRowExtensionDto>())
             .Select(x => new NestedRowExtension
             {
                 ParentColumnName = x.ParentColumnName,
                 Extension = x.Extension.ToDataColumn()
             }).ToArray();
    }
}
