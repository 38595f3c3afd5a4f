/*
 * Maps a RegistrationType onto an Autofac registration. Singleton becomes one shared instance; any
 * other value keeps the default per-resolve lifetime but marks instances externally owned, so
 * Autofac does not dispose them.
 */
using Autofac.Builder;
using UiPath.Studio.Contracts;

namespace UiPath.Studio.App.ServiceLocator
{
    #pragma warning disable 1591

    internal static class RegistrationBuilderExtensions
    {
        public static IRegistrationBuilder<TLimit, TActivatorData, TRegistrationStyle> With<TLimit, TActivatorData, TRegistrationStyle>(this IRegistrationBuilder<TLimit, TActivatorData, TRegistrationStyle> builder, RegistrationType type)
        {
            if (type == RegistrationType.Singleton)
            {
                builder.SingleInstance();
            }
            else
            {
                builder
                    .ExternallyOwned();
            }
            return builder;
        }
    }
}
