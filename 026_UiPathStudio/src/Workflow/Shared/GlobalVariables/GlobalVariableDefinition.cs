/*
 * Describes one global variable or constant as stored in the project's JSON file, and builds the
 * qualified name used to reach it.
 */
using System;
using Newtonsoft.Json;

namespace UiPath.Studio.Workflow.Shared.GlobalVariables
{
    [Serializable]
    public class GlobalVariableDefinition
    {
        public bool Constant { get; set; }

        public string Name { get; set; }

        public string TypeFullyQualifiedName { get; set; }

        public string UnresolvedTypeFullyQualifiedName { get; set; }

        public string Expression { get; set; }

        public bool IsLiteral { get; set; }

        /// <summary>
        /// Not serialized. The prefix comes from nameof, so it is the member names themselves. For
        /// example, Constant true with Name "Rate" gives
        /// "GlobalConstantsNamespace.GlobalConstants.Rate".
        /// </summary>
        [JsonIgnore]
        public string AccessExpression => Constant ?
                                          $"{nameof(GlobalVariablesAssemblyBuilderDependency.GlobalConstantsNamespace)}.{nameof(GlobalVariablesAssemblyBuilderDependency.GlobalConstants)}.{Name}" :
                                          $"{nameof(GlobalVariablesAssemblyBuilderDependency.GlobalVariablesNamespace)}.{nameof(GlobalVariablesAssemblyBuilderDependency.GlobalVariables)}.{Name}";
    }
}
