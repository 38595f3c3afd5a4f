/*
 * Helpers for typed data table generation: JSON escaping, an order-independent schema description,
 * a key per table object, and letters-only type names. The Load methods parse embedded Scriban
 * templates anew on every call.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Newtonsoft.Json;
using UiPath.StudioCommon.CustomEntities;
using UiPath.Studio.JitAssemblyCompiler.Helpers;

namespace UiPath.Studio.JitAssemblyCompiler.TypedDataTable.Helpers
{
    internal static class TypedDataTableUtils
    {
        public static string EscapeJson(string json)
        {
            // JsonConvert.ToString returns a quoted JSON string, so dropping the first and last
            // character leaves only the escaped content; input a"b gives a\"b.
            json = JsonConvert.ToString(json);
            return json.Substring(1, json.Length - 2);
        }

        public static string GetSchemaJson(IReadOnlyList<DataColumn> schema)
        {
            // Sorting by column name, then type name, makes the same columns in any order give the
            // same JSON and therefore the same key.
            return JsonConvert.SerializeObject(
                schema.OrderBy(x => x.ColumnName).ThenBy(x => x.DataType.FullName)
                    .Select(x => new { Name = x.ColumnName, Type = x.DataType.FullName })
                    .ToArray()
            );
        }

        public static string GetTypedDataTableObjectHash(string idRef, Type kind, IReadOnlyList<DataColumn> schema)
        {
            return idRef + "|" + kind.Name + "|" + JitAssemblyUtils.GetSignature(GetSchemaJson(schema));
        }

        public static string GetTypeNameWithoutId(string s)
        {
            // Keeps letters only, so Order123_Table becomes OrderTable.
            return new string(s.Where(c => char.IsLetter(c)).ToArray());
        }

        public static Scriban.Template LoadLazyTypedDataTableTemplate()
        {
            return Scriban.Template.Parse(UiPath.StudioCommon.CustomEntities.Templates.TypedDataTable);
        }

        public static Scriban.Template LoadLazyTypedDataRowTemplate()
        {
            return Scriban.Template.Parse(UiPath.StudioCommon.CustomEntities.Templates.TypedDataRow);
        }

        public static Scriban.Template LoadLazyTypedDataTableAndRowWithExtensionsTemplate()
        {
            return Scriban.Template.Parse(UiPath.StudioCommon.CustomEntities.Templates.TypedDataTableAndRowWithExtensions);
        }

    }
}
