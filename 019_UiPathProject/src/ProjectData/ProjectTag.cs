/*
 * An immutable key/value tag whose text is "Key:Value", or only Key when Value is null or empty.
 * For example, ("env", "") gives "env".
 */
namespace UiPath.Project.ProjectData
{
	public sealed class ProjectTag
	{
		public string Key { get; }
		public string Value { get; }

		public ProjectTag(string key, string value)
		{
			Key = key;
			Value = value;
		}

		public override string ToString()
		{
			if (string.IsNullOrEmpty(Value))
			{
				return Key;
			}

			return $"{Key}:{Value}";
		}
	}
}
