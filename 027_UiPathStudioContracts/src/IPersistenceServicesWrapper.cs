/*
 * Defines the data passed between callers and persistence factories when opening and saving
 * projects. OpenInformation and SaveInformation pair a path with the factory or file format to
 * use. PersistenceOptions describes which files a factory handles, through filters, a description
 * and a custom predicate. FactoryOpenResult wraps an opened item with two stage tasks and an
 * optional FactoryOpenRedirect path. PersistenceOptionsComparer treats two options as equal by
 * filters and description alone, ignoring the factory id and the criteria.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using UiPath.Studio.Contracts;

namespace UiPath.Studio.Contracts
{
    /// <summary>
    /// Class for passing the required informations when trying to open a project
    /// </summary>
    public sealed class OpenInformation
    {
        public IFactoryReference FactoryToUse { get; set; }

        public string Path { get; set; }

        public IOpenOptions Options { get; set; }

        /// <summary>
        /// Holds "Undefined" unless the caller states where the open request came from.
        /// </summary>
        public string OpenProjectOrigin { get; set; } = "Undefined";
    }

    /// <summary>
    /// Class for passing the required informations when trying to save a project
    /// </summary>
    public class SaveInformation
    {
        public PersistenceOptions FileFormatToSaveIn { get; set; }

        public string Path { get; set; }

        public bool IsBackup { get; set; }

        public bool IsAutoSave { get; set; }
    }

    /// <summary>
    /// Non-opinionated container for additional open options.
    /// </summary>
    public class OpenOptions : IOpenOptions
    {
        public OpenOptions(bool isReadOnly = false)
        {
            ReadOnly = isReadOnly;
        }

        /// <inheritdoc />
        public bool ReadOnly { get; }
    }

    /// <summary>
    /// Return type for factories that provide redirect information.
    /// </summary>
    public sealed class FactoryOpenResult<TItem> : IFactoryOpenResult<TItem>
        where TItem : IPersistableItem
    {
        /// <summary>
        /// Both stages default to an already completed task, so awaiting them works even when a
        /// factory assigns neither.
        /// </summary>
        public Task FirstStageTask { get; set; } = Task.CompletedTask;
        public Task SecondStageTask { get; set; } = Task.CompletedTask;

        public FactoryOpenResult(TItem value)
        {
            Value = value;
        }

        public TItem Value { get; }
        /// <summary>
        /// Stays null unless a factory sets it.
        /// </summary>
        public IFactoryOpenRedirect Redirect { get; set; }
    }

    /// <summary>
    /// Container for redirect information.
    /// </summary>
    public sealed class FactoryOpenRedirect : IFactoryOpenRedirect
    {
        public FactoryOpenRedirect(string path)
        {
            Path = path;
        }

        public string Path { get; }
    }

    public sealed class PersistenceOptions : IFactoryReference
    {
        public PersistenceOptions(string uniqueFactoryId)
        {
            // An empty id is rejected along with null, and both raise ArgumentNullException.
            if (string.IsNullOrEmpty(uniqueFactoryId))
            {
                throw new ArgumentNullException(nameof(uniqueFactoryId));
            }

            UniqueFactoryId = uniqueFactoryId;
        }

        /// <summary>
        /// Leaves UniqueFactoryId null, because that property has no setter.
        /// </summary>
        public PersistenceOptions()
        {
        }

        public IEnumerable<string> Filters { get; set; }

        public string FileDescription { get; set; }

        public string UniqueFactoryId { get; }

        public bool AreCustomPersistenceCriteriaExclusive { get; set; }

#pragma warning disable CA1822
        /// <summary>
        /// By default this accepts every path, so only the filters decide.
        /// </summary>
        public Func<string, bool> CustomPersistenceCriteria { get; set; } = _ => true;
#pragma warning restore CA1822
    }

    public sealed class PersistenceOptionsComparer : IEqualityComparer<PersistenceOptions>
    {
        public bool Equals(PersistenceOptions x, PersistenceOptions y)
        {
            // Null Filters count as empty. Filters must match in the same order,
            // case-insensitively, so {".xaml"} equals {".XAML"} but {"a","b"} differs from
            // {"b","a"}.
            return (x.Filters ?? Enumerable.Empty<string>()).SequenceEqual(y.Filters ?? Enumerable.Empty<string>(), StringComparer.OrdinalIgnoreCase)
                && string.Equals(x.FileDescription, y.FileDescription, StringComparison.OrdinalIgnoreCase);
        }

        public int GetHashCode(PersistenceOptions obj)
        {
            // Lets the multiplications wrap on overflow instead of throwing.
            unchecked
            {
                int hashCode = 1965528899;

                // Filters are joined with spaces and hashed case-insensitively, matching Equals.
                // For example, {".xaml", ".json"} hashes as ".xaml .json".
                hashCode = hashCode * -1521134295 + StringComparer.OrdinalIgnoreCase.GetHashCode(string.Join(" ", obj.Filters ?? Enumerable.Empty<string>()));
                hashCode = hashCode * -1521134295 + (obj.FileDescription == null ? 0 : StringComparer.OrdinalIgnoreCase.GetHashCode(obj.FileDescription));

                return hashCode;
            }
        }
    }
}
