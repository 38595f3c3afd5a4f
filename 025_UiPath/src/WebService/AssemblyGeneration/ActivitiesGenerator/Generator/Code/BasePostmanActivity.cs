/*
 * Workflow activity that runs a collection through the newman command-line runner. The collection
 * is either local text written to a temporary file or a remote address built from an id and a key.
 * ExecuteAsync evaluates the inputs and writes globals, environment and data files to temporary
 * files. It then runs newman as a child process with arguments from GetNewmanArguments, reads back
 * the environment and globals newman exports, and deletes the temporary files. Finally it returns
 * an action that sets ExitCode, Log and the matching output variables. Cancellation is checked
 * between steps: on cancel, the files written so far are deleted and OnCancel sets exit code -2.
 * On the designer side, CacheMetadata binds each dictionary entry as its own runtime argument,
 * EmbededVariables shows the predefined values as a table, and Create fills InputVariables with
 * every predefined name.
 */
namespace UiPath.WebService.AssemblyGeneration.ActivitiesGenerator.Generator.Code
{
    using System;
    using System.Activities;
    using System.Activities.Presentation;
    using System.Activities.Presentation.PropertyEditing;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Threading.Tasks;

    using Newtonsoft.Json;
    using UiPath.Shared;
    using UiPath.WebClient.Activities.Generator.Code;

    using View = UiPath.WebService.AssemblyGeneration.ActivitiesGenerator.Generator.Code.ViewHelpers;

    /// <summary>
    /// The run reads the protected Content, CollectionUId, ApiKey, LinkedResources and
    /// EnvironmentsUIds members and the hidden CollectionVariables and Environments dictionaries.
    /// This class itself only sets the dictionaries, to empty, in its constructor.
    /// </summary>
    public abstract class BasePostmanActivity : AsyncTaskCodeActivity, IActivityTemplateFactory<BasePostmanActivity>
    {
        // Constants to make code easier to read
        private const string _newmanFile = "newman.cmd";
        private const string _postmanApiUrl = "https://api.getpostman.com";
        /// <summary>
        /// Caption of the first EmbededVariables column; the collection column uses the next
        /// constant and each environment column is captioned with the environment's name.
        /// </summary>
        private const string _columnNameVariable = "Name";
        private const string _columnNameCollection = "Collection value";

        /// <summary>
        /// Gets or sets a variable to show the Exit Code
        /// </summary>
        [Category("Execution")]
        public OutArgument<int> ExitCode { get; set; }

        /// <summary>
        /// Gets or sets a variable to show the Log
        /// </summary>
        [Category("Execution")]
        public OutArgument<string> Log { get; set; }

        /// <summary>
        /// Gets or sets a field to specify script collection timeout in milliseconds
        /// </summary>
        [Category("Timeout")]
        [DisplayName("CollectionTimeout (milliseconds)")]
        [DefaultValue(0)]
        public InArgument<int> CollectionTimeoutMS { get; set; }

        /// <summary>
        /// Gets or sets a field to specify request timeout in milliseconds
        /// </summary>
        [Category("Timeout")]
        [DisplayName("RequestTimeout (milliseconds)")]
        [DefaultValue(0)]
        public InArgument<int> RequestTimeoutMS { get; set; }

        /// <summary>
        /// Gets or sets a field to specify script timeout in milliseconds
        /// </summary>
        [Category("Timeout")]
        [DisplayName("ScriptTimeout (milliseconds)")]
        [DefaultValue(0)]
        public InArgument<int> ScriptTimeoutMS { get; set; }

        /// <summary>
        /// Gets or sets a field to specify script input variables
        /// </summary>
        /// <value>The data column/value pairs</value>
        [Browsable(true)]
        [Category("Execution")]
        [DisplayName("Input")]
        [Editor(typeof(ArgumentDictionaryEditor), typeof(DialogPropertyValueEditor))]
        public Dictionary<string, InArgument<string>> InputVariables { get; set; }

        /// <summary>
        /// Gets or sets a field to specify the script output variables
        /// </summary>
        /// <value>The data column/value pairs</value>
        [Browsable(true)]
        [Category("Execution")]
        [DisplayName("Output")]
        [Editor(typeof(ArgumentDictionaryEditor), typeof(DialogPropertyValueEditor))]
        public Dictionary<string, OutArgument<string>> OutputVariables { get; set; }

