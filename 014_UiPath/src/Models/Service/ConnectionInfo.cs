/*
 * Describes a robot connection in one of two ways, a licence key with a server URL or a connection
 * string, behind a common interface. IsValid is a non-throwing check that every required value is
 * non-blank. Validate throws InvalidOperationException with a localized message when IsValid
 * fails.
 */
using System;
using UiPath.Shared;

namespace UiPath.Models.Service
{
    /// <summary>
    /// Undefined comes first, so it is the enum's default value.
    /// </summary>
    public enum ConnectionType
    {
        Undefined,
        LicenseKey,
        ConnectionString
    }

    public interface IConnectionInfo
    {
        bool IsValid();

        void Validate();
    }

    public class ConnectionInfoLicenceKey : IConnectionInfo
    {
        public string ServerUrl { get; }
        public string LicenceKey { get; }

        public ConnectionInfoLicenceKey(string licenceKey, string serverUrl)
        {
            LicenceKey = licenceKey;
            ServerUrl = serverUrl;
        }

        public bool IsValid()
        {
            // Both values are required: either one being null, empty or whitespace makes the info
            // invalid.
            return !LicenceKey.IsNullOrWhiteSpace() && !ServerUrl.IsNullOrWhiteSpace();
        }

        public void Validate()
        {
            if (!IsValid())
            {
                throw new InvalidOperationException(UiPath.Service.Api.Properties.Resources.OrchestratorAndKeyRequired);
            }
        }
    }

    public class ConnectionInfoConnectionString : IConnectionInfo
    {
        public string ConnectionString { get; }

        public ConnectionInfoConnectionString(string connectionString)
        {
            ConnectionString = connectionString;
        }

        public bool IsValid()
        {
            return !ConnectionString.IsNullOrWhiteSpace();
        }

        public void Validate()
        {
            if (!IsValid())
            {
                throw new InvalidOperationException(UiPath.Service.Api.Properties.Resources.ConnectionStringRequired);
            }
        }
    }
}
