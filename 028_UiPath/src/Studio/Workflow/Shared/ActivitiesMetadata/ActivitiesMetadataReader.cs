/*
 * Reads activity metadata from an assembly's embedded JSON resource and attaches any package
 * bindings the assembly carries. The result is null when neither is present or when reading fails.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UiPath.Shared;
using UiPath.StudioWeb.StudioCommon.Bindings;
using Newtonsoft.Json;

namespace UiPath.Studio.Workflow.Shared.ActivitiesMetadata
{
    public class ActivitiesMetadataReader : IActivitiesMetadataReader
    {
        public static ActivitiesAssemblyInformation ParseActivityMetadataJson(Assembly assembly)
        {
            try
            {
                var activitiesAssemblyInformation = default(ActivitiesAssemblyInformation);
                // SingleOrDefault throws when two resource names share this ending; the catch then
                // turns that into a null result.
                var resourceName = assembly.GetManifestResourceNames().SingleOrDefault(n => n.EndsWith("ActivitiesMetadata.json"));

                if (resourceName.IsNullOrEmpty() == false)
                {
                    using (Stream stream = assembly.GetManifestResourceStream(resourceName))
                    using (StreamReader reader = new StreamReader(stream))
                    {
                        activitiesAssemblyInformation = JsonConvert.DeserializeObject<ActivitiesAssemblyInformation>(reader.ReadToEnd());
                    }
                }

                var packageBindings = ActivityPackageBindings.LoadFrom(assembly);
                if (packageBindings != null)
                {
                    // Bindings without a JSON resource still produce an otherwise empty metadata
                    // object, so the bindings are not lost.
                    activitiesAssemblyInformation ??= new ActivitiesAssemblyInformation();
                    activitiesAssemblyInformation.BindingDefinition = packageBindings;
                }

                return activitiesAssemblyInformation;
            }
            catch (Exception e)
            {
                e.Trace();
                // A parse error discards any bindings as well, since the whole result becomes
                // null.
                return null;
            }
        }

        public ActivitiesAssemblyInformation ParseActivityMetadata(Assembly assembly)
        {
            return ParseActivityMetadataJson(assembly);
        }
    }
}
