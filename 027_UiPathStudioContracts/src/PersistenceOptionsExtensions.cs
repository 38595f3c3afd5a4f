using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UiPath.Studio.Contracts.Features;

namespace UiPath.Studio.Contracts
{
    public abstract record ProteusFlagDefinition(string Name) : INamedElement;

    public sealed record BooleanFlag(string Name) : ProteusFlagDefinition(Name);

    public static class KnownApplicationFlags
    {
        public static readonly BooleanFlag Entitlements_Enabled = new BooleanFlag("Entitlements.Enabled");
        public static readonly BooleanFlag Compiler_CompileAllExpressionsToSingleAssembly = new BooleanFlag("Compiler.CompileAllExpressionsToSingleAssembly");
        public static readonly BooleanFlag Validation_SkipImplementationChildren = new BooleanFlag("Validation.SkipImplementationChildren");
    }

    public static class PersistenceOptionsExtensions
    {
        /// <summary>
        /// Check if a given file path should be handled by a factory with the specified set of persistence options.
        /// </summary>
        /// <param name="options">
        /// The options of the factory that is supposed to handle the path.
        /// </param>
        /// <param name="filePath">
        /// The path (file name + directory name) of a file that may be handled by the factory.
        /// </param>
        /// <returns>
        /// A boolean value indicating whether or not the given factory was designed to handle the specified file.
        /// </returns>
        public static bool CanHandlePath(this PersistenceOptions options, string filePath)
        {
            bool SafeCustomPersistenceCriteriaCheck()
            {
                try
                {
                    return options.CustomPersistenceCriteria(filePath);
                }
                catch
                {
                    return false;
                }
            }

            try
            {
                var customPersistenceResult = SafeCustomPersistenceCriteriaCheck();

                if (!customPersistenceResult || options.AreCustomPersistenceCriteriaExclusive)
                {
                    // abort early if the criteria are exclusive or if the file is
                    // deliberately excluded via CustomPersistenceCriteria
                    return customPersistenceResult;
                }

                var filename = Path.GetFileName(filePath);

                // filename + extension have precedence, as they have one-to-one mapping
                if (Enumerable.Contains(options.Filters, filename, StringComparer.OrdinalIgnoreCase))
                {
                    return true;
                }

                var extension = Path.GetExtension(filePath);

                if (Enumerable.Contains(options.Filters, extension, StringComparer.OrdinalIgnoreCase))
                {
                    return true;
                }
            }
            catch
            {
                /* fall through */
            }

            return false;
        }

        /// <summary>
        /// FiltersAsFilesystemFilters yields a canonical representation of this object's Filters in the wildcard format also used by file ignore patterns.
        /// </summary>
        public static IEnumerable<string> FiltersAsFilesystemFilters(this PersistenceOptions options)
        {
            if (options.Filters == null)
            {
                return Enumerable.Empty<string>();
            }

            var result = new List<string>(options.Filters.Count());

            foreach (var filter in options.Filters)
            {
                // this makes sure that all extensions also match any filenames ending with that extension
                result.Add(filter.StartsWith(".") ? "*" + filter : filter);
            }

            return result;
        }

        public static PersistenceOptions GetPersistenceOptionsForPath(this IEnumerable<PersistenceOptions> optionsEnum, string filePath)
        {
            foreach (var option in optionsEnum)
            {
                if (option.CanHandlePath(filePath))
                {
                    return option;
                }
            }

            return null;
        }
    }
}
