/*
 * Shell-side endpoint that accepts code editor settings updates as an awaitable task.
 */
using System.Threading.Tasks;

namespace UiPath.Studio.Contracts.CodedWorkflow
{
    public interface ICodeSettingsShellEndpoint
    {
        Task UpdateSettings(CodeEditorSettings codeEditorSettings);
    }
}
