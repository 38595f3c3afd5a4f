/*
 * Reports whether an Operator value's enum field is marked with LeftOnlyOperatorAttribute.
 */
using System.Linq;
using System.Reflection;

namespace UiPath.Studio.Workflow.CodeAnalysis.CodeAnalysis
{
    public static class OperatorExtensions
    {
        public static bool IsLeftOnly(this Operator op)
        {
            MemberInfo memInfo = op.GetType().GetMember(op.ToString()).FirstOrDefault();
            // An undefined value such as (Operator)99 has no matching member, so the result is
            // false.
            return memInfo?.GetCustomAttributes(typeof(LeftOnlyOperatorAttribute), false).Any() == true;
        }
    }
}
