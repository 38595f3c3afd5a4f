/*
 * Holds a release and its job-start request together as two unvalidated settable properties.
 */
namespace UiPath.Orchestrator.Web.ClientV3.Models;

public class StartJobItems
{
    public ReleaseDto Release { get; set; }
    public StartJobsRequest JobParameters { get; set; }
}
