/*
 * Typed data table operations driven by one request type. Two operations apply the request to rows
 * or tables, and one generates and returns the resulting Type.
 */
using System;
using System.Threading.Tasks;
using UiPath.Studio.JitAssemblyCompiler.TypedDataTable.Models;

namespace UiPath.Studio.JitAssemblyCompiler.TypedDataTable.Interfaces;

public interface ITypedDataTableService
{
    ValueTask UseTypedDataRowAsync(UseTypedDataTableForActivityRequest request);
    ValueTask UseTypedDataTableAsync(UseTypedDataTableForActivityRequest request);
    ValueTask<Type> GenerateTypedDataTableAsync(UseTypedDataTableForActivityRequest request);
}
