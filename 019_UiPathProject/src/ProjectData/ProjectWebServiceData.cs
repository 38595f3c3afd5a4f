/*
 * Plain settings for one web service reference: namespace, service document, document URI and
 * unique reference.
 */
namespace UiPath.Project.ProjectData
{
	public sealed class ProjectWebServiceData
	{
		public string Namespace { get; set; }
		public string ServiceDocument { get; set; }
		public string WebDocumentUri { get; set; }
		public string UniqueReference { get; set; }
	}
}
