/*
 * Session that stands for having no rules config; its file path and governance config are both
 * null.
 */
namespace UiPath.Workflow.StandaloneAnalyzer
{
    internal sealed class NoRulesConfigAvailable : RulesConfigSession
    {
        public NoRulesConfigAvailable() : base(null)
        {
            GovernanceRulesConfig = null;
        }

    }
}
