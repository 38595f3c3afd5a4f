/*
 * Holds a package binding as a flat, settable model that query results can carry. CopyFrom fills
 * every property from any other IPackageBindingModel.
 */
using System.Collections.Generic;
using System.Linq;
using UiPath.Studio.Activities.Api.PackageBindings;

namespace UiPath.Studio.DataBaseServer.Shared.Models.JobArgs;

/// <summary>A package binding an activity of a workflow carries, as a query result holds it.</summary>
public sealed class PackageBindingReference : IPackageBindingModel
{
    public string Id { get; set; }
    public string BindingType { get; set; }
    public string ActivityId { get; set; }
    public string ActivityDisplayName { get; set; }
    public PackageBindingProperty Key { get; set; }
    public PackageBindingProperty Description { get; set; }
    public IEnumerable<PackageBindingProperty> Properties { get; set; } = [];
    public IEnumerable<PackageBindingProperty> MetadataV2 { get; set; } = [];

    public void CopyFrom(IPackageBindingModel binding)
    {
        Id = binding.Id;
        BindingType = binding.BindingType;
        ActivityId = binding.ActivityId;
        ActivityDisplayName = binding.ActivityDisplayName;
        Key = binding.Key;
        Description = binding.Description;
        // Both collections are copied into new lists, so later changes to the source's sequences
        // do not show here. A null source collection becomes an empty one, so Properties and
        // MetadataV2 stay non-null.
        Properties = binding.Properties?.ToList() ?? [];
        MetadataV2 = binding.MetadataV2?.ToList() ?? [];
    }
}
