/*
 * Session for a rules file that stays on disk; disposing it deletes nothing.
 */
namespace UiPath.Workflow.StandaloneAnalyzer;

internal sealed class PersistentRulesConfigSession : RulesConfigSession
{
    public PersistentRulesConfigSession(string rulesConfigFilePath)
        : base(rulesConfigFilePath)
    {

    }
}
