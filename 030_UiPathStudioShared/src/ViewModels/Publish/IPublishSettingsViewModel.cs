/*
 * Bindable publish settings: feed URL and API key input, a read-only feed URL history, validity
 * flags for feed, certificate and timestamper, prerelease and version fields, release notes, and
 * commands to browse a folder and clear the history. It raises property-change notifications so
 * bound views can refresh, and it is disposable.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Security;
using System.Windows.Input;
using UiPath.Studio.Shared.Publish.Models;

namespace UiPath.Studio.Shared.ViewModels.Publish
{
    public interface IPublishSettingsViewModel : INotifyPropertyChanged, System.IDisposable
    {
        string FeedUrl { get; set; }

        string ApiKey { get; set; }

        IReadOnlyCollection<PublishUriEntry> FeedUrlHistory { get; }

        bool IsValid { get; }      
        
        bool IsFeedUrlValid { get; }

        bool IsCertificateValid { get; }

        bool IsTimestamperValid { get; }

        bool IsCustomSelected { get; set; }

        bool HasPredefinedFeed { get; }

        bool IsPrerelease { get; set; }

        string LatestVersion { get; }

        string NewVersion { get; set; }

        string ReleaseNotes { get; set; }

        string PredefinedFeedDisplayName { get; }

        string ToolTipOrchestrator { get; }
 
        string CertificatePath { get; }

        /// <summary>
        /// The password is a SecureString rather than a plain string, and only a getter is exposed
        /// here.
        /// </summary>
        SecureString CertificatePassword { get; }

        string Timestamper { get; }

        bool ConfirmPublish();

        ICommand BrowseFolderCommand { get; }
        ICommand ClearHistoryCommand { get; }        
    }
}
