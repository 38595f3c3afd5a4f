/*
 * Backs the publish dialog by editing a PublishSettings model in place. It switches between the
 * feed the model arrived with and a custom feed whose URL and API key come from saved publish
 * history. Property setters write straight into the model and raise IsValid, while the
 * IDataErrorInfo indexer gives per-field errors from PublishSettingsValidator. ConfirmPublish is
 * the final gate: it checks the certificate, may ask about unsigned publishing, then saves history
 * through the settings service. Dispose releases the certificate password and the Ctrl+W shortcut
 * registered at construction.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.Serialization;
using System.Security;
using System.Windows.Input;

using static UiPath.Models.NuGetFeed;
using UiPath.NuGet;
using UiPath.Project;
using UiPath.Shared;
using UiPath.Studio.Contracts;
using UiPath.Studio.Contracts.Profile;
using UiPath.Studio.Contracts.Profile.Settings;
using UiPath.Studio.Contracts.Publish;
using UiPath.Studio.Shared.MVVM.Commands.Interfaces;

using PersistenceOptions = UiPath.Studio.Contracts.PersistenceOptions;
using IFileSystem = System.IO.Abstractions.IFileSystem;

namespace UiPath.Studio.Shared.ViewModels.Publish
{
    public class PublishSettingsViewModel : Contracts.BaseClasses.NotifyPropertyChangedImpl, IPublishSettingsViewModel
    {
        /// <summary>
        /// Open-dialog filter that offers .pfx and .p12 certificate files.
        /// </summary>
        private static readonly PersistenceOptions[] CertificateOptions =
        {
                new PersistenceOptions(new Guid().ToString())
                {
                    FileDescription = Shared.LocalizationResources.strings.CertificateFilter_Description,
                    Filters = new[] { ".pfx", ".p12" }
                }
        };

        private readonly ISettingsService _settingsService;
        private readonly IShortcutService _shortcutService;
        private readonly ICommandFactory _commandFactory;
        private readonly IDialogService _dialogService;


        private readonly ILocalNugetConfiguration _localNugetConfiguration;
        private readonly PublishSettingsValidator _validator;
        protected readonly PublishSettings _model;
        protected FeedModel _predefinedFeed;
        private FeedModel _customFeed;
        private bool _isCustomSelected;
        private string _feedUrl;
        private string _apiKey;
        private ProjectVersion _oldVersion;
        private string _newVersion;
        private bool _isPrerelease;
        /// <summary>
        /// Key under which the clear-history shortcut is registered and later unregistered.
        /// </summary>
        private const string RemovePublishHistory = nameof(RemovePublishHistory);

        private readonly PublishHistory _publishHistory;
        private IPublishDirectoryFeedBrowser _directoryFeedBrowser;
        private readonly IMessageBoxService _messageBoxService;
        private string _certificatePath;
        /// <summary>
        /// The same SecureString instance is handed to the model, and Dispose disposes it.
        /// </summary>
        private SecureString _certificatePassword;
        private string _timestamper;
        private string _lastCertificateError;
        /// <summary>
        /// Both flags start as valid, so no error shows before the indexer first runs.
        /// </summary>
        private bool _isCertificateValid = true;
        private bool _isTimestamperValid = true;

        public PublishSettingsViewModel(
            PublishSettings model,
            ISettingsService settingsService,
            IShortcutService shortcutService,
            IFileSystem fileSystem,
            ICommandFactory commandFactory,
            IDialogService dialogService,
            Func<IPublishUriHistory, IPublishDirectoryFeedBrowser> feedBrowserFactory,
            IMessageBoxService messageBoxService,
            ILocalNugetConfiguration localNugetConfiguration)
        {
            _model = model;
            _settingsService = settingsService;
            // History must be loaded before SetupFeeds, which reads the default location and the
            // URL list from it.
            _publishHistory = _settingsService.GetSettingObject<PublishHistory>();
            _publishHistory.GetUriHistory(GetPublishHistorySection(_model));
            SetupFeeds();
            // This goes through the property, so the model's CertificateInfo must already exist
            // whenever a last path was saved.
            CertificatePath = _publishHistory.LastCertificatePath;
            _shortcutService = shortcutService;
            _commandFactory = commandFactory;
            _dialogService = dialogService;
            _validator = new PublishSettingsValidator(fileSystem);
            _directoryFeedBrowser = feedBrowserFactory(_publishHistory);
            _messageBoxService = messageBoxService;
            _localNugetConfiguration = localNugetConfiguration;
            // Assigning NewVersion parses it into the model and syncs IsPrerelease. A null model
            // version leaves NewVersion null and IsPrerelease false.
            NewVersion = model.NewVersion?.ToString();
            IsPrerelease = model.NewVersion?.IsPrerelease ?? false;
            ClearHistoryCommand = _commandFactory.CreateCommand(ExecuteClearHistory);
            BrowseFolderCommand = _commandFactory.CreateCommand(ExecuteBrowseFolder);
            BrowseCertificateCommand = _commandFactory.CreateCommand(ExecuteBrowseCertificate);

            RegisterShortcuts();

            // The field starts false, so with a predefined feed this is no change and the model
            // keeps its feed. Otherwise custom mode turns on, and FeedUrl and ApiKey are filled
            // from the custom feed.
            IsCustomSelected = !HasPredefinedFeed;
        }

        private static KeyGesture RemovePublishHistoryShortcut { get; } = new KeyGesture(Key.W, ModifierKeys.Control);

        protected bool IsConnectedToOrchestrator => _predefinedFeed?.PublishType == PublishTarget.Orchestrator;

        /// <summary>
        /// Only the fallback feed built in SetupFeeds, or a model feed whose PublishMethod is None,
        /// counts as having no predefined feed.
        /// </summary>
        public bool HasPredefinedFeed => _predefinedFeed.PublishMethod != PackagePublishMethod.None;

        /// <summary>
        /// Combines the version check, the certificate path check and, in custom mode, the URL
        /// check; the validator returns null when there is no error.
        /// </summary>
        public bool IsValid => _validator.GetVersionValidationError(NewVersion) == null
            && _validator.GetCertificatePathValidationError(CertificatePath) == null
            && IsFeedUrlValid;

        /// <summary>
        /// The URL only matters in custom mode; the predefined feed is never URL-checked here.
        /// </summary>
        public bool IsFeedUrlValid => !IsCustomSelected || _validator.GetFeedUrlValidationError(FeedUrl) == null;

        public bool IsCertificateValid
        {
            get => _isCertificateValid;
            set
            {
                if (SetIfChanged(value, ref _isCertificateValid))
                    OnPropertyChanged();
            }
        }

        public bool IsTimestamperValid
        {
            get => _isTimestamperValid;
            set
            {
                if (SetIfChanged(value, ref _isTimestamperValid))
                    OnPropertyChanged();
            }
        }

        public bool IsCustomSelected
        {
            get => _isCustomSelected;
            set
            {
                if (SetIfChanged(value, ref _isCustomSelected))
                {
                    // The field is already updated, so the FeedUrl assignment below runs in custom
                    // mode. It may pull a key from history into the custom feed before ApiKey
                    // reads that key back.
                    _model.FeedModel = _isCustomSelected ? _customFeed : _predefinedFeed;
                    FeedUrl = _isCustomSelected ? _customFeed?.FeedUrl : string.Empty;
                    ApiKey = _isCustomSelected ? _customFeed?.ApiKey : string.Empty;

                    OnPropertyChanged(() => ToolTipOrchestrator);
                    OnPropertyChanged(nameof(IsValid));
                }
            }
        }

        public string NewVersion
        {
            get { return _newVersion; }
            set
            {
                if (SetIfChanged(value, ref _newVersion))
                {
                    UpdateNewVersion(_newVersion);
                    OnPropertyChanged(nameof(IsValid));
                }
            }
        }

        public string FeedUrl
        {
            get { return _feedUrl; }

            set
            {
                if (SetIfChanged(value, ref _feedUrl))
                {
                    // Only in custom mode is the URL mirrored into the feed and a saved key looked
                    // up. In predefined mode the value stays on the view model.
                    if (IsCustomSelected)
                    {
                        _customFeed.FeedUrl = value;
                        UpdateApiKey();
                    }
                    OnPropertyChanged(nameof(IsValid));
                }
            }
        }

        public IReadOnlyCollection<PublishUriEntry> FeedUrlHistory { get; private set; }
        public string CertificatePath
        {
            get => _certificatePath;
            set
            {
                if (SetIfChanged(value, ref _certificatePath))
                {
                    // Clearing the last confirm error lets the indexer report the new path's own
                    // error instead of a stale one.
                    _model.CertificateInfo.CertificatePath = value;
                    _lastCertificateError = null;
                    OnPropertyChanged(nameof(IsCertificatePasswordEnabled));
                    OnPropertyChanged(nameof(IsValid));
                }
            }
        }

        public SecureString CertificatePassword
        {
            get => _certificatePassword;
            set
            {
                if (SetIfChanged(value, ref _certificatePassword))
                {
                    _model.CertificateInfo.CertificatePassword = value;
                    _lastCertificateError = null;
                    OnPropertyChanged(nameof(IsValid));
                }
            }
        }

        public bool IsCertificatePasswordEnabled => !string.IsNullOrEmpty(CertificatePath);

        public string Timestamper
        {
            get => _timestamper;
            set
            {
                if (SetIfChanged(value, ref _timestamper))
                {
                    _model.CertificateInfo.Timestamper = value;
                    OnPropertyChanged(nameof(IsValid));
                }
            }
        }

        public string ApiKey
        {
            get { return _apiKey; }

            set
            {
                // SetIfChanged runs first, so the field is updated in both modes; only custom mode
                // copies the key into the custom feed.
                if (SetIfChanged(value, ref _apiKey) && IsCustomSelected)
                {
                    _customFeed.ApiKey = value;
                }
            }
        }

        public bool IsPrerelease
        {
            get => _isPrerelease;
            set
            {
                if (SetIfChanged(value, ref _isPrerelease))
                {
                    // Toggling the flag rewrites NewVersion through UpdateVersion, which runs the
                    // NewVersion setter again.
                    UpdateVersion();
                }
            }
        }

        public string ReleaseNotes
        {
            get
            {
                return _model.ReleaseNotes;
            }
            set
            {
                // Release notes live only in the model, and no change notification is raised.
                if (_model.ReleaseNotes == value)
                    return;

                _model.ReleaseNotes = value;
            }
        }

        public string LatestVersion
        {
            get
            {
                return _model.CurrentVersion?.ToString();
            }
        }

        public string PredefinedFeedDisplayName
        {
            get
            {
                return IsConnectedToOrchestrator ? LocalizationResources.strings.PublishWindow_PublishTo_Orchestrator : LocalizationResources.strings
                    .PublishWindow_PublishTo_RobotDefaults;
            }
        }

        public virtual string ToolTipOrchestrator
        {
            get
            {
                // A tooltip appears only when there is no predefined feed; its text depends on
                // IsConnectedToOrchestrator.
                if (!HasPredefinedFeed)
                {
                    return IsConnectedToOrchestrator
                        ? LocalizationResources.strings.PublishSettingsViewModel_OrchestratorVersionSupport
                        : LocalizationResources.strings.PublishSettingsViewModel_OrchestratorNotConnected;
                }
                return null;
            }
        }

        public ICommand ClearHistoryCommand { get; }
        public ICommand BrowseFolderCommand { get; }
        public ICommand BrowseCertificateCommand { get; }

        /// <summary>
        /// Selects which section of the publish history is read and written. It is called from the
        /// constructor before a derived constructor body runs, so overrides must not rely on fields
        /// the derived class sets.
        /// </summary>
        protected virtual IPublishSection GetPublishHistorySection(PublishSettings publishSettings)
        {
            return new DefaultPublishSection();
        }

        private void SetupFeeds()
        {
            // Without a model feed, the fallback uses PublishMethod None, which makes
            // HasPredefinedFeed false.
            _predefinedFeed = _model?.FeedModel ?? new FeedModel
            {
                PublishMethod = PackagePublishMethod.None,
                PublishType = PublishTarget.Custom
            };

            var history = _publishHistory.GetDefaultPublishLocation(GetPublishHistorySection(_model));

            // If there is no default publish location, the custom URL and key are null.
            _customFeed = new FeedModel
            {
                FeedUrl = history?.PublishUri,
                ApiKey = history?.ApiKey,
                PublishMethod = PackagePublishMethod.CustomServer,
                PublishType = PublishTarget.Custom,
            };

            FeedUrlHistory = _publishHistory.GetUriHistory(GetPublishHistorySection(_model));
        }

        private void UpdateVersion()
        {
            var isVersionValid = ProjectVersion.TryParse(NewVersion, out ProjectVersion version);
            if (isVersionValid)
            {
                // This compares a bool with a bool?, so when no snapshot exists yet the null makes
                // it true. The model's version is snapshotted again whenever the flag differs from
                // the snapshot's.
                if (IsPrerelease != _oldVersion?.IsPrerelease)
                {
                    _oldVersion = _model.NewVersion;
                }

                // Reassigning NewVersion re-enters UpdateNewVersion, which sets IsPrerelease
                // again, and SetIfChanged ends the loop once values repeat. Invalid version text
                // skips all of this.
                _model.NewVersion = ProjectVersion.SetIsPrerelease(version, IsPrerelease, _oldVersion);
                NewVersion = _model.NewVersion.ToString();
            }
        }

        private void UpdateApiKey()
        {
            // Matching is case-insensitive in the current culture, so a typed URL that differs
            // only in case from a saved one still picks up that entry's key.
            var match = _publishHistory.GetUriHistory(GetPublishHistorySection(_model)).FirstOrDefault(item => item.PublishUri.Equals(_customFeed.FeedUrl, StringComparison.CurrentCultureIgnoreCase));
            if (match != null)
            {
                ApiKey = match.ApiKey;
            }
            else if (IsFeedUrlValid)
            {
                ApiKey = string.Empty;
            }
        }

        private void RegisterShortcuts()
        {
            _shortcutService.RegisterCommand(RemovePublishHistory, ClearHistoryCommand, RemovePublishHistoryShortcut);
        }

        public bool ConfirmPublish()
        {
            // Only the model's copy of the path is trimmed; the validation below uses the property
            // value.
            _model.CertificateInfo.CertificatePath = _model.CertificateInfo.CertificatePath?.Trim();
            _lastCertificateError = _validator.GetCertificateValidationError(CertificatePath, CertificatePassword)?.Trim();

            if (!string.IsNullOrEmpty(_lastCertificateError))
            {
                _messageBoxService.ShowError(_lastCertificateError);
                // Raising CertificatePath again makes bindings query the indexer, which falls back
                // to this stored error.
                OnPropertyChanged(nameof(CertificatePath));
                // force the certificate validation
                return false;
            }

            // With no path, subject name or fingerprint and signing enforced, the user must answer
            // yes. Any answer other than true, including a dismissed dialog, stops the publish.
            if (string.IsNullOrEmpty(_model.CertificateInfo.CertificatePath)
                && string.IsNullOrEmpty(_model.CertificateInfo.CertificateSubjectName)
                && string.IsNullOrEmpty(_model.CertificateInfo.CertificateFingerprint)
                && _localNugetConfiguration.IsPackageSigningEnforced()
                && _messageBoxService.ShowQuestion(LocalizationResources.strings.PublishWindow_NoCertificate_Confirmation)
                != true)
                return false;

            // Custom feed details reach the history only on a confirmed custom publish.
            if (IsCustomSelected)
            {
                SaveCustomDialogInfo();
            }

            SaveDialogInfo();
            return true;
        }

        protected virtual void SaveCustomDialogInfo()
        {
            _customFeed.FeedUrl = _customFeed.FeedUrl?.Trim();
            _customFeed.ApiKey = _customFeed.ApiKey?.Trim();
            // The history stores the trimmed URL and key under the current section, and the whole
            // history object is then saved.
            _publishHistory.AddOrUpdateUri(new PublishUriEntry(_customFeed.FeedUrl, _customFeed.ApiKey), GetPublishHistorySection(_model));
            _settingsService.SetSettingObject(_publishHistory);
        }

        protected virtual void SaveDialogInfo()
        {
            // Stores the view model's path, which the constructor restores the next time.
            _publishHistory.LastCertificatePath = _certificatePath;
            _settingsService.SetSettingObject(_publishHistory);
        }

        private void ExecuteBrowseFolder()
        {
            string newUrl = _directoryFeedBrowser.GetFeed(_feedUrl);
            // A null result or an unchanged URL leaves the state and the settings untouched.
            if (newUrl != null && FeedUrl != newUrl)
            {
                // In custom mode this also looks up a saved key for the new URL.
                FeedUrl = newUrl;
                _publishHistory.LastPublishBrowseInitialFolder = newUrl;
                _settingsService.SetSettingObject(_publishHistory);
            }
        }

        private void ExecuteBrowseCertificate()
        {
            // The dialog opens at the current path, or at the last saved one when none is set.
            var initialPath = string.IsNullOrEmpty(CertificatePath) ? _publishHistory.LastCertificatePath : CertificatePath;
            var result = _dialogService.ShowOpenDialog(null, CertificateOptions, out _, out var filePaths, initialPath, false);
            if (result == true)
            {
                // If no file is selected the path becomes null, which disables the password field.
                CertificatePath = filePaths.FirstOrDefault();
                _settingsService.SetSettingObject(_publishHistory);
            }
        }

        private void ExecuteClearHistory()
        {
            // The key and URL are cleared first; then the history section is emptied and saved,
            // and the list is reloaded.
            ApiKey = string.Empty;
            FeedUrl = string.Empty;
            _publishHistory.ClearUriHistory(GetPublishHistorySection(_model));
            _settingsService.SetSettingObject(_publishHistory);
            FeedUrlHistory = _publishHistory.GetUriHistory(GetPublishHistorySection(_model));
            // FeedUrlHistory has a private setter with no notification, so the change is raised
            // here.
            OnPropertyChanged(nameof(FeedUrlHistory));
        }

        /// <summary>
        /// There is no object-level error; only per-property errors come from the indexer.
        /// </summary>
        public string Error => null;

        string IDataErrorInfo.this[string columnName]
        {
            get
            {
                // Besides returning errors, the certificate and timestamper cases update
                // IsCertificateValid and IsTimestamperValid each time a binding asks.
                switch (columnName)
                {
                    case nameof(FeedUrl):
                        if (!IsCustomSelected)
                            return null;

                        return _validator.GetFeedUrlValidationError(FeedUrl);
                    case nameof(NewVersion):
                        return _validator.GetVersionValidationError(NewVersion);
                    case nameof(CertificatePath):
                        var errorCert = _validator.GetCertificatePathValidationError(CertificatePath);
                        // A path error takes precedence. Otherwise the error left by
                        // ConfirmPublish is shown until the path or password changes.
                        if (string.IsNullOrEmpty(errorCert))
                            errorCert = _lastCertificateError;
                        IsCertificateValid = string.IsNullOrEmpty(errorCert);
                        return errorCert;
                    case nameof(Timestamper):
                        var error = _validator.GetTimestamperUrlValidationError(Timestamper);
                        IsTimestamperValid = string.IsNullOrEmpty(error);
                        return error;
                }
                return null;
            }
        }

        private void UpdateNewVersion(string versionString)
        {
            // Unparsable text leaves the model's version as it was, and IsValid reports the error.
            if (ProjectVersion.TryParse(versionString, out ProjectVersion newVersion))
            {
                _model.NewVersion = newVersion;
                IsPrerelease = newVersion.IsPrerelease;
            }
        }

        public void Dispose()
        {
            // The model shares this password instance, so it can no longer be used there after
            // this.
            _certificatePassword?.Dispose();
            _shortcutService.UnregisterCommand(ClearHistoryCommand);
        }
    }

    /// <summary>
    /// Publish history entry that pairs a feed URI with its API key; the key is held only through
    /// EncApiKey.
    /// </summary>
    public class PublishUriEntry
    {
        /// <summary>
        /// Parameterless constructor for serializers.
        /// </summary>
        public PublishUriEntry()
        { }

        public PublishUriEntry(string publishUri, string apiKey)
            : this()
        {
            PublishUri = publishUri;
            ApiKey = apiKey;
        }

        public string PublishUri { get; set; }
        public string EncApiKey { get; set; }
        /// <summary>
        /// Excluded from data-contract serialization, so such serializers write only the encrypted
        /// form.
        /// </summary>
        [IgnoreDataMember]
        public string ApiKey
        {
            // Each read decrypts and each write encrypts through StringEncryptor; no plain value
            // is cached.
            get => StringEncryptor.Decrypt(EncApiKey);
            set => EncApiKey = StringEncryptor.Encrypt(value);
        }
    }
}
