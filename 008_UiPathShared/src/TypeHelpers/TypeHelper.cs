namespace UiPath.Shared.TypeHelpers
{
    public static class TypeHelper
    {
        /// <summary>
        /// The full type name of an assembly-qualified one, without the assembly:
        /// "System.Activities.Statements.FlowStep, System.Activities" gives
        /// "System.Activities.Statements.FlowStep"; the assemblies of generic arguments
        /// ("List`1[[System.String, mscorlib]], mscorlib") stay inside their brackets.
        /// </summary>
        public static string GetTypeName(string assemblyQualifiedName)
        {
            if (assemblyQualifiedName == null)
                return null;
            var depth = 0;
            for (var i = 0; i < assemblyQualifiedName.Length; i++)
            {
                switch (assemblyQualifiedName[i])
                {
                    case '[':
                        depth++;
                        break;
                    case ']':
                        depth--;
                        break;
                    case ',' when depth == 0:
                        return assemblyQualifiedName.Substring(0, i).Trim();
                }
            }
            return assemblyQualifiedName.Trim();
        }
    }
}
