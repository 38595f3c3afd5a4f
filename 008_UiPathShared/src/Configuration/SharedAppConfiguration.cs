using System;
using System.IO;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

namespace UiPath.Shared.Configuration
{
    /// <summary>
    /// Settings sections of "uipath.config.json" beside the running program. A missing file or
    /// section gives the settings class's own defaults.
    /// </summary>
    public static class SharedAppConfiguration
    {
        public const string FileName = "uipath.config.json";

        private static readonly Lazy<JObject> Root = new Lazy<JObject>(Load);

        public static TelemetrySettingsSection TelemetrySettings { get; } = GetSettings<TelemetrySettingsSection>("telemetrySettings");

        public static T GetSettings<T>(string sectionName) where T : class
        {
            var section = Root.Value?[sectionName];
            if (section != null)
            {
                try
                {
                    return section.ToObject<T>(JsonSerializer.Create(new JsonSerializerSettings { ContractResolver = new NonPublicSetterResolver() }));
                }
                catch (Exception e)
                {
                    e.Trace($"Reading {sectionName} from {FileName}");
                }
            }
            return (T)Activator.CreateInstance(typeof(T), nonPublic: true);
        }

        private static JObject Load()
        {
            var path = Path.Combine(AppContext.BaseDirectory, FileName);
            try
            {
                return File.Exists(path) ? JObject.Parse(File.ReadAllText(path)) : null;
            }
            catch (Exception e)
            {
                e.Trace($"Reading {path}");
                return null;
            }
        }

        public sealed class TelemetrySettingsSection
        {
            public bool IsEnabled { get; internal set; } = true;
        }

        /// <summary>
        /// Settings classes keep their setters private or internal; they are still filled from the file.
        /// </summary>
        private sealed class NonPublicSetterResolver : DefaultContractResolver
        {
            public NonPublicSetterResolver()
            {
                NamingStrategy = new CamelCaseNamingStrategy();
            }

            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                var property = base.CreateProperty(member, memberSerialization);
                if (!property.Writable && member is PropertyInfo info && info.GetSetMethod(true) != null)
                    property.Writable = true;
                return property;
            }
        }
    }
}