        /// <summary>
        /// Gets or sets the variables predefined in the collection.
        /// </summary>
        /// <value>The collection variable names and values.</value>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Dictionary<string, string> CollectionVariables { get; set; }

        /// <summary>
        /// Gets or sets the environments and their predefined variables.
        /// </summary>
        /// <value>The environment names with their variable names and values.</value>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Dictionary<string, Dictionary<string, string>> Environments { get; set; }

        /// <summary>
        /// Gets or sets a string representing the selected environment
        /// </summary>
        [Browsable(true)]
        [Category("Execution")]
        [DisplayName("Environment")]
        public InArgument<string> Environment { get; set; }

        /// <summary>
        /// Gets a string representing the collection source (Local or Remote)
        /// </summary>
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Category("Information")]
        [DisplayName("CollectionType")]
        [Description("Read-Only property showing if the Collection is stored locally or if it is called remotely by it's API-Key.")]
        [ReadOnly(true)]
        public string CollectionLocation => !LinkedResources ? "Local Collection" : "Remote Collection";

        /// <summary>
        /// Gets a DataTable with the current embeded variables on the Collection and in the Environments.
        /// </summary>
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Category("Information")]
        [DisplayName("PredefinedVariables")]
        [Description("Read-Only property showing the predefined values.")]
        [ReadOnly(true)]
        [Editor(typeof(ReadOnlyDataTableEditor), typeof(DialogPropertyValueEditor))]
        public DataTable EmbededVariables
        {
            // Built on first read and cached in _embededVariablesTable, so later edits to
            // CollectionVariables or Environments do not show in the table this instance returns.
            get
            {
                if (_embededVariablesTable == null)
                {
                    _embededVariablesTable = GetEmbededVariables();
                }
                return _embededVariablesTable;
            }
        }

        /// <summary>
        /// Collection text written to a temporary file when LinkedResources is false; an empty or
        /// blank value still yields an empty temporary file.
        /// </summary>
        protected string Content { get; set; }

        /// <summary>
        /// Together with ApiKey, forms the remote collection address used when LinkedResources is
        /// true.
        /// </summary>
        protected string CollectionUId { get; set; }

        protected string ApiKey { get; set; }

        /// <summary>
        /// Chooses between the remote address (true) and the local Content file (false) for the
        /// collection. It also decides whether a selected environment is passed as a remote address
        /// or as a file, and it drives CollectionLocation.
        /// </summary>
        protected bool LinkedResources { get; set; }

        /// <summary>
        /// Maps environment names to remote ids. Any non-empty selected environment must be a key
        /// here, even for a local collection, or GetEnvironmentArgument throws.
        /// </summary>
        protected Dictionary<string, string> EnvironmentsUIds { get; set; }

        /// <summary>
        /// Variable to hold a readable list of the embeded variables and/or predefined values (collection+environment).
        /// </summary>
        private DataTable _embededVariablesTable;

        /// <summary>
        /// Every dictionary starts empty rather than null, so CacheMetadata, InitInputVariables and
        /// GetEmbededVariables can enumerate them directly.
        /// </summary>
        public BasePostmanActivity()
        {
            this.CollectionVariables = new Dictionary<string, string>();
            this.Environments = new Dictionary<string, Dictionary<string, string>>();
            this.EnvironmentsUIds = new Dictionary<string, string>();
            this.InputVariables = new Dictionary<string, InArgument<string>>();
            this.OutputVariables = new Dictionary<string, OutArgument<string>>();
        }

        /// <summary>
        /// Runs in three phases: input files for newman are written, newman runs, and its exported
        /// files are read back. The paths created so far are deleted on the cancellation returns,
        /// on a failed environment lookup or process start, and after the run. Results reach the
        /// activity's outputs only through the returned action.
        /// </summary>
        protected override async Task<Action<AsyncCodeActivityContext>> ExecuteAsync(AsyncCodeActivityContext context, System.Threading.CancellationToken cancellationToken)
        {
            // Inputs
            var collectionTimeout = CollectionTimeoutMS?.Get(context) ?? 0;
            var requestTimeout = RequestTimeoutMS?.Get(context) ?? 0;
            var scriptTimeout = ScriptTimeoutMS?.Get(context) ?? 0;
            // A null or empty name means no environment is chosen.
            var selectedEnvironment = Environment?.Get(context);
            // Entries whose argument evaluates to null stay in this map but are dropped by each
            // file writer through GetNonNullVariables.
            var inputVariables = GetDictionaryWithValues(context, InputVariables);

            // Outputs
            var outputEnvFile = string.Empty;
            // Both export paths are assigned only after every input file exists; newman's exported
            // environment and globals are read back from them.
            var outputGlobalsFile = string.Empty;

            // Other
            var newmanFolder = string.Empty;
            var executionOutput = string.Empty;
            var executionError = string.Empty;
            var executionResult = 0;

            // Searched before any file is written, so a missing newman throws without leaving
            // temporary files behind.
            newmanFolder = GetNewmanFolderFromPath(_newmanFile);

            if (string.IsNullOrWhiteSpace(newmanFolder))
            {
                throw new InvalidOperationException("Newman.cmd not found in PATH!");
            }

            //////////////////////////////////////
            // 0) CHECK CANCELLATION
            //////////////////////////////////////
            if (cancellationToken.IsCancellationRequested) { return OnCancel; }

            //////////////////////////////////////
            // 1) INPUT
            //////////////////////////////////////

            //////////////////////////////////////
            // 1.1) SELECT BETWEEN LOCAL AND GLOBAL INPUTS
            //////////////////////////////////////
            var collectionArgument = await GetCollectionArgument(cancellationToken);

            // Each check after a step deletes exactly the files created so far.
            // DeleteTemporaryFiles skips an empty name (a writer that saw cancellation returns
            // empty) and a remote address, because these are not existing files.
            if (cancellationToken.IsCancellationRequested) { DeleteTemporaryFiles(collectionArgument); return OnCancel; }

            //////////////////////////////////////
            // 1.2) SAVE VARIABLES (GLOBAL AND/OR ENVIRONMENT) TO FILE
            //////////////////////////////////////
            var globalFile = await WriteGlobalVariablesToDisk(inputVariables, cancellationToken);

            if (cancellationToken.IsCancellationRequested) { DeleteTemporaryFiles(collectionArgument, globalFile); return OnCancel; }

            // Throws for a name not in EnvironmentsUIds before anything else is written; the
            // files from the earlier steps are deleted before the exception propagates.
            string environmentArgument;
            try
            {
                // For a remote collection with a named environment this is an address; otherwise
                // it is the path of a written environment file.
                environmentArgument = await GetEnvironmentArgument(selectedEnvironment, inputVariables, cancellationToken);
            }
            catch
            {
                DeleteTemporaryFiles(collectionArgument, globalFile);
                throw;
            }

            if (cancellationToken.IsCancellationRequested) { DeleteTemporaryFiles(collectionArgument, globalFile, environmentArgument); return OnCancel; }

            //////////////////////////////////////
            // 1.3) GIVE DATA VARIABLES TO NEWMAN
            //////////////////////////////////////
            string dataFile = await WriteDataVariablesToDisk(inputVariables, cancellationToken);

            if (cancellationToken.IsCancellationRequested) { DeleteTemporaryFiles(collectionArgument, globalFile, environmentArgument, dataFile); return OnCancel; }

            //////////////////////////////////////
            // 2) EXECUTE
            //////////////////////////////////////

            //////////////////////////////////////
            // 2.1) GET OUTPUT FILENAMES (ENV./GLOB.)
            //////////////////////////////////////
            outputEnvFile = Path.GetTempFileName();
            // GetTempFileName creates each file empty; if newman writes nothing to one,
            // ParseOutputFile sees blank content and returns an empty map.
            outputGlobalsFile = Path.GetTempFileName();

            //////////////////////////////////////
            // 2.2) PREPARE THE COMMAND
            //////////////////////////////////////
            using (var p = new Process())
            {
                p.StartInfo.FileName = _newmanFile;
                p.StartInfo.Arguments = GetNewmanArguments(collectionArgument, globalFile, environmentArgument, dataFile, collectionTimeout, requestTimeout, scriptTimeout, outputEnvFile, outputGlobalsFile);
                p.StartInfo.WorkingDirectory = newmanFolder;
                p.StartInfo.CreateNoWindow = true;
                // Shell execution must be off for standard output and error to be redirected.
                p.StartInfo.UseShellExecute = false;
                p.StartInfo.RedirectStandardOutput = true;
                p.StartInfo.RedirectStandardError = true;

                //////////////////////////////////////
                // 2.3) EXECUTE
                //////////////////////////////////////
                try
                {
                    p.Start();
                }
                catch
                {
                    // A failed start still removes all six files, including the two empty export
                    // files, before rethrowing.
                    DeleteTemporaryFiles(collectionArgument, globalFile, environmentArgument, dataFile, outputEnvFile, outputGlobalsFile);
                    throw;
                }

                // In case the process has a lot of output, that could fill StandardOutput and StandardError,
                // it is better to do an Async read before waiting for the process to finish.
                // https://msdn.microsoft.com/en-us/library/system.diagnostics.process.standardoutput.aspx
                var outputTask = p.StandardOutput.ReadToEndAsync();
                var errorTask = p.StandardError.ReadToEndAsync();

                // 2.4) TIMEOUT??
                if (p.WaitForExit(collectionTimeout <= 0 ? -1 : collectionTimeout + 1000)) // We give the newman's timeout 1 extra second to exit gracefully. Then we kill it
                {
                    // Reached when the wait returned in time. With CollectionTimeoutMS 5000 the
                    // limit was 6000 ms. With zero or a negative value it was unlimited, in step
                    // with GetNewmanArguments leaving out --timeout.
                    executionResult = p.ExitCode;
                    executionOutput = await outputTask;
                    executionError = await errorTask;
                }
                else
                {
                    // On timeout the process is killed and the read tasks are not awaited. Log
                    // then holds only the timeout text and ExitCode is -1, distinct from the -2
                    // set by OnCancel.
                    p.Kill();
                    executionResult = -1;
                    executionError = $"Timeout expired!";
                }
            }

            //////////////////////////////////////
            // 3) BACK TO POSTMAN
            // 3.1) PARSE & DELETE OUTPUTS
            //////////////////////////////////////
            var outputGlobalVariables = ParseOutputFile(outputGlobalsFile);
            // Parsed before the call below, since DeleteTemporaryFiles removes these export files.
            var outputEnvVariables = ParseOutputFile(outputEnvFile);

            DeleteTemporaryFiles(collectionArgument, globalFile, environmentArgument, dataFile, outputEnvFile, outputGlobalsFile);

            //////////////////////////////////////
            // 4) RETURN LAMBDA
            //////////////////////////////////////
            return (asyncContext) =>
            {
                ExitCode?.Set(asyncContext, executionResult);
                // Log is standard output followed directly by standard error, with no separator.
                Log?.Set(asyncContext, (executionOutput ?? string.Empty) + (executionError ?? string.Empty));
                // Output variables are matched by key against the exported values. An environment
                // value wins over a global of the same name, and a key found in neither leaves its
                // argument unset.
                foreach (var outVar in OutputVariables)
                {
                    if (outputEnvVariables.ContainsKey(outVar.Key))
                    {
                        outVar.Value.Set(asyncContext, outputEnvVariables[outVar.Key]);
                    }
                    else if (outputGlobalVariables.ContainsKey(outVar.Key))
                    {
                        outVar.Value.Set(asyncContext, outputGlobalVariables[outVar.Key]);
                    }
                }
            };
        }

        /// <summary>
        /// Every dictionary entry becomes its own runtime argument. Input keys get the prefix i_
        /// and output keys o_, so an input and an output with the same key, or a key such as
        /// ExitCode, still get distinct names. Example: InputVariables key user binds as i_user,
        /// typed string.
        /// </summary>
        protected override void CacheMetadata(CodeActivityMetadata metadata)
        {
            // Loop through all input variables
            foreach (KeyValuePair<string, InArgument<string>> entry in InputVariables)
            {
                this.BindArgument(metadata, entry.Value, "i_" + entry.Key);
            }

            // Loop through all output variables
            foreach (KeyValuePair<string, OutArgument<string>> entry in OutputVariables)
            {
                // Output entries pass a null type, so BindArgument types them as string.
                this.BindArgument(metadata, entry.Value, "o_" + entry.Key, null, ArgumentDirection.Out, false);
            }

            this.BindArgument(metadata, ExitCode, nameof(ExitCode), typeof(int), ArgumentDirection.Out, false);
            this.BindArgument(metadata, Log, nameof(Log), typeof(string), ArgumentDirection.Out, false);
            this.BindArgument(metadata, CollectionTimeoutMS, nameof(CollectionTimeoutMS), typeof(int));
            this.BindArgument(metadata, RequestTimeoutMS, nameof(RequestTimeoutMS), typeof(int));
            this.BindArgument(metadata, ScriptTimeoutMS, nameof(ScriptTimeoutMS), typeof(int));
            this.BindArgument(metadata, Environment, nameof(Environment));
        }

        /// <summary>
        /// Builds a grid with one row per distinct variable name across the collection and all
        /// environments. Columns are Name, then Collection value only when the collection has
        /// variables, then one per environment. A cell with no value holds an empty string.
        /// Example: collection {a: 1} and environment Dev {a: 2, b: 3} give rows (a, 1, 2) and (b,
        /// empty, 3).
        /// </summary>
        private DataTable GetEmbededVariables()
        {
            var table = new DataTable();

            // Adding the column with the list of variables
            table.Columns.Add().Caption = _columnNameVariable;

            // Adding the column for the collection values if count>0
            if (CollectionVariables?.Count > 0)
            {
                // Columns keep the default names DataColumn gives them; only the caption carries
                // the label, so cells below are filled by position.
                table.Columns.Add().Caption = _columnNameCollection;
            }

            // Adding each of the columns with the environments
            foreach (var environmentName in Environments.Keys)
            {
                table.Columns.Add().Caption = environmentName;
            }

            // Adding all the DataRows for each variable
            foreach (var variableName in CollectionVariables.Keys
                .Union(this.Environments.SelectMany(e => e.Value.Keys)).ToList())
            {
                // i walks the columns in the order they were added above, so the collection cell
                // is skipped exactly when its column was not added.
                var i = 0;
                var newRow = table.NewRow();
                newRow[i++] = variableName;

                // If there is a collection column
                if (CollectionVariables?.Count > 0)
                {
                    // Checking if the current variable name is in the collection
                    if (CollectionVariables.ContainsKey(variableName))
                    {
                        newRow[i++] = CollectionVariables[variableName];
                    }
                    else
                    {
                        newRow[i++] = string.Empty;
                    }
                }

                // Checking if the current variable name is in the environment
                foreach (var environmentName in Environments.Keys)
                {
                    newRow[i++] = Environments[environmentName].ContainsKey(variableName)
                        ? Environments[environmentName][variableName]
                        : string.Empty;
                }

                table.Rows.Add(newRow);
            }

            return table;
        }

        /// <summary>
        /// Returns either the remote collection address built from CollectionUId and ApiKey or the
        /// path of a temporary file holding Content. If cancellation was already requested, the
        /// writer returns an empty string instead.
        /// </summary>
        private async Task<string> GetCollectionArgument(System.Threading.CancellationToken cancellationToken)
        {
            return LinkedResources
                ? "https://api.getpostman.com/collections/" + CollectionUId + "?apikey=" + ApiKey
                : await WriteCollectionContentToDisk(cancellationToken);
        }

        /// <summary>
        /// Four cases. Remote with a name gives the remote environment address. Remote without a
        /// name writes the input variables as the environment file, since an empty name is passed.
        /// Local with a name writes that environment's stored values. Local without a name writes
        /// the input variables.
        /// </summary>
        private async Task<string> GetEnvironmentArgument(string selectedEnvironment, Dictionary<string, string> inputVariables, System.Threading.CancellationToken cancellationToken)
        {
            // Runs before the branch, so an unknown name throws for local collections too; a null
            // or empty name skips the check.
            if (!string.IsNullOrEmpty(selectedEnvironment) && !EnvironmentsUIds.ContainsKey(selectedEnvironment))
            {
                throw new ArgumentException("Unknown environment!");
            }

            return (LinkedResources && !string.IsNullOrEmpty(selectedEnvironment))
                ? "https://api.getpostman.com/environments/" + EnvironmentsUIds[selectedEnvironment] + "?apikey=" + ApiKey
                : await WriteEnvironmentVariablesToDisk(LinkedResources ? string.Empty : selectedEnvironment, inputVariables, cancellationToken);
        }

        /// <summary>
        /// When the Activity is cancelled, populate s output variables with default values.
        /// </summary>
        /// <param name="context">The activity context.</param>
        private void OnCancel(AsyncCodeActivityContext context)
        {
            // Called only through the early returns in ExecuteAsync; only ExitCode and Log are set
            // here, and output variables receive no values.
            ExitCode.Set(context, -2);
            this.Log.Set(context, "Execution cancelled");
        }

        /// <summary>
        /// Builds one command line in fixed order: run with the quoted collection, then -g, -e and
        /// -d for non-blank paths, the export flags, and timeout flags for positive values only. It
        /// ends with flags turning off unicode and color. Example: collection c.json, globals
        /// g.json, all other paths blank and timeouts 0 give run "c.json" -g "g.json"
        /// --disable-unicode  --color off.
        /// </summary>
        private string GetNewmanArguments(string collectionArgument, string globalFile, string environmentArgument, string dataFile, int collectionTimeout, int requestTimeout, int scriptTimeout, string outputEnvFile, string outputGlobalFile)
        {
            var arguments = new StringBuilder();

            arguments.Append("run \"" + collectionArgument + "\"");

            if (!string.IsNullOrWhiteSpace(globalFile))
            {
                arguments.Append(" -g \"" + globalFile + "\"");
            }

            if (!string.IsNullOrWhiteSpace(environmentArgument))
            {
                arguments.Append(" -e \"" + environmentArgument + "\"");
            }

            if (!string.IsNullOrWhiteSpace(dataFile))
            {
                arguments.Append(" -d \"" + dataFile + "\"");
            }
            if (!string.IsNullOrWhiteSpace(outputEnvFile))
            {
                arguments.Append(" --export-environment \"" + outputEnvFile + "\"");
            }
            if (!string.IsNullOrWhiteSpace(outputEnvFile))
            {
                arguments.Append(" --export-globals \"" + outputGlobalFile + "\"");
            }
            if (collectionTimeout > 0)
            {
                arguments.Append($" --timeout {collectionTimeout}");
            }
            if (requestTimeout > 0)
            {
                arguments.Append($" --timeout-request {requestTimeout}");
            }
            if (scriptTimeout > 0)
            {
                arguments.Append($" --timeout-script {scriptTimeout}");
            }

            arguments.Append("  --disable-unicode");
            arguments.Append("  --color off");

            return arguments.ToString();
        }

        /// <summary>
        /// Evaluates each InArgument in the given context into a plain name-to-value map. A null
        /// dictionary gives an empty map, and null values are kept.
        /// </summary>
        private Dictionary<string, string> GetDictionaryWithValues(AsyncCodeActivityContext context, Dictionary<string, InArgument<string>> variables)
        {
            var dict = new Dictionary<string, string>();

            if (variables == null)
            {
                return dict;
            }

            foreach (var variableName in variables.Keys)
            {
                if (!dict.ContainsKey(variableName))
                {
                    dict.Add(variableName, variables[variableName].Get(context));
                }
            }

            return dict;
        }

        /// <summary>
        /// Same evaluation for a dictionary of InOutArgument values.
        /// </summary>
        private Dictionary<string, string> GetDictionaryWithValues(AsyncCodeActivityContext context, Dictionary<string, InOutArgument<string>> variables)
        {
            var dict = new Dictionary<string, string>();

            if (variables == null)
            {
                return dict;
            }

            foreach (var variableName in variables.Keys)
            {
                if (!dict.ContainsKey(variableName))
                {
                    dict.Add(variableName, variables[variableName].Get(context));
                }
            }

            return dict;
        }

        /// <summary>
        /// Removes files on a best-effort basis. Blank names and paths that are not existing files,
        /// such as remote addresses, are skipped. A delete that throws is passed to Trace without
        /// stopping the rest.
        /// </summary>
        private void DeleteTemporaryFiles(params string[] files)
        {
            foreach (var file in files)
            {
                if (!string.IsNullOrWhiteSpace(file) && File.Exists(file))
                {
                    try
                    {
                        File.Delete(file);
                    }
                    catch (Exception ex)
                    {
                        // Fail silently
                        ex.Trace();
                    }
                }
            }
        }

        /// <summary>
        /// Creates a runtime argument that is string, input and optional unless told otherwise,
        /// binds the activity's argument to it and registers it with the metadata.
        /// </summary>
        private void BindArgument(CodeActivityMetadata metaData, Argument argument, string name, Type type = null, ArgumentDirection direction = ArgumentDirection.In, bool required = false)
        {
            var ra = new RuntimeArgument(name, type ?? typeof(string), direction, required);
            metaData.Bind(argument, ra);
            metaData.AddArgument(ra);
        }

        /// <summary>
        /// A blank Content still yields an existing, empty temporary file, because GetTempFileName
        /// creates the file before anything is written.
        /// </summary>
        private async Task<string> WriteCollectionContentToDisk(System.Threading.CancellationToken cancellationToken)
        {
            if (cancellationToken.IsCancellationRequested) { return string.Empty; }

            string fileName = System.IO.Path.GetTempFileName();

            if (!string.IsNullOrWhiteSpace(Content))
            {
                using (StreamWriter sw = new StreamWriter(fileName))
                {
                    await sw.WriteAsync(Content);
                }
            }

            return fileName;
        }

        /// <summary>
        /// Writes every non-null input as an enabled entry of a globals document. Example: {user:
        /// a} becomes {"values":[{"key": "user", "value": "a", "enabled": true }]}, and no inputs
        /// give {"values":[]}.
        /// </summary>
        private async Task<string> WriteGlobalVariablesToDisk(Dictionary<string, string> variables, System.Threading.CancellationToken cancellationToken)
        {
            if (cancellationToken.IsCancellationRequested) { return string.Empty; }

            var vars = GetNonNullVariables(variables);
            // JsonConvert.ToString quotes and escapes each key and value, so quotes or backslashes
            // inside them keep the JSON valid.
            var globalsObject = "{\"values\":[" + string.Join(",", vars
                .Select(v => "{\"key\": " + JsonConvert.ToString(v.Key) + ", \"value\": " + JsonConvert.ToString(v.Value) + ", \"enabled\": true }")) + "]}";
            var fileName = System.IO.Path.GetTempFileName();

            using (StreamWriter sw = new StreamWriter(fileName))
            {
                await sw.WriteAsync(globalsObject);
            }

            return fileName;
        }

        /// <summary>
        /// Writes an environment document with values from the named stored environment when a name
        /// is given, or else from the non-null input variables. Entries have the same shape as in
        /// the globals file, wrapped in an environment object.
        /// </summary>
        private async Task<string> WriteEnvironmentVariablesToDisk(string selectedEnvironment, Dictionary<string, string> inputVariables, System.Threading.CancellationToken cancellationToken)
        {
            if (cancellationToken.IsCancellationRequested) { return string.Empty; }

            var environment = new Dictionary<string, string>();
            if (!string.IsNullOrEmpty(selectedEnvironment))
            {
                // Second lookup, this time in Environments; a name present in EnvironmentsUIds but
                // not here throws at this point.
                if (!Environments.ContainsKey(selectedEnvironment))
                {
                    throw new ArgumentException("Unknown environment!");
                }

                var availableEnvironments = GetNonNullVariables(Environments[selectedEnvironment]);
                foreach (var item in availableEnvironments.Keys)
                {
                    environment.Add(item, availableEnvironments[item]);
                }
            }
            else
            {
                var availableInputVariables = GetNonNullVariables(inputVariables);
                foreach (var item in availableInputVariables.Keys)
                {
                    // Values are read from inputVariables, but only keys whose value was non-null
                    // are visited.
                    environment.Add(item, inputVariables[item]);
                }
            }

            string environmentObject = "{\"environment\":{\"values\":[" + string.Join(",", environment
                .Select(v => "{\"key\": " + JsonConvert.ToString(v.Key) + ", \"value\": " + JsonConvert.ToString(v.Value) + ", \"enabled\": true }")) + "]}}";

            string fileName = System.IO.Path.GetTempFileName();

            using (StreamWriter sw = new StreamWriter(fileName))
            {
                await sw.WriteAsync(environmentObject);
            }

            return fileName;
        }

        /// <summary>
        /// Writes a data file holding one row whose properties are the non-null inputs; it is
        /// passed to newman with -d. Example: {user: a, id: 7} becomes [{"user": "a","id": "7"}],
        /// and no inputs give [{}].
        /// </summary>
        private async Task<string> WriteDataVariablesToDisk(Dictionary<string, string> variables, System.Threading.CancellationToken cancellationToken)
        {
            if (cancellationToken.IsCancellationRequested) { return string.Empty; }

            var vars = GetNonNullVariables(variables);
            var arrayVars = "[{" + string.Join(",", vars.Select(v => JsonConvert.ToString(v.Key) + ": " + JsonConvert.ToString(v.Value))) + "}]";
            var fileName = System.IO.Path.GetTempFileName();

            using (StreamWriter sw = new StreamWriter(fileName))
            {
                await sw.WriteAsync(arrayVars);
            }

            return fileName;
        }

        /// <summary>
        /// Returns a new dictionary without null-valued entries, or an empty one for a null input.
        /// Example: {a: 1, b: null} gives {a: 1}.
        /// </summary>
        private Dictionary<string, string> GetNonNullVariables(Dictionary<string, string> variables)
        {
            return variables?.Where(v => v.Value != null).ToDictionary(pair => pair.Key, pair => pair.Value)
                ?? new Dictionary<string, string>();
        }

        /// <summary>
        /// Returns the first folder, in PATH order, that contains the file. It returns an empty
        /// string when PATH is unset, nothing matches or an error occurs, and ExecuteAsync treats
        /// that as not found.
        /// </summary>
        private string GetNewmanFolderFromPath(string newmanFileName)
        {
            try
            {

                string[] folders = System.Environment.GetEnvironmentVariable("PATH")?.Split(';');

                if (folders == null)
                {
                    return string.Empty;
                }

                foreach (string folder in folders)
                {
                    // A malformed PATH entry only skips that folder, so the search goes on with
                    // the next one.
                    try
                    {
                        if (File.Exists(Path.Combine(folder, newmanFileName)))
                        {
                            return folder;
                        }
                    }
                    catch (Exception ex)
                    {
                        ex.Trace();
                    }
                }
            }
            catch (Exception ex)
            {

                ex.Trace();
            }

            return string.Empty;
        }

        /// <summary>
        /// Reads an exported file into a name-to-value map. A missing, blank or unparseable file
        /// gives an empty map, and errors are passed to Trace rather than thrown. When a name
        /// appears twice, the first value is kept.
        /// </summary>
        private Dictionary<string, string> ParseOutputFile(string fileName)
        {
            var dict = new Dictionary<string, string>();

            if (!File.Exists(fileName)) { return dict; }

            try
            {
                var fileContent = File.ReadAllText(fileName);
                if (string.IsNullOrWhiteSpace(fileContent)) { return dict; }

                var deserializedObject = JsonConvert.DeserializeObject<NewmanOutputFile>(fileContent);
                if (deserializedObject == null || deserializedObject.Values == null) { return dict; }

                foreach (var keyValue in deserializedObject.Values)
                {
                    if (!dict.ContainsKey(keyValue.Key))
                    {
                        dict.Add(keyValue.Key, keyValue.Value);
                    }
                }
            }
            catch (Exception ex)
            {
                ex.Trace();
            }

            return dict;

        }

        /// <summary>
        /// Adds one empty input argument per distinct variable name across CollectionVariables and
        /// every environment. Dictionary.Add throws for a name already in InputVariables, so this
        /// expects those names to be absent.
        /// </summary>
        public void InitInputVariables()
        {
            foreach (var variableName in CollectionVariables.Keys
                .Union(this.Environments.SelectMany(e => e.Value.Keys)).ToList())
            {
                this.InputVariables.Add(variableName, new InArgument<string>());
            }
        }

        /// <summary>
        /// Template factory entry point: instead of building a new activity, it fills this
        /// instance's inputs and returns it; target and dataObject are not read.
        /// </summary>
        public BasePostmanActivity Create(System.Windows.DependencyObject target, System.Windows.IDataObject dataObject)
        {
            InitInputVariables();
            return this;
        }
    }
}
