/*
 * Argument checks used at the top of public methods.
 */
using System;

namespace UiPath.Studio.Shared.MVVM
{
    public static class Argument
    {
        /// <summary>
        /// Throws <see cref="ArgumentNullException"/> naming <paramref name="paramName"/> when
        /// <paramref name="paramValue"/> is null.
        /// </summary>
        public static void IsNotNull(string paramName, object paramValue)
        {
            if (paramValue is null)
            {
                throw new ArgumentNullException(paramName);
            }
        }
    }
}
