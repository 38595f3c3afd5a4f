/*
 * Holds one cloud service per registered type and refreshes all of them together. Services are
 * keyed by the generic type argument, not the runtime type, so a service registered through an
 * interface is found only by that same interface. RefreshAllAsync either takes settings from the
 * caller or loads the current ones first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using UiPath.Shared;
using UiPath.Studio.OnlineServices.Models;

namespace UiPath.Studio.OnlineServices.Services
{
    public sealed class CloudServicesRepository : ICloudServicesRepository, ICloudRefreshService
    {
        private readonly Dictionary<Type, ICloudService> _dictionary;
        private readonly IConnectionSettingsService _connectionSettingsService;

        public CloudServicesRepository(IConnectionSettingsService connectionSettingsService)
        {
            _dictionary = new Dictionary<Type, ICloudService>();
            _connectionSettingsService = connectionSettingsService;
        }

        public void RegisterService<T>(T service) where T : ICloudService
            => _dictionary[typeof(T)] = service;

        public void UnregisterService<T>(T service) where T : ICloudService
        {
            // Removes whatever is stored under T; the passed instance is not compared.
            if (_dictionary.ContainsKey(typeof(T)))
            {
                _dictionary.Remove(typeof(T));
            }
        }

        public T GetService<T>() where T : ICloudService
        {
            if (_dictionary.ContainsKey(typeof(T)))
            {
                return (T) _dictionary[typeof(T)];
            }

            // Gives null for reference types when nothing is registered under T.
            return default;
        }

        public async Task RefreshAllAsync(IOnlineServicesConnectionSettings connectionSettings, CancellationToken cancellationToken = default)
        {
            // Starts every refresh at once; the task faults if any refresh throws, but only after
            // all of them have finished.
            await Task.WhenAll(_dictionary.Values.Select(o => o.RefreshAsync(connectionSettings, cancellationToken)));
        }

        public async Task RefreshAllAsync(CancellationToken cancellationToken = default)
        {
            try
            {
                var connectionSettings = await _connectionSettingsService.GetCurrentSettings(cancellationToken);
                await RefreshAllAsync(connectionSettings, cancellationToken);
            }
            catch (Exception e)
            {
                // Failures from loading settings or from any refresh are traced and swallowed, so
                // callers never see them.
                e.Trace();
            }
        }
    }
}
