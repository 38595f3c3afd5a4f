/*
 * Runs the SetupExtensions executable from the common directory, either to query installation
 * status or to carry out a command. A status query builds the scope, language and silent
 * arguments, reads the child's entire UTF-8 output and passes it to InstallationStatus.Parse. A
 * command either runs to completion or, when a custom user interface is supplied, takes part in a
 * lockstep exchange over redirected streams. In that exchange the child sends length-prefixed JSON
 * message lists, each message is shown through the interface, and one length-prefixed JSON reply
 * goes back per list. Each command's outcome is reported as a telemetry event.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using TelemetryClient.Contracts;
using TelemetryClient.Contracts.Model;
using UiPath.DriverExtensions.Services.Interfaces;
using UiPath.DriverExtensions.Telemetry;

namespace UiPath.DriverExtensions
{
    internal class SetupExtensionsLauncher : ISetupExtensionsLauncher
    {

        public static readonly string DisableInfoMessagesArgument = "/disable-info-messages";
        public static readonly string LanguageArgument = "/language";
        public static readonly string SilentArgument = "/silent";

        public static readonly string EnableDeployArgument = "/enable-deploy";

        public const string StatusUserArgument = "/status-user";
        public const string StatusAdminArgument = "/status-admin";

        public const string StatusDisablePerUserInstallArgument = "/disable-per-user-install";

        private static readonly string _setupExtensionsExeName = "SetupExtensions.exe";

        private readonly IDriverExtensionsConstants _constants = null;
        private readonly IDriverExtensionsUserInterface _userInterface = null;
        private readonly IDriverExtensionsLogger _logger = null;
        private readonly ITelemetryClient _telemetryClient;

        private readonly IProcessService _processService;
        private readonly IFileService _fileService;

        private readonly string _setupExtensionsPath = null;

        private readonly string _language = null;
        public bool IsSilent { get; private set; }
        public string Language => _language ?? CultureInfo.CurrentUICulture.Name;

        public SetupExtensionsLauncher(
            IDriverExtensionsConstants constants,
            IDriverExtensionsUserInterface userInterface,
            IDriverExtensionsLogger logger,
            ITelemetryClient telemetryClient,
            IProcessService processService,
            IFileService fileService,
            string language,
            bool isSilent)
        {
            _constants = constants;
            _userInterface = userInterface;
            _logger = logger;

            // The culture is captured at construction, so a later UI culture change does not alter
            // the language passed to the child.
            _language = string.IsNullOrEmpty(language) ? CultureInfo.CurrentUICulture.Name : language;
            IsSilent = isSilent;

            // A null telemetry client is replaced by one built with default settings.
            _telemetryClient = telemetryClient ?? new TelemetryClientBuilder()
                .Build();

            _processService = processService;
            _fileService = fileService;

            // constants and logger are dereferenced here, so both must be non-null; the executable
            // path stays fixed for the launcher's lifetime.
            _setupExtensionsPath = Path.Combine(constants.UiPathCommonDirectory, _setupExtensionsExeName);
            logger.Log($"setupExtensionsPath: {_setupExtensionsPath}");
        }

        public async Task<InstallationStatus> GetInstallationStatus(InstallationScope installationScope)
        {
            // Returns null rather than throwing when the executable is absent, so callers must
            // handle a missing status.
            if (!_fileService.FileExists(_setupExtensionsPath))
            {
                _logger.Log($"Could not find SetupExtensions.exe at path: {_setupExtensionsPath}");
                return null;
            }
            var statusCommand = GetStatusCommandForScope(installationScope);
            // Example: User scope, language en-US and silent mode give the arguments "/status-user
            // /language=en-US /silent".
            statusCommand += $" {LanguageArgument}={Language}";
            if (IsSilent)
            {
                statusCommand += $" {SilentArgument}";
            }

            var startInfo = new ProcessStartInfo
            {
                FileName = _setupExtensionsPath,
                Arguments = statusCommand,
                RedirectStandardOutput = true,
                StandardOutputEncoding = Encoding.UTF8,
                UseShellExecute = false
            };
            // Disposing the wrapper at the end of the block releases the process. The output is
            // read in full before parsing, so Parse sees the complete JSON.
            using (var application = _processService.Create(startInfo))
            {
                application.Start();
                if (application.StandardOutput == null)
                {
                    _logger.Log("Invalid SetupExtensions.exe standard output. Can't read the status.");
                    return null;
                }
                var statusResponse = await application.StandardOutput.ReadToEndAsync();
                // Parse also returns null for blank or unparsable output.
                return InstallationStatus.Parse(statusResponse, _logger);
            }
        }

        public async Task<bool> RunSetupExtensionsCommand(string command)
        {
            if (string.IsNullOrWhiteSpace(command))
            {
                _logger.Log("Null or empty command");
                return false;
            }

            if (!_fileService.FileExists(_setupExtensionsPath))
            {
                _logger.Log($"Could not find SetupExtensions.exe at path: {_setupExtensionsPath}");
                return false;
            }

            // Language goes first, then the caller's command, then the optional switches. Example:
            // language fr-FR, command C, no custom interface, not silent and deployment enabled
            // give "/language=fr-FR C /disable-info-messages /enable-deploy".
            var setupCommand = $"{LanguageArgument}={Language} {command}";
            // Completion messages stay enabled only when an interface exists and asks for them;
            // otherwise the child is told to suppress info messages.
            if (!(_userInterface?.EnableCompletionMessages ?? false))
            {
                setupCommand += $" {DisableInfoMessagesArgument}";
            }
            if (IsSilent)
            {
                setupCommand += $" {SilentArgument}";
            }
            if (_constants.EnableUiPathCommonDeployment)
            {
                setupCommand += $" {EnableDeployArgument}";
            }

            var startInfo = new ProcessStartInfo
            {
                FileName = _setupExtensionsPath,
                Arguments = setupCommand,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                StandardOutputEncoding = Encoding.ASCII,
                UseShellExecute = false
            };

            var result = false;
            using (var process = _processService.Create(startInfo))
            {
                //With no custom UI, we just wait for the entire process to finish.
                if (_userInterface == null)
                {
                    result = RunProcessWithDefaultUi(process);
                }
                else
                {
                    result = await RunProcessWithCustomUi(process);
                }
            }

            // Telemetry records the caller's command, not the full argument string, and is sent
            // after the process is disposed. An exception during the run skips it.
            TrackTelemetryEvent(new SetupExtensionsCommandEvent(command, Language, IsSilent, result));
            return result;
        }

        private string GetStatusCommandForScope(InstallationScope installationScope)
        {
            // AdminMSI adds the per-user-install switch to the admin query; Admin and any unlisted
            // value fall back to the plain admin query.
            switch (installationScope)
            {
                case InstallationScope.User:
                    return StatusUserArgument;
                case InstallationScope.AdminMSI:
                    return $"{StatusAdminArgument} {StatusDisablePerUserInstallArgument}";
                case InstallationScope.Admin:
                default:
                    return StatusAdminArgument;
            }
        }

        private async Task<bool> RunProcessWithCustomUi(IProcess process)
        {
            if (_userInterface == null)
            {
                return false;
            }
            var outgoingMessages = new Dictionary<string, string>();

            //We ask the process to defer the showing of the collected UI
            //until they can all be shown at the end of the run.
            process.StartInfo.Arguments += " /deferred-collected-ui";
            // Start comes after the deferred-UI switch is added to StartInfo, because the
            // arguments are fixed once the process starts.
            process.Start();
            //Start receiving messages
            while (true)
            {
                // A null list ends the exchange: the stream ended, the payload was empty, or the
                // JSON was the literal null.
                DriverExtensionsMessageList messageList = await ReadResponse(process.StandardOutput.BaseStream);
                if (messageList == null)
                {
                    break;
                }

                foreach (var message in messageList.Messages)
                {
                    //Allow custom UI logic to show the message
                    //and style completion messages
                    var customProp = _userInterface.ShowMessage(message);
                    // Replies are keyed by message Id, so a repeated Id within one list keeps the
                    // last interface result.
                    outgoingMessages[message.Id] = customProp;
                }
                //Send response
                await WriteMessage(process.StandardInput.BaseStream, outgoingMessages);
                //Clear the response data
                outgoingMessages.Clear();
            }
            // Waits only after the exchange ends; success means exit code 0.
            process.WaitForExit();

            return process.ExitCode == 0;
        }

        private bool RunProcessWithDefaultUi(IProcess process)
        {
            // Blocks the calling thread until the child exits, and nothing is read from its
            // redirected streams on this path.
            process.Start();
            process.WaitForExit();

            return process.ExitCode == 0;
        }

        private async Task<DriverExtensionsMessageList> ReadResponse(Stream stream)
        {
            //The response is composed of a 4-byte length of the message,
            //followed by the JSON with the message payload.

            var messageSizeBytes = new byte[4];
            // Each frame starts with a 4-byte length in the machine's byte order, as BitConverter
            // reads it. On a little-endian machine, bytes 10 00 00 00 mean a 16-byte payload.
            if (!await TryReadExactlyAsync(stream, messageSizeBytes))
            {
                return null;
            }

            uint messageSize = BitConverter.ToUInt32(messageSizeBytes, 0);
            var messageBytes = new byte[messageSize];

            // A zero length gives an empty buffer that reads as success at once; the resulting
            // empty string then returns null and ends the exchange.
            if (!await TryReadExactlyAsync(stream, messageBytes))
            {
                return null;
            }

            string receivedData = null;
            try
            {
                receivedData = Encoding.UTF8.GetString(messageBytes);
            }
            catch (ArgumentException e)
            {
                _logger.Log($"Invalid UTF8 string: {e}");
                throw;
            }

            if (string.IsNullOrEmpty(receivedData))
            {
                return null;
            }

            // ParseResponse logs and rethrows JSON errors, so they propagate out of
            // RunSetupExtensionsCommand.
            return ParseResponse(receivedData);
        }

        /// <summary>
        /// Keep reading until exactly the buffer is full.
        /// Async streams may not return all the requested data at once.
        /// Return false if the requested data could not be read before the stream ends (when <see cref="Stream.ReadAsync(byte[], int, int)"/> returns 0).
        /// </summary>
        private async Task<bool> TryReadExactlyAsync(Stream stream, byte[] buffer)
        {
            int offset = 0;
            // ReadAsync may return fewer bytes than requested. For a 4-byte buffer, a first read
            // of 3 leaves offset at 3, and the next call asks for 1.
            while (offset < buffer.Length)
            {
                var read = await stream.ReadAsync(buffer, offset, buffer.Length - offset);
                if (read == 0)
                {
                    _logger.Log($"Failed to read from stream. Stream ended after reading {offset}/{buffer.Length} bytes.");
                    return false;
                }
                offset += read;
            }
            return true;
        }

        internal DriverExtensionsMessageList ParseResponse(string receivedData)
        {
            try
            {
                return JsonConvert.DeserializeObject<DriverExtensionsMessageList>(receivedData);
            }
            catch (JsonException e)
            {
                _logger.Log($"JSON parse error: {e}");
                _logger.Log($"JSON: {receivedData}");
                throw;
            }
        }

        private static async Task WriteMessage(Stream stream, Dictionary<string, string> outgoingMessages)
        {
            // A null dictionary writes nothing at all, not even a length prefix.
            if (outgoingMessages == null)
            {
                return;
            }

            string responseJson = JsonConvert.SerializeObject(outgoingMessages);

            var jsonBytes = Encoding.UTF8.GetBytes(responseJson);

            var messageLength = (uint)jsonBytes.Length;
            // The prefix uses the same machine byte order that ReadResponse expects, and it counts
            // UTF-8 bytes, not characters.
            var lengthBytes = BitConverter.GetBytes(messageLength);

            await stream.WriteAsync(lengthBytes, 0, 4);
            await stream.WriteAsync(jsonBytes, 0, (int)messageLength);
            // Flushing pushes the reply through before the next read waits on the child.
            await stream.FlushAsync();
        }

        private void TrackTelemetryEvent(TelemetryEvent telemetryEvent)
        {
            try
            {
                // Telemetry failures are logged and swallowed so that they never change the
                // command's result.
                _telemetryClient?.TrackEvent(telemetryEvent);
            }
            catch (Exception e)
            {
                _logger.Log($"Failed to send telemetry event. {e}");
            }
        }
    }
}
