/*
 * Data variation taken from a spreadsheet: a selected sheet and its data table, where the
 * variation exists once a table is set. Each table column becomes one argument holding the column
 * name and the column type's assembly-qualified and full names; with no table there are no
 * arguments.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.Json.Serialization;
using UiPath.Studio.Plugin.Workflow.Contracts.DataVariation.Models;
using UiPath.Studio.Workflow.Shared.DataVariation.Models;

namespace UiPath.Studio.Plugin.Workflow.Testing.DataVariation
{
    public sealed class ExcelVariationModel : DataVariationModel, IHasDataVariationArguments
    {
        public string SelectedSheet { get; set; }
        public DataTable SelectedData { get; set; }

        public override bool HasDataVariation => !(SelectedData is null);

        public override DataVariationType DataVariationType { get; set; } = DataVariationType.Excel;

        [JsonIgnore]
        public IEnumerable<DataVariationArgumentModel> Arguments => GetArguments();

        private IEnumerable<DataVariationArgumentModel> GetArguments()
        {
            if (SelectedData is null)
                return Enumerable.Empty<DataVariationArgumentModel>();
            // A new list on each call, so the arguments follow the table's current columns.
            var list = new List<DataVariationArgumentModel>();
            foreach (DataColumn column in SelectedData.Columns)
            {
                list.Add(new DataVariationArgumentModel(column.ColumnName, column.DataType.AssemblyQualifiedName, column.DataType.FullName));
            }
            return list;
        }
    }
}
