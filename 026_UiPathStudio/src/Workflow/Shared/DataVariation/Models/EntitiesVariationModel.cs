using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using UiPath.Studio.Shared;

namespace UiPath.Studio.Workflow.Shared.DataVariation.Models;

public sealed class EntitiesVariationModel : DataVariationModel, IHasDataVariationArguments
{
    /// <summary>
    /// JSON serializer in use ignores public gettes, so we set it also for backwards compatibility
    /// </summary>
    public string EntityName
    {
        get;
        set;
    }

    public string TypeName
    {
        get;
        set;
    }

    /// <summary>
    /// Gets or sets the filters to be used when querying the entity data
    /// </summary>
    public string Filters
    {
        get;
        set;
    }

    /// <summary>
    /// Gets or sets the test case id to be used when querying the test case name of the entity data
    /// </summary>
    public Guid TestCaseId
    {
        get;
        set;
    }

    public override string Name
    {
        get;
        set;
    }

    [JsonIgnore]
    public override DataVariationType DataVariationType => DataVariationType.Entity;

    [JsonIgnore]
    public Type EntityType
    {
        get;
        set;
    }

    [JsonIgnore]
    public override bool HasDataVariation => EntityName != null;

    [JsonIgnore]
    public IEnumerable<DataVariationArgumentModel> Arguments => new[]
    {
        new DataVariationArgumentModel(EntityName.ToCamelCase(), null, TypeName)
    };
}
