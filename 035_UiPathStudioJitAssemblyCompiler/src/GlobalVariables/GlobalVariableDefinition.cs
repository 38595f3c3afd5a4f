/*
 * Holds one global variable or constant as read from the project JSON. AccessExpression gives its
 * fully qualified path in the generated GlobalVariables or GlobalConstants class. JsonIgnore keeps
 * that path out of the serialized JSON and so out of the serialization hash.
 */
using System;
using Newtonsoft.Json;

namespace UiPath.Studio.JitAssemblyCompiler.GlobalVariables
{
    [Serializable]
    public sealed class GlobalVariableDefinition
    {
        public bool Constant { get; set; }

        public string Name { get; set; }

        public string TypeFullyQualifiedName { get; set; }

        public string UnresolvedTypeFullyQualifiedName { get; set; }

        public string Expression { get; set; }

        public bool IsLiteral { get; set; }

        [JsonIgnore]
        public string AccessExpression =>
            Constant
                ? $"GlobalConstantsNamespace.GlobalConstants.{Name}"
                : $"GlobalVariablesNamespace.GlobalVariables.{Name}";
    }
}
