/*
 * Record holding one row of variation data as a column-name-to-value map, together with its row
 * index.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace UiPath.Studio.Workflow.Shared.DataVariation.Models;

public record DataVariationArgument
{
    public DataVariationArgument(DataRow row, int index)
    {
        RowIndex = index;
        // Takes every column of the row's table. DataTable column names are unique, so
        // ToDictionary meets no duplicate keys.
        Arguments = row.Table.Columns.Cast<DataColumn>().ToDictionary(c => c.ColumnName, c => row[c]);
    }

    public DataVariationArgument(int index, IDictionary<string, object> arguments)
    {
        RowIndex = index;
        Arguments = arguments;
    }

    public int RowIndex { get; }

    public IDictionary<string, object> Arguments { get; }
}
