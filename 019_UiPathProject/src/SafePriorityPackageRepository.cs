/*
 * Combines two NuGet package repositories into one that reads from the primary first and falls
 * back to the secondary. Each lookup goes through Try, which traces and swallows an exception and
 * returns a fallback value, so a failing repository behaves like one that found nothing. Package
 * listing returns a PriorityQueryable over both repositories' queries, and operations are started
 * on both.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using NuGet;


namespace UiPath.Project
{
    public class SafePriorityPackageRepository : PackageRepositoryBase, IPackageLookup, IOperationAwareRepository
    {
        private readonly IPackageRepository _primaryRepository;
        private readonly IPackageRepository _secondaryRepository;
        private readonly Lazy<bool> _supportsPrereleasePackages;


        public SafePriorityPackageRepository(IPackageRepository primaryRepository, IPackageRepository secondaryRepository)
        {
            if( primaryRepository == null )
                throw new ArgumentNullException("primaryRepository");
            if( secondaryRepository == null )
                throw new ArgumentNullException("secondaryRepository");

            _primaryRepository = primaryRepository;
            _secondaryRepository = secondaryRepository;

            // A repository whose property throws counts as supporting prerelease packages. The
            // combined answer is true only when both do, and Lazy computes it on first access and
            // caches it.
            Func<IPackageRepository, bool> supportsPrereleasePackages =
                Try(r => r.SupportsPrereleasePackages, defaultValue: true);

            _supportsPrereleasePackages = new Lazy<bool>(()
                => new[] { _primaryRepository, _secondaryRepository }.All(supportsPrereleasePackages));
        }


        internal IPackageRepository PrimaryRepository { get { return _primaryRepository; } }
        internal IPackageRepository SecondaryRepository { get { return _secondaryRepository; } }


        /// <see cref="IPackageRepository"/>
        public override string Source { get { return _primaryRepository.Source; } }

        /// <see cref="IPackageRepository"/>
        public override IQueryable<IPackage> GetPackages()
        {
            var defaultValue = Enumerable.Empty<IPackage>().AsQueryable();

            // Both listings are requested up front, and each falls back to an empty queryable on
            // failure. The PriorityQueryable then decides, per query, which source answers.
            var getPackages = Try<IQueryable<IPackage>>(
                r => r.GetPackages(), defaultValue);

            var primaryPackages = getPackages(_primaryRepository);
            var secondaryPackages = getPackages(_secondaryRepository);

            return new PriorityQueryable<IPackage>(primaryPackages, secondaryPackages);
        }

        /// <see cref="IPackageRepository"/>
        public override bool SupportsPrereleasePackages
        {
            get { return _supportsPrereleasePackages.Value; }
        }

        /// <see cref="IPackageLookup"/>
        public bool Exists(string packageId, SemanticVersion version)
        {
            var exists = Try(
                repository => repository.Exists(packageId, version),
                defaultValue: false);

            var existsInPrimaryRepository = exists(_primaryRepository);

            // The secondary is asked only when the primary says false or throws.
            return existsInPrimaryRepository
                ? existsInPrimaryRepository
                : exists(_secondaryRepository);
        }

        /// <see cref="IPackageLookup"/>
        public IPackage FindPackage(string packageId, SemanticVersion version)
        {
            var findPackage = Try<IPackage>(
                repository => repository.FindPackage(packageId, version),
                defaultValue: null);

            // A null from the primary, including one produced by a caught exception, moves the
            // search to the secondary.
            return findPackage(_primaryRepository)
                ?? findPackage(_secondaryRepository);
        }

        /// <see cref="IPackageLookup"/>
        public IEnumerable<IPackage> FindPackagesById(string packageId)
        {
            var findPackage = Try<IEnumerable<IPackage>>(
                repository => repository.FindPackagesById(packageId),
                defaultValue: null);

            var packages = findPackage(_primaryRepository);

            // A null or empty primary result is replaced by the secondary's, so packages come from
            // only one source. Distinct then removes duplicates using the default equality
            // comparer.
            if( packages == null || packages.IsEmpty())
                packages = findPackage(_secondaryRepository);

            return packages != null
                ? packages.Distinct()
                : Enumerable.Empty<IPackage>();
        }

        /// <see cref="IOperationAwareRepository"/>
        public IDisposable StartOperation(string operation, string mainPackageId, string mainPackageVersion)
        {
            // Both StartOperation calls are made outside Try, so an exception from either one
            // reaches the caller. The two handles are combined with DisposableAction.All.
            return DisposableAction.All(
                _primaryRepository.StartOperation(operation, mainPackageId, mainPackageVersion),
                _secondaryRepository.StartOperation(operation, mainPackageId, mainPackageVersion));
        }

        // Syntax sugar for wrapping operations in a try/catch block with a fallback value.
        private Func<IPackageRepository, T> Try<T>(Func<IPackageRepository, T> factory, T defaultValue = default(T))
        {
            // The returned delegate runs the factory on every call, so one wrapper can be applied
            // to both repositories.
            return repository => {

                try {

                    return factory(repository);

                } catch( Exception err ) {

                    Trace.TraceError(err.ToString());
                }

                return defaultValue;
            };
        }
    }
}
