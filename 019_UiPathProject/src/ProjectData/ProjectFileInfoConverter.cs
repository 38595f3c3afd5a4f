/*
 * Reads a project file entry from JSON into the matching ProjectFileInfo subtype, chosen from
 * templateType and testCaseId, then lets the serializer fill its properties. Writing passes
 * straight back to the serializer.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UiPath.Project.ProjectData.Metadata;

namespace UiPath.Project.ProjectData
{
	public sealed class ProjectFileInfoConverter : JsonConverter
	{
		public override bool CanConvert(Type objectType)
		{
			return typeof(ProjectFileInfo).IsAssignableFrom(objectType);
		}

		public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
		{
			// Loads the whole object first so its fields can be inspected before a type is picked.
			var jsonObj = JObject.Load(reader);

			ProjectFileInfo projectFileInfo = new ProjectFileInfo();

			//determine real type
			if (jsonObj.TryGetValue("templateType", StringComparison.OrdinalIgnoreCase, out var token))
			{
				// A templateType that fails to parse keeps the plain ProjectFileInfo. For example,
				// "TestCase" yields TestCaseTemplateFileInfo, while any other parsed value yields
				// TemplateFileInfo built with that value.
				if (Enum.TryParse<WorkflowDocumentType>(token.ToString(), out var workflowDocumentType))
				{
					projectFileInfo = workflowDocumentType switch
					{
						WorkflowDocumentType.TestCase => new TestCaseTemplateFileInfo(),
						WorkflowDocumentType.ExecutionTemplate => new ExecutionTemplateFileInfo(),
						_ => new TemplateFileInfo(workflowDocumentType)
					};
				}
			}
			// Checked after templateType, so an entry with both fields ends up as
			// TestCaseFileInfo.
			if (jsonObj.TryGetValue("testCaseId", StringComparison.OrdinalIgnoreCase, out var testCaseIdToken))
			{
				projectFileInfo = new TestCaseFileInfo();
				// An id that is not a non-empty Guid is overwritten in the JSON with the new
				// object's own TestCaseId. Populate then keeps that value instead of the bad one.
				if (!IsValidGuid(testCaseIdToken) && testCaseIdToken.Parent is JProperty property)
				{
					var validGuidString = (projectFileInfo as TestCaseFileInfo)?.TestCaseId;
					property.Value = validGuidString;
				}
				// Runs only when executionTemplateType is absent, so Populate cannot overwrite
				// this Local value.
				if (jsonObj.TryGetValue("executionTemplatePath", StringComparison.OrdinalIgnoreCase, out var _) &&
					!jsonObj.TryGetValue("executionTemplateType", StringComparison.OrdinalIgnoreCase, out var _))
				{
					(projectFileInfo as TestCaseFileInfo).ExecutionTemplateType = ProjectData.Metadata.ExecutionTemplateType.Local;
				}
			}

			//Populate the object properties
			serializer.Populate(jsonObj.CreateReader(), projectFileInfo);

			// The property values come from Populate, applied to the instance chosen above.
			return projectFileInfo;
		}

		/// <summary>
		/// Guid.Empty counts as invalid, so "00000000-0000-0000-0000-000000000000" returns false.
		/// </summary>
		private bool IsValidGuid(JToken testCaseId)
		{
			return Guid.TryParse(testCaseId.ToString(), out var guid) && guid != Guid.Empty;
		}

		public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
		{
			serializer.Serialize(writer, value);
		}
	}
}
