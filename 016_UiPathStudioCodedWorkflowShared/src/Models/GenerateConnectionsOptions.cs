/*
 * Connection settings for code generation: a token, a resource URL and a feature switch.
 */
namespace UiPath.Studio.CodedWorkflow.Shared.Models;

public class GenerateConnectionsOptions
{
    public string? AccessToken { get; set; }
    public string? ResourceUrl { get; set; }
    public bool IsConnectionsFlagEnabled { get; set; }
}
