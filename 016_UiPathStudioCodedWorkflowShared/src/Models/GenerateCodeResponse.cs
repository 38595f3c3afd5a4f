/*
 * Result of code generation: the code and a success flag, or, through Fail, an unsuccessful result
 * with an optional reason.
 */
namespace UiPath.Studio.CodedWorkflow.Shared.Models;

public class GenerateCodeResponse
{
    public string? Code { get; set; }
    public bool Success { get; set; }
    public string? FailedReason { get; set; }

    public static GenerateCodeResponse Fail(string? reason = null)
    {
        return new GenerateCodeResponse
        {
            Success = false,
            FailedReason = reason
        };
    }
}
