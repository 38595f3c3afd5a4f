/*
 * Excel-backed variation model holding the chosen sheet and its loaded DataTable. It exposes one
 * argument per table column, and defaults its kind to File.
 */
using System.Linq;
using System.Text.Json.Serialization;
using System.Collections.Generic;
using System.Data;

namespace UiPath.Studio.Workflow.Shared.DataVariation.Models;

public sealed class ExcelVariationModel : DataVariationModel, IHasDataVariationArguments
{
    public override DataVariationType DataVariationType { get; set; } = DataVariationType.File;

    public string SelectedSheet { get; set; }

    public DataTable SelectedData { get; set; }

    /// <summary>
    /// A variation exists only once a table has been loaded. A sheet name alone does not count.
    /// </summary>
    public override bool HasDataVariation => SelectedData is not null;

    [JsonIgnore]
    public IEnumerable<DataVariationArgumentModel> Arguments => GetArguments();

    /// <summary>
    /// Rebuilt on every access. With no table it returns nothing; otherwise each column gives name,
    /// assembly-qualified type name and full type name, so an Int32 column yields FullName
    /// System.Int32.
    /// </summary>
    private IEnumerable<DataVariationArgumentModel> GetArguments()
    {
        if (SelectedData == null)
            return Enumerable.Empty<DataVariationArgumentModel>();

        var argumentList = new List<DataVariationArgumentModel>();

        foreach (DataColumn column in SelectedData.Columns)
        {
            argumentList.Add(new DataVariationArgumentModel(column.ColumnName, column.DataType.AssemblyQualifiedName, column.DataType.FullName));
        }

        return argumentList;
    }

}
