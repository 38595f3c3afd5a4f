/*
 * Blocks or confirms publishing to Orchestrator when the project has draft test cases whose data
 * variations are File or Remote. For such projects it derives an Orchestrator URL from the feed
 * URL, requests it, and reads the first "api-supported-versions" header value as a major.minor
 * version. A known version below 15.0.0 raises a RecoverableException. An unknown version prompts
 * the user, and any answer other than Yes cancels. Projects with no such test case, or with a
 * non-Orchestrator target, pass without any network call.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using NuGet.Versioning;
using UiPath.Shared;
using UiPath.Project.ProjectData.Metadata;
using UiPath.Studio.Contracts;
using UiPath.Studio.Contracts.Interfaces;
using UiPath.Studio.ProjectPackager.Publish.Models;
using UiPath.Studio.ProjectPackager.LocalizationResources;
using UiPath.Studio.Contracts.Publish;
using UiPath.Studio.Contracts.Project;
using UiPath.Studio.Workflow.Shared.DataVariation.Interfaces;

namespace UiPath.Studio.ProjectPackager.Publish.Services
{
	internal sealed class OrchestratorCompatibilityService : IOrchestratorCompatibilityService
	{
		private const string PatternOrchestratorUrl = @"(https://.+/.+/.+/orchestrator_)";

		private readonly IDataVariationMetadataReader _dataVariationMetadataReader;
		private readonly IUserMessageService _messageService;
		/// <summary>
		/// Minimum accepted version; a missing header, a 404 or an unparseable value all produce
		/// 0.0.0, which is below it.
		/// </summary>
		private readonly SemanticVersion OrchestratorVersionV22_4 = new SemanticVersion(15, 0, 0);

		public OrchestratorCompatibilityService(IDataVariationMetadataReader dataVariationMetadataReader, IUserMessageService messageService)
		{
			_dataVariationMetadataReader = dataVariationMetadataReader;
			_messageService = messageService;
		}
		public async Task ValidateOrchestratorOnPublish(IWorkflowProjectModel projectModel,
			ProjectPublishSettings publishSettings, HttpClient httpClient = null)
		{
			// A null FeedModel makes the comparison false, so validation is skipped.
			if (publishSettings.FeedModel?.PublishTarget.IsOrchestrator() == true)
			{
				// Must run before GetDataVariationType is queried below.
				_dataVariationMetadataReader.InitializeForProject(projectModel.Directory);
				// Lazy query: Any() stops at the first matching draft test case.
				var dataVariationFiles = projectModel.GetAllFileInfo<TestCaseFileInfo>()
					.Where(x => x.EditingStatus == EditingStatus.Draft)
					.Where(x =>
					{
						var type = _dataVariationMetadataReader.GetDataVariationType(x.DataVariationFilePath);
						return type == UiPath.Studio.Workflow.Shared.DataVariation.Models.DataVariationType.File || type == UiPath.Studio.Workflow.Shared.DataVariation.Models.DataVariationType.Remote;
					});
				if (dataVariationFiles.Any())
				{
					var tuple = await TryGetOrchestratorVersion(publishSettings, httpClient);
					var version = tuple.Item1;
					// Item2 false means the version could not be determined, so the user decides;
					// the dialog defaults to No.
					if (!tuple.Item2)
					{
						var messageResult = _messageService
							.NewMessage(MessagePriority.Warning, strings.PublishOrchestratorCompatibilityWarn)
							.QueryUser(new UserQuery { Options = QueryOptions.YesNo, Answer = QueryAnswer.No })
							.Show();
					
						// A No answer or a dismissed dialog (not true) cancels the publish.
						if (messageResult != true)
						{
							throw new RecoverableException(strings.Publish_Cancelled);
						}
					}
					else if (version < OrchestratorVersionV22_4)
					{
						throw new RecoverableException(strings.ErrorPublishPackageWithDynamicTestData_LegacyOrchestrator);
					}
				}
			}
		}
		private static async Task<(SemanticVersion, bool)> TryGetOrchestratorVersion(ProjectPublishSettings projectPublishSettings, HttpClient httpClient = null)
		{
			// Runs outside the try, so FeedUrl must be non-null; Regex.Match throws on null input.
			var match = Regex.Match(projectPublishSettings.FeedModel.FeedUrl, PatternOrchestratorUrl);
			var version = new SemanticVersion(0,0,0);
			if (match.Success)
			{
				try
				{
					// The using block disposes the client on exit, including one passed in by the
					// caller.
					using (var client = httpClient ?? new HttpClient())
					{
						var response = await client.GetAsync(match.Value);
						if (response.IsSuccessStatusCode)
						{
							// Header keys are compared case-sensitively; only the first value of
							// the header is parsed.
							var result = response.Headers.FirstOrDefault(x => x.Key == "api-supported-versions");
							if (result.Value != null)
							{
								return (GetFromString(result.Value.FirstOrDefault()), true);
							}
							else
							{
								return (version, true);
							}
						}
						
						// A 404 counts as determined, returning 0.0.0 with true, which the caller
						// rejects as too old.
						if (response.StatusCode == HttpStatusCode.NotFound)
						{
							return (version, true);
						}
						
						// Any other failure status leaves the version unknown, which triggers the
						// user prompt.
						return (version, false);
					}
				}
				catch (Exception e)
				{
					// Request or parse exceptions are traced and swallowed, falling through to the
					// unknown result.
					e.Trace();
				}
			}
			
			// Also reached when the feed URL does not match the pattern.
			return (version, false);
		}

		private static SemanticVersion GetFromString(string version)
		{
			// Keeps major and minor and forces patch to 0: "16.2.5" gives 16.2.0; "16" fails
			// Version.TryParse (two parts needed) and gives 0.0.0.
			if (!version.IsNullOrEmpty() && Version.TryParse(version, out Version value))
			{
				return new SemanticVersion(value.Major, value.Minor, 0);
			}

			return new SemanticVersion(0, 0, 0);
		}
	}
}
