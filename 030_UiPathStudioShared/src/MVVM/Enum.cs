using System;

namespace UiPath.Studio.Shared.MVVM
{
    public static class Enum<TEnum> where TEnum : struct, System.Enum
    {
        public static class Flags
        {
            /// <summary>
            /// The flags with <paramref name="flag"/> added.
            /// </summary>
            public static TEnum SetFlag(TEnum flags, TEnum flag)
            {
                return (TEnum)System.Enum.ToObject(typeof(TEnum), Convert.ToInt64(flags) | Convert.ToInt64(flag));
            }

            /// <summary>
            /// The flags with <paramref name="flag"/> removed.
            /// </summary>
            public static TEnum ClearFlag(TEnum flags, TEnum flag)
            {
                return (TEnum)System.Enum.ToObject(typeof(TEnum), Convert.ToInt64(flags) & ~Convert.ToInt64(flag));
            }
        }
    }
}
