/*
 * Converts ProjectProfile to and from the JSON strings "Business" and "Development".
 */
using System;
using UiPath.Project.ProjectData;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace UiPath.Project;
public class OperateProjectProfileConverter : JsonConverter<ProjectProfile>
{
	public override ProjectProfile Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
	{
		// Matching ignores case, so "BUSINESS" reads as Business, while a JSON null or any other
		// text becomes Development.
		return reader.GetString()?.ToLower() == "business"
			? ProjectProfile.Business
			: ProjectProfile.Development;
	}

	public override void Write(Utf8JsonWriter writer, ProjectProfile value, JsonSerializerOptions options)
	{
		// Every value other than Business is written as "Development".
		string stringValue = value == ProjectProfile.Business ? "Business" : "Development";
		writer.WriteStringValue(stringValue);
	}
}
