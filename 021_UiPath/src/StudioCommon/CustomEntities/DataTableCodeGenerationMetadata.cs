/*
 * Reads back the string key/value pairs that an assembly carries as AssemblyMetadataAttribute
 * entries and exposes them as typed properties. Either constructor fills the same private
 * dictionary, one from a loaded reflection Assembly and the other from a Mono.Cecil
 * AssemblyDefinition. Every property then looks up one fixed key. An absent key gives null for the
 * string properties, 0 for Id, an empty Version for GeneratorVersion and the System.Data namespace
 * for Namespace, so callers can read any property without checking first.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using Mono.Cecil;

namespace UiPath.StudioCommon.CustomEntities;

/// <summary>
///     Metadata attached to a generated data table. These are stored as <see cref="AssemblyMetadataAttribute" />s in the
///     generated assembly. Currently, the metadata is:
///     Version - The version of the code generation library
///     GenerationKind - Kind of the code generation
///     Id - Entity id
///     IdRef - Id of the data table (set only for nested tables)
///     Hash - Hash of the entity
///     Schema - Entity schema
///     RowExtensionPropertiesSchema - Entity row extension properties schema
///     NestedRowExtensionPropertiesSchema - Nested row extension properties schema
///     ResourceManagerSchema - Resource manager schema
///     Namespace - Generated code namespace
///     BundleName - Bundle name
///     DataTableName - Generated data table name
///     DataRowName - Generated data row name
/// </summary>
public sealed class DataTableCodeGenerationMetadata
{
    /// <summary>
    /// Returned when the version is missing or unparsable; new Version() is 0.0.
    /// </summary>
    private static readonly Version NoVersion = new();
    private readonly Dictionary<string, string> _data;

    public DataTableCodeGenerationMetadata(Assembly a)
    {
        // ToDictionary throws ArgumentException if two metadata attributes share a key. The Cecil
        // constructor instead lets the last one win.
        _data = a.GetCustomAttributes<AssemblyMetadataAttribute>().ToDictionary(x => x.Key, x => x.Value);
    }

    public DataTableCodeGenerationMetadata(AssemblyDefinition a)
    {
        _data = new Dictionary<string, string>();
        
        foreach (var ca in a.CustomAttributes)
        {
            // Cecil attributes are matched by full type name rather than by Type identity. Only
            // the two-argument (key, value) constructor form is accepted.
            if (ca.AttributeType.FullName == typeof(AssemblyMetadataAttribute).FullName &&
                ca.ConstructorArguments.Count == 2)
            {
                if (ca.ConstructorArguments[0].Value is string k)
                {
                    // A later attribute with the same key overwrites an earlier one. A value that
                    // is not a string is stored as null.
                    _data[k] = ca.ConstructorArguments[1].Value as string;
                }
            }
        }
    }
    

    public Version GeneratorVersion
    {
        get
        {
            if (!_data.TryGetValue("Version", out var value))
            {
                return NoVersion;
            }

            // For example, "1.2.3" parses to 1.2.3, while "abc" falls through to 0.0.
            if (Version.TryParse(value, out var version))
            {
                return version;
            }

            return NoVersion;
        }
    }

    /// <summary>
    /// This and the other plain string properties return the raw stored value, including null or
    /// empty, with no fallback.
    /// </summary>
    public string GenerationKind
    {
        get
        {
            if (!_data.TryGetValue("GenerationKind", out var id))
            {
                return null;
            }
            
            return id;
        }
    }
    
    public int Id
    {
        get
        {
            if (!_data.TryGetValue("Id", out var value))
            {
                return 0;
            }

            // A present but non-numeric or overflowing value, such as "x1", also reads as 0, the
            // same as a missing key.
            if (int.TryParse(value, out var id))
            {
                return id;
            }

            return 0;
        }
    }

    public string IdRef
    {
        get
        {
            if (!_data.TryGetValue("IdRef", out var value))
            {
                return null;
            }

            return value;
        }
    }

    public string Hash
    {
        get
        {
            if (!_data.TryGetValue("Hash", out var value))
            {
                return null;
            }

            return value;
        }
    }

    public string Schema
    {
        get
        {
            if (!_data.TryGetValue("Schema", out var value))
            {
                return null;
            }

            return value;
        }
    }

    public string RowExtensionPropertiesSchema
    {
        get
        {
            if (!_data.TryGetValue("RowExtensionPropertiesSchema", out var value))
            {
                return null;
            }

            return value;
        }
    }

    public string NestedRowExtensionPropertiesSchema
    {
        get
        {
            if (!_data.TryGetValue("NestedRowExtensionPropertiesSchema", out var value))
            {
                return null;
            }

            return value;
        }
    }

    public string ResourceManagerSchema
    {
        get
        {
            if (!_data.TryGetValue("ResourceManagerSchema", out var value))
            {
                return null;
            }

            return value;
        }
    }

    public string Namespace
    {
        get
        {
            if (!_data.TryGetValue("Namespace", out var value))
            {
                return typeof(DataTable).Namespace;
            }

            // A stored empty or null value falls back to System.Data, just like a missing key. The
            // Cecil constructor can store null.
            if (string.IsNullOrEmpty(value))
            {
                return typeof(DataTable).Namespace;
            }

            return value;
        }
    }
    
    public string BundleName
    {
        get
        {
            if (!_data.TryGetValue("BundleName", out var value))
            {
                return null;
            }

            return value;
        }
    }
    
    public string DataTableName
    {
        get
        {
            if (!_data.TryGetValue("DataTableName", out var value))
            {
                return null;
            }

            return value;
        }
    }

    public string DataRowName
    {
        get
        {
            if (!_data.TryGetValue("DataRowName", out var value))
            {
                return null;
            }

            return value;
        }
    }
}
