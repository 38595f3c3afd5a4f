/*
 * Runs one-time application migrations and records the IDs of those that succeed in a per-migrator
 * cache file, so later runs skip them. Apply loads the recorded IDs and runs each migration not
 * yet recorded, one after another. A migration's ID is appended when it succeeds, and the list is
 * written back only if something was added.
 */
using System;
using System.Collections.Generic;
using System.IO.Abstractions;
using System.Linq;
using System.Threading.Tasks;

using UiPath.Shared;
using UiPath.Studio.App.Cache;
using UiPath.Studio.Contracts.Migration;

namespace UiPath.Studio.App.Migration
{
    public sealed class AppMigrator : IAppMigrator
    {
        private const string MigrationsRelativeFolder = "UiPath/Migrations";
        private readonly string _migratorName;
        private readonly IFileSystem _fileSystem;
        private readonly ICacheService<List<string>> _migrationsCache;

        public AppMigrator(string migratorName, IFileSystem fileSystem, ICacheService<List<string>> migrationsCache)
        {
            _migratorName = migratorName;
            _fileSystem = fileSystem;
            _migrationsCache = migrationsCache;

            InitializeMigrationsCache();
        }

        private void InitializeMigrationsCache()
        {
            // The cache file lives in the roaming ApplicationData folder as
            // UiPath/Migrations/<migratorName>.migration, so migrators with different names keep
            // separate histories.
            var filePath = _fileSystem.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), MigrationsRelativeFolder, _migratorName + ".migration");
            _migrationsCache.Initialize(new FileStorageSettings(filePath, true));
        }

        public async Task Apply(IReadOnlyCollection<IAppMigration> migrations)
        {
            var saveCache = false;
            var executedMigrations = _migrationsCache.Get() ?? new List<string>();

            // The filter is evaluated lazily against the list that RunMigration grows. If two
            // migrations in the same batch share an ID, the later one is skipped once the earlier
            // one succeeds.
            foreach (var migration in migrations.Where(m => !executedMigrations.Any(e => e == m.Id)))
            {
                saveCache |= await RunMigration(executedMigrations, migration);
            }

            if (saveCache)
            {
                _migrationsCache.Set(executedMigrations);
            }
        }

        /// <summary>
        /// A migration that returns false or throws is not recorded, so it runs again on the next
        /// Apply. Its exception is traced and does not stop the migrations after it.
        /// </summary>
        private static async Task<bool> RunMigration(List<string> executedMigrations, IAppMigration migration)
        {
            var result = false;
            try
            {
                if (await migration.Apply())
                {
                    executedMigrations.Add(migration.Id);
                    result = true;
                }
            }
            catch (Exception exception)
            {
                exception.Trace();
            }

            return result;
        }
    }
}
