/*
 * The namespaces and classes of the generated global-variables assembly (035's compiler templates
 * declare GlobalVariablesNamespace.GlobalVariables and GlobalConstantsNamespace.GlobalConstants).
 * GlobalVariableDefinition builds its access expressions from these names with nameof.
 */
namespace UiPath.Studio.Workflow.Shared.GlobalVariables
{
    internal static class GlobalVariablesAssemblyBuilderDependency
    {
        internal const string GlobalVariablesNamespace = nameof(GlobalVariablesNamespace);

        internal const string GlobalVariables = nameof(GlobalVariables);

        internal const string GlobalConstantsNamespace = nameof(GlobalConstantsNamespace);

        internal const string GlobalConstants = nameof(GlobalConstants);
    }
}
