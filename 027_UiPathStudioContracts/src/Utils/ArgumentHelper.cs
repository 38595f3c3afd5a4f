using System;

namespace UiPath.Studio.Contracts.Utils
{
    public static class ArgumentHelper
    {
        /// <summary>
        /// Ensures that a given parameter is not null.
        /// </summary>
        /// <exception cref="ArgumentNullException">Thrown when the "obj" parameter is null.</exception>
        /// <param name="name">Name of the argument to use in ArgumentNullException, if thrown.</param>
        /// <param name="obj">Argument to be checked.</param>
        public static void IsNotNull(string name, object obj)
        {
            if (obj == null)
            {
#pragma warning disable S3928 // Exceptions should be instantiated with a non-null name
                throw new ArgumentNullException(name);
#pragma warning restore S3928 // Exceptions should be instantiated with a non-null name
            }
        }
    }
}
