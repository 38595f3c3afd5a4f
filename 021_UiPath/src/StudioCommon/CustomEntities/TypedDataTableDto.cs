using System.Data;

namespace UiPath.StudioCommon.CustomEntities;

/// <summary>The stored definition of a typed DataTable (or DataRow) assembly.</summary>
public class TypedDataTableDto
{
    public int Id { get; set; }

    public string IdRef { get; set; }

    public string Hash { get; set; }

    /// <summary>The kind generated (DataTable or DataRow), as <see cref="DataTypeNameHelper.GetName"/> writes it.</summary>
    public string DataType { get; set; }

    public List<DataColumnDto> Columns { get; set; }

    public List<DataColumnDto> RowExtensionProperties { get; set; }

    public List<NestedRowExtensionDto> NestedRowExtensionProperties { get; set; }

    public ResourceManagerDto ResourceManager { get; set; }

    public string DataTableName { get; set; }

    public string DataRowName { get; set; }

    public string BundleName { get; set; }

    public string Namespace { get; set; }
}

/// <summary>The resource manager a typed DataTable reads its column captions from.</summary>
public class ResourceManagerDto
{
    public string Name { get; set; }

    public string AssemblyName { get; set; }
}

/// <summary>The stored form of a <see cref="DataColumn"/>: its name and type.</summary>
public class DataColumnDto
{
    public string ColumnName { get; set; }

    public string DataType { get; set; }

    public static DataColumnDto FromDataColumn(DataColumn column) => new()
    {
        ColumnName = column.ColumnName,
        DataType = DataTypeNameHelper.GetName(column.DataType),
    };

    public DataColumn ToDataColumn() => new(ColumnName, Type.GetType(DataType) ?? typeof(object));
}

public class NestedRowExtensionDto
{
    public string ParentColumnName { get; set; }

    public DataColumnDto Extension { get; set; }
}

public static class DataTypeNameHelper
{
    /// <summary>The type's full name with its assembly's simple name, which Type.GetType resolves again.</summary>
    public static string GetName(Type type) => $"{type.FullName}, {type.Assembly.GetName().Name}";
}
