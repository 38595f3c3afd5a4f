// Stand-in for System.Activities (the workflow runtime): its public type helper, which design-time
// code asks whether a property's type can hold an activity, a delegate or a constraint.
namespace System.Activities
{
    public static class WFTypeHelper
    {
        /// <summary>Whether a value of <paramref name="source"/> can stand where <paramref name="destination"/> is asked.</summary>
        public static bool AreTypesCompatible(Type source, Type destination)
        {
            return source == destination || (source != null && destination != null && destination.IsAssignableFrom(source));
        }
    }
}
