using System;
using System.IO;
using System.Linq;
using System.ServiceProcess;

namespace UiPath.Shared
{
    public static class Deployment
    {
        /// <summary>
        /// An environment switch is on when set to "1" or "true", in any case.
        /// </summary>
        public static bool IsEnvVarSet(string value)
        {
            return value != null && (value.Trim() == "1" || value.Trim().Equals("true", StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// A file or folder of the installation: the running program's own folder.
        /// </summary>
        public static string GetInstallationPath(string relativePath)
        {
            return Path.Combine(AppContext.BaseDirectory, relativePath);
        }

        /// <summary>
        /// Whether a Windows service with exactly this name is installed; false where services
        /// cannot be listed.
        /// </summary>
        public static bool ServiceExists(string serviceName)
        {
            try
            {
                return ServiceController.GetServices().Any(s => s.ServiceName == serviceName);
            }
            catch (Exception e)
            {
                e.Trace();
                return false;
            }
        }
    }
}
