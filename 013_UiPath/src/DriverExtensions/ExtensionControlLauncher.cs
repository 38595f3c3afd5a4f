/*
 * Drives the ExtensionControl.Portable DLL through the dotnet executable. Status queries run its
 * status-admin or status-user verb and parse the JSON it prints. Extension commands are first
 * translated from setupExtensions switches to its verbs. Before a command runs, each running
 * browser it affects is asked to close through the caller's user interface, escalating to an
 * osascript quit and then a pkill when the user agrees to force-close. The exit code then becomes
 * an outcome message and a telemetry event. The user interface, silent flag and completion setting
 * decide which prompts and messages appear.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using TelemetryClient.Contracts;
using TelemetryClient.Contracts.Model;
using Newtonsoft.Json;
using UiPath.DriverExtensions.Services.Interfaces;
using UiPath.DriverExtensions.Telemetry;
using UiPath.ExtensionControl.Portable;

namespace UiPath.DriverExtensions
{
    internal class ExtensionControlLauncher : ISetupExtensionsLauncher
    {
        public static readonly string SilentArgument = "--silent";
        /// <summary>
        /// Verbs passed as the first argument to the DLL: status-admin for the per-machine scope,
        /// status-user for any other scope, and cleanup for both cleanup switches.
        /// </summary>
        public const string StatusAdminArgument = "status-admin";
        public const string StatusUserArgument = "status-user";
        public const string CleanupArgument = "cleanup";
        public static readonly string ProductNameArgument = "--product-name";
        public static readonly string ChangeInstallMethodArgument = "--change-install-method";
        public static readonly string LanguageArgument = "--language";

        /// <summary>
        /// Joined to ExtensionControlPortableDirectory at construction; both status and commands
        /// check that this file exists before starting a process.
        /// </summary>
        private const string ExtensionControlDllName = "UiPath.ExtensionControl.Portable.dll";
        private const string CloseBrowserMessageId = "CloseBrowserToContinue";
        private const string ForceCloseBrowserMessageId = "ForceCloseBrowser";
        /// <summary>
        /// Absolute paths to macOS helpers, used only when force-closing a browser.
        /// </summary>
        private const string OsascriptPath = "/usr/bin/osascript";
        private const string PkillPath = "/usr/bin/pkill";

        private readonly IDriverExtensionsUserInterface _userInterface;
        private readonly IDriverExtensionsLogger _logger;
        private readonly ITelemetryClient _telemetryClient;
        private readonly IProcessService _processService;
        private readonly IFileService _fileService;
        private readonly string _language;
        private readonly string _productName;
        /// <summary>
        /// Culture for the localized prompt and outcome texts, falling back to the invariant
        /// culture when the language name is unknown.
        /// </summary>
        private readonly CultureInfo _messageCulture;

        private readonly string _extensionControlDllPath;
        private readonly string _dotnetExecutablePath;

        public bool IsSilent { get; }
        public string Language { get { return _language; } }

        /// <summary>
        /// Poll interval while waiting for a browser to exit after a close request
        /// </summary>
        internal int CloseBrowserRetryDelayMs = 1000;

        /// <summary>
        /// The outcome of trying to move the browsers out of the way of a (re)install
        /// </summary>
        private readonly struct BrowserCloseResult
        {
            /// <summary>
            /// Closed lets the command run. Declined stops it with no outcome message because it
            /// names no browser. StillRunning stops it and names the browser, which
            /// RunSetupExtensionsCommand reports as a ShutdownNeeded outcome.
            /// </summary>
            public static readonly BrowserCloseResult Closed = new BrowserCloseResult(true, null);
            public static readonly BrowserCloseResult Declined = new BrowserCloseResult(false, null);

            public static BrowserCloseResult StillRunning(string browserProcessName)
            {
                return new BrowserCloseResult(false, browserProcessName);
            }

            private BrowserCloseResult(bool canRunCommand, string blockedByBrowserName)
            {
                CanRunCommand = canRunCommand;
                BlockingBrowserName = blockedByBrowserName;
            }

            public bool CanRunCommand { get; }

            /// <summary>
            /// The browser that could not be closed, when CanRunCommand is false - so the outcome
            /// message can mention the right browser even when the failed command did not carry one
            /// (a global cleanup closes every affected browser, but only one can end up blocking)
            /// </summary>
            public string BlockingBrowserName { get; }
        }

        public ExtensionControlLauncher(IDriverExtensionsConstants constants, IDriverExtensionsUserInterface userInterface, IDriverExtensionsLogger logger, ITelemetryClient telemetryClient, IProcessService processService, IFileService fileService, string language, bool isSilent)
        {
            _logger = logger;
            // The resolved language is also sent as --language to every DLL call, so an empty
            // setting still passes a concrete culture name.
            _language = string.IsNullOrEmpty(language) ? CultureInfo.CurrentUICulture.Name : language;
            _messageCulture = GetCultureOrInvariant(_language);
            IsSilent = isSilent;
            _telemetryClient = telemetryClient;
            _processService = processService;
            _fileService = fileService;
            // Used by TranslateSetupExtensionsSwitches to find and quote the product name in
            // incoming commands.
            _productName = constants.InstallerName;

            _extensionControlDllPath = Path.Combine(constants.ExtensionControlPortableDirectory, ExtensionControlDllName);
            // Resolves to the bare name "dotnet", which the process start looks up through the
            // search path.
            _dotnetExecutablePath = ResolveDotnetExecutablePath(fileService);

            logger.Log("extensionControlDllPath: " + _extensionControlDllPath + ", dotnetExecutablePath: " + _dotnetExecutablePath);

            _userInterface = userInterface;
            // Only the log depends on this check here; prompts and outcome messages check for a
            // null interface themselves.
            if (userInterface != null)
            {
                logger.Log("Using the supplied user interface for close-browser prompts and outcome messages");
            }
        }

        public async Task<InstallationStatus> GetInstallationStatus(InstallationScope installationScope)
        {
            if (!_fileService.FileExists(_extensionControlDllPath))
            {
                _logger.Log("Could not find " + ExtensionControlDllName + " at path: " + _extensionControlDllPath);
                // The service turns this null status into a null handler.
                return null;
            }

            // For the per-machine scope with Language "en-US" this gives "status-admin
            // --language=en-US"; status queries never get --silent.
            string escapedCommand = GetStatusCommandForScope(installationScope) + " " + LanguageArgument + "=" + Language;
            ProcessStartInfo startInfo = CreateStartInfo(escapedCommand);

            using (IProcess process = _processService.Create(startInfo))
            {
                process.Start();

                // ExtensionControl.Portable may print messages before the status JSON — keep only
                // what begins at the first '{'.
                if (process.StandardOutput == null)
                {
                    _logger.Log("Invalid " + ExtensionControlDllName + " standard output. Can't read the status.");
                    return null;
                }

                string responseOutput = await process.StandardOutput.ReadToEndAsync();
                // Anything before the first brace is dropped. When there is no brace, an empty
                // string goes to Parse.
                string jsonStartingAt = ExtractJson(responseOutput);
                return InstallationStatus.Parse(jsonStartingAt, _logger);
            }
        }

        private static string GetStatusCommandForScope(InstallationScope installationScope)
        {
            // Only PerMachine selects the admin verb; every other scope value falls through to
            // status-user.
            return installationScope == InstallationScope.PerMachine ? StatusAdminArgument : StatusUserArgument;
        }

        private static string ExtractJson(string output)
        {
            // For output "Checking...{\"a\":1}" jsonStart is 11 and the result is "{\"a\":1}";
            // null output or output without a brace gives "". Text after the JSON is kept.
            int jsonStart = output?.IndexOf('{') ?? -1;
            return jsonStart >= 0 ? output.Substring(jsonStart) : "";
        }

        public async Task<bool> RunSetupExtensionsCommand(string command)
        {
            // These early returns happen before the telemetry call at the end, so rejected
            // commands send no event.
            if (string.IsNullOrWhiteSpace(command))
            {
                _logger.Log("Null or empty command");
                return false;
            }

            if (!_fileService.FileExists(_extensionControlDllPath))
            {
                _logger.Log("Could not find " + ExtensionControlDllName + " at path: " + _extensionControlDllPath);
                return false;
            }

            bool success = false;
            // Translation happens before browsers are chosen, so GetBrowsersAffectedBy sees
            // ExtensionControl verbs such as "cleanup" rather than setupExtensions switches.
            string translatedCommand = TranslateSetupExtensionsSwitches(command);
            BrowserCloseResult closeResult = await CloseBrowsersIfPossible(translatedCommand);
            if (closeResult.CanRunCommand)
            {
                // Language comes first and --silent last. A translated "cleanup" with Language
                // "fr" in silent mode becomes "cleanup --language=fr --silent".
                string commandWithOptions = translatedCommand + " " + LanguageArgument + "=" + Language;
                string escapedCommand = IsSilent ? commandWithOptions + " " + SilentArgument : commandWithOptions;

                // The raw process exit code is read as a RetCode; success and the message chosen
                // below both follow from this value.
                RetCode exitCode = (RetCode)RunCommandOnce(escapedCommand);
                success = exitCode.IsSuccess();
                if (!success)
                {
                    // Logs the untranslated command so the entry matches what the caller sent,
                    // followed by a short hint for exit codes that need the user to act.
                    _logger.Log($"Command '{command}' failed with exit code {(int)exitCode}{GetExitCodeHint(exitCode)}");
                }

                // Shown for success and failure alike; ShowOutcomeMessage decides whether anything
                // appears.
                ShowOutcomeMessage(command, exitCode);
            }
            else if (closeResult.BlockingBrowserName != null)
            {
                // The global cleanup touches every installed browser at once, so no single browser can be
                // named from a command that doesn't carry one - but the failure should. Route it through the
                // outcome message with that browser.
                ShowOutcomeMessage(command, RetCode.ShutdownNeeded, closeResult.BlockingBrowserName);
            }

            // Recorded whenever the command passes the two early checks, including when the user
            // declined or a browser blocked it, with the untranslated command and success left
            // false in those cases.
            SetupExtensionsCommandEvent telemetryEvent = new SetupExtensionsCommandEvent(command, Language, IsSilent, success);
            TrackTelemetryEvent(telemetryEvent);
            return success;
        }

        private int RunCommandOnce(string commandWithOptions)
        {
            // Output is not redirected, so the DLL writes to this process's console, and the call
            // blocks the current thread until it exits.
            ProcessStartInfo startInfo = CreateStartInfo(commandWithOptions, false);
            using (IProcess process = _processService.Create(startInfo))
            {
                process.Start();
                process.WaitForExit();
                return process.ExitCode;
            }
        }

        /// <summary>
        /// Politely asks the browsers affected by the command to close, asking the user where a browser
        /// actually has to be closed (the global cleanup touches every installed browser, so it lists them all)
        /// </summary>
        private async Task<BrowserCloseResult> CloseBrowsersIfPossible(string command)
        {
            // Without a user interface, or in silent mode, no browser is checked at all and the
            // command runs even if a browser is open.
            if (_userInterface == null || IsSilent)
            {
                return BrowserCloseResult.Closed;
            }

            // Browsers are handled one at a time; the first one that is declined or stays open
            // stops the loop, and later browsers are never asked.
            foreach (string browserProcessName in GetBrowsersAffectedBy(command))
            {
                BrowserCloseResult result = await CloseBrowserIfPossible(browserProcessName);
                if (!result.CanRunCommand)
                {
                    return result;
                }
            }

            return BrowserCloseResult.Closed;
        }

        private async Task<BrowserCloseResult> CloseBrowserIfPossible(string browserProcessName)
        {
            // A browser that is not running needs no prompt.
            if (!_processService.IsProcessRunning(browserProcessName))
            {
                return BrowserCloseResult.Closed;
            }

            // The user is asked to close the browser themselves; any reply other than "ok"
            // declines.
            if (!UserAgreed(BuildCloseBrowserMessage(browserProcessName)))
            {
                _logger.Log($"The user declined to close {browserProcessName}");
                return BrowserCloseResult.Declined;
            }

            // One delay before the re-check gives a browser the user just closed time to exit.
            await Task.Delay(CloseBrowserRetryDelayMs);
            if (!_processService.IsProcessRunning(browserProcessName))
            {
                return BrowserCloseResult.Closed;
            }

            // A browser that may not be force-closed only gets up to ten more polls before the
            // command is blocked.
            if (!CanForceClose(browserProcessName))
            {
                if (await WaitForBrowserToExit(browserProcessName))
                {
                    return BrowserCloseResult.Closed;
                }

                _logger.Log($"{browserProcessName} is still running and cannot be force-closed");
                return BrowserCloseResult.StillRunning(browserProcessName);
            }

            // A second, warning-level prompt asks before the force-close, so closing by hand and
            // killing each need their own consent.
            if (!UserAgreed(BuildForceCloseBrowserMessage(browserProcessName)))
            {
                _logger.Log($"The user declined to force-close {browserProcessName}");
                return BrowserCloseResult.Declined;
            }

            bool forceClosed = await TryForceCloseBrowser(browserProcessName);
            return forceClosed ? BrowserCloseResult.Closed : BrowserCloseResult.StillRunning(browserProcessName);
        }

        private bool UserAgreed(DriverExtensionsMessage message)
        {
            // A null reply, or any text other than "ok" in any letter case, counts as a refusal.
            return string.Equals(_userInterface.ShowMessage(message), "ok", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>Safari is never force-closed</summary>
        private static bool CanForceClose(string browserProcessName)
        {
            // Exact, case-sensitive comparison, so only the process name "Safari" is exempt.
            return browserProcessName != "Safari";
        }

        /// <summary>Quits the browser through osascript and escalates to a KILL if needed</summary>
        private async Task<bool> TryForceCloseBrowser(string browserProcessName)
        {
            // For a browser named X the arguments are -e "quit app \"X\"", asking the app to quit
            // normally first.
            RunHelperProcess(OsascriptPath, "-e \"quit app \\\"" + browserProcessName + "\\\"\"");
            if (await WaitForBrowserToExit(browserProcessName))
            {
                return true;
            }

            _logger.Log($"{browserProcessName} did not quit gracefully; killing it");
            // -9 sends SIGKILL, and -f matches the pattern "X.app" against full command lines
            // rather than process names only.
            RunHelperProcess(PkillPath, "-9 -f \"" + browserProcessName + ".app\"");
            if (await WaitForBrowserToExit(browserProcessName))
            {
                return true;
            }

            _logger.Log("Failed to close " + browserProcessName);
            return false;
        }

        private void RunHelperProcess(string fileName, string arguments)
        {
            // Output is not redirected and the exit code is ignored; whether the helper worked is
            // judged only by the polling that follows.
            ProcessStartInfo startInfo = new ProcessStartInfo
            {
                FileName = fileName,
                Arguments = arguments,
                UseShellExecute = false
            };
            using (IProcess process = _processService.Create(startInfo))
            {
                process.Start();
                process.WaitForExit();
            }
        }

        private async Task<bool> WaitForBrowserToExit(string browserProcessName)
        {
            // Up to ten checks, each followed by a delay, then one last check: with
            // CloseBrowserRetryDelayMs at 1000 this waits about ten seconds across eleven checks.
            for (int check = 0; check < 10; check++)
            {
                if (!_processService.IsProcessRunning(browserProcessName))
                {
                    return true;
                }
                await Task.Delay(CloseBrowserRetryDelayMs);
            }
            return !_processService.IsProcessRunning(browserProcessName);
        }

        /// <summary>
        /// The browsers a command has to close: the target browser when it names one,
        /// otherwise all of them (a global cleanup touches every installed browser)
        /// </summary>
        private static IEnumerable<string> GetBrowsersAffectedBy(string command)
        {
            string browserProcessName = GetBrowserProcessName(command);
            if (browserProcessName != null)
            {
                return new[] { browserProcessName };
            }
            // A cleanup without a named browser covers every known app name; any other command
            // without one affects no browser and triggers no prompt.
            return IsCleanupCommand(command) ? BrowserTargets.AppNamesByTarget.Values : Array.Empty<string>();
        }

        private static string GetBrowserProcessName(string command)
        {
            string[] tokens = Tokenize(command);
            // The target browser must be the second token, after the verb, and must be a key in
            // AppNamesByTarget; anything else yields null.
            return 2 <= tokens.Length && BrowserTargets.AppNamesByTarget.TryGetValue(tokens[1], out string browserProcessName) ? browserProcessName : null;
        }

        private static bool IsCleanupCommand(string command)
        {
            string[] tokens = Tokenize(command);
            // Exact, case-sensitive match on the first token, so "cleanup --scope=user" counts as
            // a cleanup too.
            return 1 <= tokens.Length && tokens[0] == CleanupArgument;
        }

        private static string[] Tokenize(string command)
        {
            // Splits on spaces only, so a quoted value containing spaces is broken into several
            // tokens.
            return command.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        }

        private static CultureInfo GetCultureOrInvariant(string language)
        {
            try
            {
                return CultureInfo.GetCultureInfo(language);
            }
            catch (CultureNotFoundException)
            {
                // An unknown culture name falls back to invariant texts instead of failing the
                // constructor.
                return CultureInfo.InvariantCulture;
            }
        }

        private DriverExtensionsMessage BuildCloseBrowserMessage(string browserName)
        {
            // Both prompt kinds offer OK and Cancel, and UserAgreed reads the reply; the browser
            // name also goes into Parameters for the caller's use.
            return new DriverExtensionsMessage
            {
                Id = CloseBrowserMessageId,
                Text = LauncherStrings.CloseBrowserPrompt(_messageCulture, browserName),
                Icon = "Information",
                Buttons = "OKCancel",
                Parameters = BrowserParameters(browserName)
            };
        }

        private DriverExtensionsMessage BuildForceCloseBrowserMessage(string browserName)
        {
            return new DriverExtensionsMessage
            {
                Id = ForceCloseBrowserMessageId,
                Text = LauncherStrings.ForceCloseBrowserPrompt(_messageCulture, browserName),
                Icon = "Warning",
                Buttons = "OKCancel",
                Parameters = BrowserParameters(browserName)
            };
        }

        private static Dictionary<string, string> BrowserParameters(string browserName)
        {
            return new Dictionary<string, string> { [DriverExtensionsMessage.ParameterName_BrowserName] = browserName };
        }

        private void ShowOutcomeMessage(string command, RetCode exitCode, string blockedByBrowserName = null)
        {
            // No outcome message without a user interface, in silent mode, or when completion
            // messages are turned off.
            bool messageShuttingDown = _userInterface == null || IsSilent || !_userInterface.EnableCompletionMessages;
            if (messageShuttingDown)
            {
                return;
            }

            DriverExtensionsMessage message = BuildOutcomeMessage(command, exitCode, blockedByBrowserName);
            _userInterface.ShowMessage(message);
        }

        private DriverExtensionsMessage BuildOutcomeMessage(string command, RetCode exitCode, string blockedByBrowserName)
        {
            // The browser a message refers to: by preference the one the command names, but a global
            // cleanup names none (it sweeps every installed browser), so the browser closing could fail
            // on is carried over explicitly
            string browserName = blockedByBrowserName ?? GetBrowserProcessName(command) ?? LauncherStrings.FallbackBrowserName(_messageCulture);

            // A blocked global cleanup arrives as ShutdownNeeded with the blocking browser, giving
            // "CloseBrowserAndRetry" with an Error icon and that browser in Parameters.
            // Administrator and access outcomes carry no browser.
            switch (exitCode)
            {
                case RetCode.SuccessWithRestart:
                    return NewOutcomeMessage("RestartBrowserToFinish", LauncherStrings.Outcome_RestartBrowserToFinish(_messageCulture, browserName), "Information", browserName);
                case RetCode.ShutdownNeeded:
                    return NewOutcomeMessage("CloseBrowserAndRetry", LauncherStrings.Outcome_CloseBrowserAndRetry(_messageCulture, browserName), "Error", browserName);
                case RetCode.TargetNotInstalled:
                    return NewOutcomeMessage("BrowserNotInstalled", LauncherStrings.Outcome_BrowserNotInstalled(_messageCulture, browserName), "Error", browserName);
                case RetCode.NotInstalledInSomeProfiles:
                    return NewOutcomeMessage("ExtensionDisabledInSomeProfiles", LauncherStrings.Outcome_ExtensionDisabledInSomeProfiles(_messageCulture, browserName), "Error", browserName);
                case RetCode.AdministratorRequired:
                    return NewOutcomeMessage("AdministratorRequired", LauncherStrings.Outcome_AdministratorRequired(_messageCulture), "Error");
                case RetCode.AccessDenied:
                    return NewOutcomeMessage("FullDiskAccessRequired", LauncherStrings.Outcome_FullDiskAccessRequired(_messageCulture), "Error");
                default:
                    // Codes without their own message are split into generic success or failure by
                    // IsSuccess.
                    return exitCode.IsSuccess()
                        ? NewOutcomeMessage("OperationSucceeded", LauncherStrings.Outcome_OperationSucceeded(_messageCulture), "Information")
                        : NewOutcomeMessage("OperationFailed", LauncherStrings.Outcome_OperationFailed(_messageCulture), "Error");
            }
        }

        private DriverExtensionsMessage NewOutcomeMessage(string id, string text, string icon, string browserName = null)
        {
            // Outcome messages carry only an OK button, and their reply is ignored.
            return new DriverExtensionsMessage
            {
                Id = id,
                Text = text,
                Icon = icon,
                Buttons = "OK",
                Parameters = browserName == null ? null : BrowserParameters(browserName)
            };
        }

        private static string GetExitCodeHint(RetCode exitCode)
        {
            // Hints go only into the log line for a failed command, never into user messages.
            switch (exitCode)
            {
                case RetCode.AdministratorRequired:
                    return " (administrator rights required)";
                case RetCode.AccessDenied:
                    return " (Full Disk Access required)";
                case RetCode.ShutdownNeeded:
                    return " (the browser must be closed)";
            }
            return "";
        }

        private string TranslateSetupExtensionsSwitches(string command)
        {
            // ExtensionControl takes the product name as a value-carrying --product-name=X
            // switch; a value containing whitespace is quoted.
            if (!string.IsNullOrEmpty(_productName))
            {
                // A product-name switch followed by the exact product name "My Tool" becomes
                // --product-name="My Tool". Below, the global cleanup switch is replaced before
                // the plain one; the other order would rewrite "--cleanup" inside
                // "--cleanup-global" and leave "cleanup --scope=user-global". The last replacement
                // renames any product-name switch still left.
                command = command.Replace($"{DriverExtensionsHandler.CommandArgument_ProductName}={_productName}", $"{ExtensionControlLauncher.ProductNameArgument}={QuoteArgumentValue(_productName)}");
            }

            // setupExtensions' --cleanup (user path) and --cleanup-global (global path).
            return command
                .Replace(DriverExtensionsHandler.CommandArgument_CleanupGlobal, ExtensionControlLauncher.CleanupArgument)
                .Replace(DriverExtensionsHandler.CommandArgument_Cleanup, $"{ExtensionControlLauncher.CleanupArgument} --scope=user")
                .Replace(DriverExtensionsHandler.CommandArgument_ChangeInstallMethod, ExtensionControlLauncher.ChangeInstallMethodArgument ?? "")
                .Replace($"{DriverExtensionsHandler.CommandArgument_ProductName}=", $"{ExtensionControlLauncher.ProductNameArgument}=");
        }

        internal static string QuoteArgumentValue(string value)
        {
            // Values without whitespace pass unchanged; My "X" Tool becomes "My \"X\" Tool",
            // quoted with its inner quotes escaped.
            if (!value.Any(char.IsWhiteSpace))
            {
                return value;
            }
            return "\"" + value.Replace("\"", "\\\"") + "\"";
        }

        private static string ResolveDotnetExecutablePath(IFileService fileService)
        {
            // Always the bare name; the file service is not consulted.
            return "dotnet";
        }

        private ProcessStartInfo CreateStartInfo(string arguments, bool redirectStandardOutput = true)
        {
            // The DLL path is always quoted, so a directory containing spaces stays one argument
            // ahead of the command's own arguments.
            string commandArguments = '"' + _extensionControlDllPath + "\" " + arguments;

            ProcessStartInfo startInfo = new ProcessStartInfo
            {
                FileName = _dotnetExecutablePath,
                Arguments = commandArguments,
                RedirectStandardOutput = redirectStandardOutput,
                UseShellExecute = false,
            };
            if (redirectStandardOutput)
            {
                // The encoding is set only when output is redirected, since it applies only to
                // redirected output; status JSON is read as UTF-8.
                startInfo.StandardOutputEncoding = System.Text.Encoding.UTF8;
            }
            return startInfo;
        }

        private void TrackTelemetryEvent(TelemetryEvent telemetryEvent)
        {
            try
            {
                // A null client skips telemetry, and any exception is logged and swallowed, so
                // telemetry cannot change the command's result.
                _telemetryClient?.TrackEvent(telemetryEvent);
            }
            catch (Exception ex)
            {
                _logger.Log($"Failed to send telemetry event. {ex}");
            }
        }
    }
}
