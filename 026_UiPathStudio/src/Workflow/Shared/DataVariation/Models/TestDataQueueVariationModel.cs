/*
 * Test data queue variation model identifying a queue by name, folder and optional id, with
 * filters and item status. It exposes a single dictionary-typed argument named after the queue.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using UiPath.Studio.Shared;

namespace UiPath.Studio.Workflow.Shared.DataVariation.Models;

public sealed class TestDataQueueVariationModel : DataVariationModel, IHasDataVariationArguments
{
    public string TestDataQueueName { get; set; }

    public string FolderPath { get; set; }

    public long? TestDataQueueId { get; set; }

    public Guid TestCaseId { get; set; }

    public override string Name { get; set; }

    public string Filters { get; set; }

    /// <summary>
    /// The status is written to JSON by name rather than by number.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public QueueItemsStatus QueueItemsStatus { get; set; }

    [JsonIgnore]
    public Type Type => typeof(IDictionary<string, object>);

    /// <summary>
    /// The argument name is TestDataQueueName in camel case, with no assembly-qualified name and
    /// TypeName as its type.
    /// </summary>
    [JsonIgnore]
    public IEnumerable<DataVariationArgumentModel> Arguments => new[]
    {
        new DataVariationArgumentModel(TestDataQueueName.ToCamelCase(), null, TypeName)
    };

    [JsonIgnore]
    public string TypeName { get; } = "System.Collections.Generic.IDictionary`2[System.String, System.Object]";

    /// <summary>
    /// Excluded from JSON, so a deserialized instance falls back to TestDataQueue.
    /// </summary>
    [JsonIgnore]
    public override DataVariationType DataVariationType { get; set; } = DataVariationType.TestDataQueue;
}
