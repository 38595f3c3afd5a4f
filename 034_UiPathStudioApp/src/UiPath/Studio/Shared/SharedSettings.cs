/*
 * Holds the publish project timeout, which cannot be stored as zero or negative.
 */
using System.Diagnostics.CodeAnalysis;
using Newtonsoft.Json;
using UiPath.Shared;
using UiPath.Studio.Shared;
using UiPath.Studio.Shared.Settings;
using UiPath.Studio.Shared.Publish.Models;

namespace UiPath.Studio.Shared
{
    public sealed class SharedSettings
    {
        public const int DefaultPublishProjectTimeout = 300;

        public int PublishProjectTimeoutV2
        {
            get => _publishProjectTimeout;
            // Zero or negative values fall back to 300, so setting -5 stores 300 while setting 600
            // stores 600.
            set => _publishProjectTimeout = value > 0 ? value : DefaultPublishProjectTimeout;
        }

        private int _publishProjectTimeout = DefaultPublishProjectTimeout;
    }
}
