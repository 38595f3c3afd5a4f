/*
 * Data variation drawn from a test data queue: queue name, folder path, optional queue id, test
 * case id, filters and item status are serialized, the status as a string. The type defaults to
 * TestDataQueue and stays out of JSON. It offers exactly one argument, named by the camel-cased
 * queue name and typed by TypeName, which names a dictionary of string to object, the same type
 * that Type returns.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using UiPath.Studio.Plugin.Workflow.Contracts.DataVariation.Models;
using UiPath.Studio.Shared;
using UiPath.Studio.Workflow.Shared.DataVariation.Models;

namespace UiPath.Studio.Plugin.Workflow.Testing.DataVariation.Metadata
{
    public sealed class TestDataQueueVariationModel : DataVariationModel, IHasDataVariationArguments
    {
        public string TestDataQueueName { get; set; }
        public string FolderPath { get; set; }
        public long? TestDataQueueId { get; set; }
        public Guid TestCaseId { get; set; }

        public override string Name { get; set; }
        public string Filters { get; set; }

        [JsonConverter(typeof(StringEnumConverter))]
        public QueueItemsStatus QueueItemsStatus { get; set; }

        [JsonIgnore]
        public Type Type => typeof(IDictionary<string, object>);

        [JsonIgnore]
        public override DataVariationType DataVariationType { get; set; } = DataVariationType.TestDataQueue;

        [JsonIgnore]
        public IEnumerable<DataVariationArgumentModel> Arguments
        {
            get
            {
                return new[]
                {
                    new DataVariationArgumentModel(TestDataQueueName.ToCamelCase(), null, TypeName)
                };
            }
        }

        [JsonIgnore]
        public string TypeName { get; } = "System.Collections.Generic.IDictionary`2[System.String, System.Object]";
    }
}
