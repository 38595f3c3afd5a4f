/*
 * Data variation drawn from an entity: entity name, type name, filters and test case id are
 * serialized, the runtime entity type is not. The type is fixed to Entities, the variation counts
 * as present once an entity name is set, and it offers exactly one argument named by the
 * camel-cased entity name and typed by TypeName.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using UiPath.Studio.Plugin.Workflow.Contracts.DataVariation.Models;
using UiPath.Studio.Shared;
using UiPath.Studio.Workflow.Shared.DataVariation.Models;

namespace UiPath.Studio.Plugin.Workflow.Testing.DataVariation
{
    public sealed class EntitiesVariationModel : DataVariationModel, IHasDataVariationArguments
    {
        public string EntityName { get; set; }
        public string TypeName { get; set; }
        public string Filters { get; set; }
        public Guid TestCaseId { get; set; }

        public override string Name { get; set; }

        [JsonIgnore]
        public Type EntityType { get; set; }

        [JsonIgnore]
        public override DataVariationType DataVariationType => DataVariationType.Entities;

        [JsonIgnore]
        public override bool HasDataVariation => EntityName != null;

        [JsonIgnore]
        public IEnumerable<DataVariationArgumentModel> Arguments
        {
            get
            {
                return new[]
                {
                    new DataVariationArgumentModel(EntityName.ToCamelCase(), null, TypeName)
                };
            }
        }
    }
}
