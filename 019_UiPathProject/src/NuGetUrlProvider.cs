/*
 * Serves the NuGet server URL, API key and activities feed settings through one lazily created
 * shared instance, and each property reads its setting from the duplex proxy on every access.
 */
using UiPath.Models;

namespace UiPath.Project
{
    public class NuGetUrlProvider : INuGetUrlProvider
    {
        private static NuGetUrlProvider s_instance = null;
        private static object s_lock = new object();

        public static INuGetUrlProvider Instance
        {
            get
            {
                // The lock makes concurrent first calls create only one instance.
                lock (s_lock)
                {
                    if (s_instance == null)
                    {
                        s_instance = new NuGetUrlProvider();
                    }
                }
                return s_instance;
            }
        }

        /// <summary>
        /// Fetched from the factory on every use, and nothing is cached.
        /// </summary>
        private UiPathDuplexProxy Proxy => ServiceFactory.Instance.GetDuplexProxy(null);
        public string NuGetServerUrl => Proxy.GetSettingValue(SettingsName.NugetServerUrl);
        public string NuGetApiKey => Proxy.GetSettingValue(SettingsName.NugetApiKey);
        public string ActivitiesFeed => Proxy.GetSettingValue(SettingsName.ActivitiesFeed);
    }
}
