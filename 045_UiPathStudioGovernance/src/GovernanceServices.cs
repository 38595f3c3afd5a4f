using System.Reflection;
using Newtonsoft.Json.Linq;
using UiPath.Studio.Governance.Models;

namespace UiPath.Studio.Governance.Services
{
    /// <summary>
    /// A service that keeps one category of the governance policy in force.
    /// </summary>
    public interface ICategoryGovernanceService
    {
    }

    public interface IGovernanceSerializer
    {
        void Load(string data);

        /// <summary>The category that T names, of the given profile; null when the policy has none.</summary>
        T GetCategoryConfig<T>(string profileKey) where T : GovernanceCategoryConfig;
    }

    /// <summary>
    /// Reads a policy file: its profiles by key, each holding its categories by name.
    /// </summary>
    public sealed class GovernanceJsonSerializer : IGovernanceSerializer
    {
        private const string ProfilesKey = "Profiles";
        private JObject _policy;

        public void Load(string data)
        {
            _policy = string.IsNullOrWhiteSpace(data) ? null : JObject.Parse(data);
        }

        public T GetCategoryConfig<T>(string profileKey) where T : GovernanceCategoryConfig
        {
            var category = typeof(T).GetCustomAttribute<GovernanceCategoryAttribute>()?.Name ?? typeof(T).Name;
            return _policy?[ProfilesKey]?[profileKey]?[category]?.ToObject<T>();
        }
    }
}
