using System.Collections.Generic;
using System.Linq;
using UiPath.Studio.Analyzer.Models;

namespace UiPath.Studio.RulesLibrary.Rules.Security.Extensions
{
    public static class SecureStringRuleExtension
    {
        private static string SecureStringType = typeof(System.Security.SecureString).AssemblyQualifiedName;

        /// <summary>
        /// Returns a list of WorkflowArguments of type System.Security.SecureString (Input, Output and InOut)
        /// </summary>
        public static List<IArgumentModel> GetWorkflowArgumentsOfSecureStringType(this IActivityModel activityModel)
        {
            return activityModel.Context.WorkflowArguments.Where(arg => arg.Type.Equals(SecureStringType)).ToList();
        }
        /// <summary>
        /// Returns a list of WorkflowArguments excpet for those of type System.Security.SecureString (Input, Output and InOut)
        /// </summary>
        public static List<IArgumentModel> GetWorkflowArgumentsExceptForSecureStringType(this IActivityModel activityModel)
        {
            return activityModel.Context.WorkflowArguments.Where(arg => !arg.Type.Equals(SecureStringType)).ToList();
        }
        /// <summary>
        /// Returns a list of ContextVariables of type System.Security.SecureString
        /// </summary>
        public static List<IVariableModel> GetActivityContextVariablesOfSecureStringType(this IActivityModel activityModel)
        {
            return activityModel.Context.Variables.Where(var => var.Type.Equals(SecureStringType)).ToList();
        }
        /// <summary>
        /// Returns a list of StateModel context variables of type System.Security.SecureString
        /// </summary>
        public static List<IVariableModel> GetActivityContextVariablesOfSecureStringType(this IStateModel stateModel)
        {
            return stateModel.Context.Variables.Where(var => var.Type.Equals(SecureStringType)).ToList();
        }
        /// <summary>
        /// Returns a list of ContextVariables except for those of type System.Security.SecureString
        /// </summary>
        public static List<IVariableModel> GetActivityContextVariablesExceptForSecureStringType(this IActivityModel activityModel)
        {
            return activityModel.Context.Variables.Where(var => !var.Type.Equals(SecureStringType)).ToList();
        }
        /// <summary>
        /// Returns a list of StateModel context variables except for those of type System.Security.SecureString
        /// </summary>
        public static List<IVariableModel> GetActivityContextVariablesExceptForSecureStringType(this IStateModel stateModel)
        {
            return stateModel.Context.Variables.Where(var => !var.Type.Equals(SecureStringType)).ToList();
        }
        /// <summary>
        /// Returns a list of normal Variables of type System.Security.SecureString
        /// </summary>
        public static List<IVariableModel> GetActivityVariablesOfSecureStringType(this IVariableContainer container)
        {
            return container.Variables.Where(var => var.Type.Equals(SecureStringType)).ToList();
        }
        /// <summary>
        /// Returns a list of normal variables except for those of type System.Security.SecureString
        /// </summary>
        public static List<IVariableModel> GetActivityVariablesExceptForSecureStringType(this IActivityModel activityModel)
        {
            return activityModel.Variables.Where(var => !var.Type.Equals(SecureStringType)).ToList();
        }
        /// <summary>
        /// Returns a list of all activity arguments (Input, Output and InOut) of type System.Security.SecureString
        /// </summary>
        public static List<IArgumentModel> GetActivityArgumentsOfSecureStringType(this IActivityModel activityModel)
        {
            return activityModel.Arguments.Where(arg => arg.Type.Equals(SecureStringType)).ToList();
        }
        /// <summary>
        /// Returns a list of all activity arguments (Input, Output and InOut) except for those of type System.Security.SecureString
        /// </summary>
        public static List<IArgumentModel> GetActivityArgumentsExceptForSecureStringType(this IActivityModel activityModel)
        {
            return activityModel.Arguments.Where(arg => !arg.Type.Equals(SecureStringType)).ToList();
        }
        /// <summary>
        /// Returns a list of all activity arguments (Input, Output and InOut) of type System.Security.SecureString according to the direction parameter (Input, Output and InOut)
        /// </summary>
        /// <param name="argumentdirection"> Input, Output or InOut</param>
        public static List<IArgumentModel> GetActivityArgumentsOfSecureStringType(this IActivityModel activityModel, ArgumentDirection argumentdirection)
        {
            return activityModel.Arguments.Where(arg => arg.Direction.Equals(argumentdirection) && arg.Type.Equals(SecureStringType)).ToList();
        }
        /// <summary>
        /// Returns a list of all activity arguments (Input, Output and InOut) except for those of type System.Security.SecureString according to the direction parameter (Input, Output and InOut)
        /// </summary>
        /// <param name="argumentdirection"> Input, Output or InOut</param>
        public static List<IArgumentModel> GetActivityArgumentsExceptForSecureStringType(this IActivityModel activityModel, ArgumentDirection argumentdirection)
        {
            return activityModel.Arguments.Where(arg => arg.Direction.Equals(argumentdirection) && !arg.Type.Equals(SecureStringType)).ToList();
        }
    }
}
