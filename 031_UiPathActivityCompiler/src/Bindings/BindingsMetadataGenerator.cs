/*
 * Serializes the connection bindings of the compiled workflows into an indented JSON document and
 * packages it as a public manifest resource named ActivitiesBindings.json. Each connection binding
 * becomes a Connection entry, and its sub-bindings become Property entries nested inside it. Entry
 * keys use the same "_ResourceKey" suffix as the resource-key properties that BindingsInjector
 * adds to the activity classes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Microsoft.CodeAnalysis;
using Newtonsoft.Json;
using UiPath.ActivityCompiler.Bindings.Models;
using UiPath.ActivityCompiler.Interfaces;
using UiPath.Studio.ActivitiesInformation.PackageBindings.CompilerBindings;

namespace UiPath.ActivityCompiler.Bindings
{
    internal class BindingsMetadataGenerator
    {
        private readonly IReadOnlyCollection<WorkflowBindings> _workflowBindings;
        private const string BindingsMapFileName = "ActivitiesBindings.json";

        public BindingsMetadataGenerator(IReadOnlyCollection<WorkflowBindings> bindings)
        {
            _workflowBindings = bindings;
        }

        public ResourceDescription Generate(IReadOnlyCollection<IParsedActivity> workflows)
        {
            string jsonContent = GenerateJson(workflows);
            byte[] jsonBytes = Encoding.UTF8.GetBytes(jsonContent);
            
            // The JSON is encoded once. The stream factory wraps the same byte array in a new
            // MemoryStream on each call, so the resource can be read more than once.
            return new ResourceDescription(BindingsMapFileName, () => new MemoryStream(jsonBytes), isPublic: true);
        }

        internal string GenerateJson(IReadOnlyCollection<IParsedActivity> workflows)
        {
            return JsonConvert.SerializeObject(GenerateActivitiesBindings(workflows), Formatting.Indented);
        }

        /// <summary>
        /// Entries are collected per workflow in grouping order and tagged with the workflow's
        /// TypeName. One Connection entry is produced for each connection binding of each workflow.
        /// </summary>
        private ActivitiesBindingsJsonModel GenerateActivitiesBindings(IReadOnlyCollection<IParsedActivity> workflows)
        {
            var connections = new List<ActivityBinding>();
            foreach (var workflow in workflows)
            {
                var activitiesBindings =
                    BindingUtils.GroupByActivityId(workflow.RelativePath, _workflowBindings);
                
                foreach (var activityBindings in activitiesBindings)
                {
                    foreach (var connectionBinding in activityBindings)
                    {
                        var entry = GenerateEntryForConnection(workflow.TypeName, connectionBinding);
                        connections.Add(entry);
                    }
                }
            }

            return new ActivitiesBindingsJsonModel
            {
                ActivityBindings = new List<ActivityBinding>(connections)
            };
        }

        /// <summary>
        /// Each metadata pair becomes an argument wrapped in BindingConstant, and Dictionary.Add
        /// throws on a repeated key. Values maps the first value's PropertyName to the connection's
        /// generated name; First throws if the binding has no values.
        /// </summary>
        private static ActivityBinding GenerateEntryForConnection(string activityName, Binding connectionBinding)
        {
            var activities = new List<string>
            {
                activityName
            };

            // ActivityBinding Arguments
            var connectionArguments = new Dictionary<string, object>();
            foreach (var metadata in connectionBinding.Metadata)
            {
                connectionArguments.Add(metadata.Key, new BindingConstant
                {
                    Constant = metadata.Value
                });
            }

            // ActivityBinding Key
            var connectionKey = connectionBinding.GeneratedName;
            var resourceKey = connectionKey + "_ResourceKey";

            // ActivityBinding Values
            var baseProperty = connectionBinding.Value.First().Value.PropertyName;

            // ActivityBinding SubBindings - InjectResource
            var subBindings = connectionBinding.SubBindings.Select(b => GenerateEntryForProperty(activityName, b)).ToList();

            var activityBinding = new ActivityBinding
            {
                Activities = activities,
                Type = "Connection",
                Key = resourceKey,
                Values = new Dictionary<string, string>
                {
                    { baseProperty, connectionKey }
                },
                Arguments = connectionArguments,
                SubBindings = subBindings,
            };

            return activityBinding;
        }

        /// <summary>
        /// Each value maps its key to its generated argument name. Arguments copy the metadata as
        /// constants. ActivityName is then set to the plain string "DisplayName" rather than a
        /// BindingConstant, overwriting any metadata entry of that name. ParentResourceKey is
        /// dropped if present. The entry key matches the property name that
        /// GeneratePropertyResourceKey emits.
        /// </summary>
        private static ActivityBinding GenerateEntryForProperty(string activityName, Binding subBinding)
        {
            // ActivityBinding Values
            var propertiesMap = new Dictionary<string, string>();
            foreach (var map in subBinding.Value)
            {
                propertiesMap.Add(map.Key, map.Value.GeneratedName);
            }
            
            // ActivityBinding Arguments
            var propertyArguments = new Dictionary<string, object>();
            foreach (var metadata in subBinding.Metadata)
            {
                propertyArguments.Add(metadata.Key, new BindingConstant
                {
                    Constant = metadata.Value
                });
            }
            propertyArguments["ActivityName"] = "DisplayName";
            propertyArguments.Remove("ParentResourceKey");

            var activityBinding = new ActivityBinding
            {
                Activities = new List<string> { activityName },
                Type = "Property",
                Key = subBinding.GeneratedName + "_ResourceKey",
                Values = propertiesMap,
                Arguments = propertyArguments,
                SubBindings = new List<ActivityBinding>()
            };

            return activityBinding;
        }

    }
}
