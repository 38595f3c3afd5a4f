/*
 * Exposes whether SAP integration is active, plus a bool-carrying change event.
 */
using System;

namespace UiPath.Studio.Contracts.SapIntegration
{
    public interface ISapIntegrationInfoService
    {
        event EventHandler<bool> StatusChanged;

        bool IsActive { get; }
    }
}
