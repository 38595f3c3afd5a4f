/*
 * Builds the activities metadata for an assembly from an embedded resource whose name ends with
 * ActivitiesMetadata.json, then attaches any package bindings the assembly provides. The result is
 * null when neither source exists or when any step throws.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using UiPath.Shared;
using UiPath.StudioWeb.StudioCommon.Bindings;
using UiPath.Studio.Activities.Api;
using UiPath.Shared.Extensions;
using JsonSerializer = System.Text.Json.JsonSerializer;
using UiPath.Studio.ActivitiesInformation;

namespace UiPath.Studio.Workflow.Shared.ActivitiesMetadata;

public class ActivitiesMetadataReader : IActivitiesMetadataReader
{
    public static ActivitiesAssemblyInformation ParseActivityMetadataJson(Assembly assembly)
    {
        try
        {
            ActivitiesAssemblyInformation result = null;
            // SingleOrDefault throws when more than one resource name matches, and the catch turns
            // that into a null result.
            var resourceName = assembly.GetManifestResourceNames().SingleOrDefault(n => n.EndsWith($"ActivitiesMetadata.json"));
            if (!resourceName.IsNullOrEmpty())
            {
                using var metadataStream = assembly.GetManifestResourceStream(resourceName);
                using var reader = new StreamReader(metadataStream);
                result = JsonConvert.DeserializeObject<ActivitiesAssemblyInformation>(reader.ReadToEnd());
            }

            // new bindings are still read in the same way. Only new property added to mark it as a modern activity
            var packageBindings = ActivityPackageBindings.LoadFrom(assembly);
            if (packageBindings is not null)
            {
                // Bindings alone are enough to produce a result. An empty information object is
                // created so that an assembly without the JSON resource still reports its
                // bindings.
                result ??= new ActivitiesAssemblyInformation();
                result.BindingDefinition = packageBindings;
            }

            return result;
        }
        catch (Exception e)
        {
            e.Trace($"{nameof(ParseActivityMetadataJson)}");
        }

        return null;
    }

    public ActivitiesAssemblyInformation ParseActivityMetadata(Assembly assembly)
        => ParseActivityMetadataJson(assembly);
}
