/*
 * Builds BindingFlags for reflection lookups. The starting value matches DefaultBindingFlags.
 */
using System.Diagnostics;
using System.Reflection;
using UiPath.Studio.Contracts;

namespace UiPath.Studio.Shared.MVVM
{
    public static class BindingFlagsHelper
    {
        public const BindingFlags DefaultBindingFlags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        [DebuggerStepThrough]
        public static BindingFlags GetFinalBindingFlags(bool flattenHierarchy, bool allowStaticMembers, bool? allowNonPublicMembers = null)
        {
            BindingFlags bindingFlags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

            // When allowNonPublicMembers is null, NonPublic is left set; true also leaves it set;
            // only false clears it.
            if (allowNonPublicMembers.HasValue)
            {
                bindingFlags = allowNonPublicMembers.Value ? Enum<BindingFlags>.Flags.SetFlag(bindingFlags, BindingFlags.NonPublic) : Enum<BindingFlags>.Flags.ClearFlag(bindingFlags, BindingFlags.NonPublic);
            }

            // FlattenHierarchy and Static are only ever added, never removed. For example, (true,
            // false, false) gives Instance | Public | FlattenHierarchy.
            if (flattenHierarchy)
            {
                bindingFlags = Enum<BindingFlags>.Flags.SetFlag(bindingFlags, BindingFlags.FlattenHierarchy);
            }

            if (allowStaticMembers)
            {
                bindingFlags = Enum<BindingFlags>.Flags.SetFlag(bindingFlags, BindingFlags.Static);
            }

            return bindingFlags;
        }
    }
}
