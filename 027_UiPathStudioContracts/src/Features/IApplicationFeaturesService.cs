/*
 * Central registry and query point for application features: features are registered through
 * builder factories, read synchronously from a cache or queried asynchronously, and watched
 * through disposable change observers.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using UiPath.Studio.Contracts.Governance;

namespace UiPath.Studio.Contracts.Features
{
    public interface IApplicationFeaturesService
    {
        FeatureValue<T> GetCachedValue<T>(FeatureId id);
        BooleanFeatureValue GetCachedValue(FeatureId id);
        Task<FeatureValue<T>> QueryFeatureAsync<T>(FeatureId id, CancellationToken ct = default);
        Task<BooleanFeatureValue> HasFeatureAsync(FeatureId id, CancellationToken ct = default);
        /// <summary>
        /// The factory receives a builder and must return the token that ends its chained
        /// definition.
        /// </summary>
        void Register<T>(FeatureId featureId, Func<IGenericValueApplicationFeatureBuilder<T>, IBuilderToken> featureFactory);
        void Register(FeatureId featureId, Func<IBooleanApplicationFeatureBuilder, IBuilderToken> featureFactory);
        IDisposable RegisterValueChangedObserver(FeatureId feature, Action notificationCallback);
        IDisposable RegisterValueChangedObserver(Predicate<FeatureId> featurePredicate, Action<FeatureId[]> notificationCallback);
    }
}
