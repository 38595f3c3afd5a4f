// Data types of the orchestration server's REST API (common) that the client interfaces of this
// part name; each holds the members that the part's files use.
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace UiPath.Orchestrator.Web.ClientV3
{
    public partial class ActionValidationResult { }
    public partial class AjaxResponse { }
    public partial class BulkOperationResponseDtoOfLong { }
    public partial class ExecutionCommandDto { }
    public partial class LogDto { }
    public partial class ODataValueOfBoolean { }
    public partial class ODataValueOfIEnumerableOfBulkItemDtoOfString { }
    public partial class ODataValueOfIEnumerableOfImageDto { }
    public partial class ODataValueOfIEnumerableOfLong { }
    public partial class ODataValueOfIEnumerableOfString { }
    public partial class ODataValueOfLong { }
    public partial class ODataValueOfString { }
    public partial class ResponseDictionaryDto { }
    public partial class SolutionResult { }
    public partial class TagDto
    {
        /// <summary>
        /// Builds a new TagDto on each call, with Name taken from
        /// RandomResourceGenerator.RandomString(10). Name is the only member it sets, so the tag
        /// serializes as an object with that single string.
        /// </summary>
        public static TagDto CreateRandom()
        {
            return new TagDto { Name = Helpers.RandomResourceGenerator.RandomString(10) };
        }

        [JsonProperty("Name", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string Name { get; set; }
    }

    /// <summary>
    /// Any is the single member, so it is 0 and default(AutomationType).
    /// </summary>
    public enum AutomationType { Any }
    /// <summary>
    /// This enum and the others down to TargetFramework declare no members. Their values come only
    /// from numeric casts, and ToString of the default 0 returns "0" rather than a name.
    /// </summary>
    public enum DataVariationContentType { }
    public enum InstallState { }
    public enum RetentionAction { }
    public enum SolutionDeploymentAction { }
    public enum SortDirection { }
    public enum TargetFramework { }
}
