// Data types of the orchestration server's REST API (storage) that the client interfaces of this
// part name; each holds the members that the part's files use.
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace UiPath.Orchestrator.Web.ClientV3
{
    public partial class AllFeedsModel { }
    public partial class AssetDto { }
    public partial class AssetFoldersShareDto { }
    public partial class AssetsGetRobotByNameAndKeyRequest { }
    public partial class AssetsSetRobotAssetsByKeyRequest { }
    public partial class BucketDto { }
    public partial class BucketFoldersShareDto { }
    public partial class BusinessRuleDto { }
    public partial class BusinessRuleFolderShareRequest { }
    public partial class CalendarExistsRequest { }
    public partial class ClientSecretDto { }
    public partial class CredentialSetDefaultStoreForResourceTypeRequest { }
    public partial class CredentialStoreDto { }
    public partial class CredentialStoreTestRequestDto { }
    public partial class CredentialsProxyDto { }
    public partial class EvaluateBusinessRulesData { }
    public partial class ExceptionReport { }
    public partial class ExportModel { }
    public partial class ExtendedCalendarDto { }
    public partial class ExtractionResult { }
    public partial class MediaFileDto { }
    public partial class ODataValueOfBusinessRuleVersionDownloadResponse { }
    public partial class ODataValueOfIEnumerableOfAssetDto { }
    public partial class ODataValueOfIEnumerableOfBlobFileDto { }
    public partial class ODataValueOfIEnumerableOfBucketDto { }
    public partial class ODataValueOfIEnumerableOfBusinessRuleDto { }
    public partial class ODataValueOfIEnumerableOfBusinessRuleVersionDto { }
    public partial class ODataValueOfIEnumerableOfCredentialStoreDto { }
    public partial class ODataValueOfIEnumerableOfCredentialStoreResourceDto { }
    public partial class ODataValueOfIEnumerableOfCredentialsProxyDto { }
    public partial class ODataValueOfIEnumerableOfCredentialsProxyResourceDto { }
    public partial class ODataValueOfIEnumerableOfExportModel { }
    public partial class ODataValueOfIEnumerableOfExtendedCalendarDto { }
    public partial class ODataValueOfIEnumerableOfLibraryDto { }
    public partial class PackageFeedDto { }
    public partial class PrivilegeExportModel { }
    public partial class ResourceIdentifiersOfExportResourceIdentifier { }
    public partial class RuleSetResult { }
    public partial class SecretDto { }
    public partial class SubmitOperationResultOfExceptionReport { }
    public partial class UserAssetDto { }
    public partial class ValidatedExtractedData { }

    /// <summary>
    /// Has no named members, so its only values are default(AllFeedsQueryFeedType), which is 0, and
    /// whatever integers are cast to it. Enum.GetName returns null for such values, which sends
    /// ConvertToString down its plain numeric path.
    /// </summary>
    public enum AllFeedsQueryFeedType { }
    /// <summary>
    /// Also declared with no named members; a value cast from an integer, such as
    /// (CredentialStoreResourceType2)4, is turned into the text "4" by ConvertToString.
    /// </summary>
    public enum CredentialStoreResourceType2 { }
    /// <summary>
    /// The members take the implicit values Default = 0, None = 1 and Orchestrator = 2, so a field
    /// of this type left unset reads as Default. With no EnumMember attributes, ConvertToString
    /// finds the name but no attribute and returns the underlying number: Orchestrator gives "2",
    /// not "Orchestrator".
    /// </summary>
    public enum CredentialType { Default, None, Orchestrator }
    /// <summary>
    /// Like the other memberless enums here, it holds only 0 by default or a cast integer.
    /// </summary>
    public enum CredentialsProxyResourceType2 { }

    public partial class BlobFileDto
    {
        /// <summary>
        /// Required.Default lets the member be absent or null in incoming JSON without an error.
        /// NullValueHandling.Ignore leaves a null FullPath out of the serialized object.
        /// </summary>
        [JsonProperty("FullPath", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string FullPath { get; set; }

        /// <summary>
        /// Being nullable, Size stays null when the member is absent, which is distinct from a size
        /// of 0.
        /// </summary>
        [JsonProperty("Size", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public long? Size { get; set; }
    }

    public partial class BlobFileAccessDto
    {
        /// <summary>
        /// Uri is kept as plain text; nothing in this class parses it or checks its form.
        /// </summary>
        [JsonProperty("Uri", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string Uri { get; set; }

        /// <summary>
        /// Verb is a free string and is not tied to an enum here.
        /// </summary>
        [JsonProperty("Verb", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string Verb { get; set; }
    }
}
