namespace UiPath.Orchestrator.Web.ClientV3
{
    // The part of FoldersClient that the generator writes into every client: its HttpClient and its
    // JSON settings (the helpers its operations call are in NSwagClientBase).
    public partial class FoldersClient
    {
        System.Net.Http.HttpClient _httpClient;
        System.Lazy<Newtonsoft.Json.JsonSerializerSettings> _settings;

        /// <param name="configuration">Configuration from which to initialize</param>
        /// <param name="httpClient">The HttpClient instance used to send requests (it should not be disposed by the caller)</param>
        public FoldersClient(NSwagClientConfig configuration, System.Net.Http.HttpClient httpClient) : base(configuration)
        {
            _httpClient = httpClient;
            _settings = new System.Lazy<Newtonsoft.Json.JsonSerializerSettings>(CreateSerializerSettings);
        }

        private Newtonsoft.Json.JsonSerializerSettings CreateSerializerSettings()
        {
            var settings = new Newtonsoft.Json.JsonSerializerSettings();
            UpdateJsonSerializerSettings(settings);
            return settings;
        }

        protected override Newtonsoft.Json.JsonSerializerSettings JsonSerializerSettings { get { return _settings.Value; } }
    }
}
