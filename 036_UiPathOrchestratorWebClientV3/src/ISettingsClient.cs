namespace UiPath.Orchestrator.Web.ClientV3
{
    using System = global::System;
    using Microsoft.Rest;
    
    
    [System.CodeDom.Compiler.GeneratedCode("NSwag", "14.0.2.0 (NJsonSchema v11.0.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public interface ISettingsClient
    {
        /// <summary>
        /// List settings
        /// </summary>
        /// <returns>Request has been executed successfully.</returns>
        /// <exception cref="UiPath.Orchestrator.Web.ClientV3.Client.ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<HttpOperationResponse<ODataValueOfIEnumerableOfSettingsDto>> GetAsync(string api_version = null, string select = null, string expand = null, string filter = null, string orderby = null, System.Nullable<int> top = null, System.Nullable<int> skip = null, System.Nullable<bool> count = null, System.Threading.CancellationToken cancellationToken = default);
    
        /// <summary>
        /// Get settings by key
        /// </summary>
        /// <returns>Request has been executed successfully.</returns>
        /// <exception cref="UiPath.Orchestrator.Web.ClientV3.Client.ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<HttpOperationResponse<ODataValueOfString>> GetByIdAsync(string key, string api_version = null, string select = null, string expand = null, System.Threading.CancellationToken cancellationToken = default);
    
        /// <summary>
        /// Update Setting
        /// </summary>
        /// <returns>The setting has been updated</returns>
        /// <exception cref="UiPath.Orchestrator.Web.ClientV3.Client.ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<HttpOperationResponse<SettingsDto>> PutAsync(string key, SettingsDto updatedSetting = null, string api_version = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Bulk update Setting
        /// </summary>
        /// <returns>The setting has been updated</returns>
        /// <exception cref="UiPath.Orchestrator.Web.ClientV3.Client.ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<HttpOperationResponse> UpdateBulkAsync(SettingsUpdateBulkRequest updateBulkParameters = null, string api_version = null, string select = null, string expand = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Bulk delete Setting
        /// </summary>
        /// <returns>The setting has been deleted</returns>
        /// <exception cref="UiPath.Orchestrator.Web.ClientV3.Client.ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<HttpOperationResponse> DeleteBulkAsync(SettingsDeleteBulkRequest deleteBulkRequest = null, string api_version = null, string select = null, string expand = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Updates or inserts the value of the specified setting for the current user.
        /// </summary>
        /// <returns>Request has been executed successfully.</returns>
        /// <exception cref="UiPath.Orchestrator.Web.ClientV3.Client.ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<HttpOperationResponse<SettingsDto>> UpdateUserSettingAsync(UpdateUserSettingRequest settingsParameter = null, string api_version = null, string select = null, string expand = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Gets the services settings
        /// </summary>
        /// <returns>Request has been executed successfully.</returns>
        /// <exception cref="UiPath.Orchestrator.Web.ClientV3.Client.ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<HttpOperationResponse<ResponseDictionaryDto>> GetServicesSettingsAsync(string api_version = null, string select = null, string expand = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Gets the SPA settings
        /// </summary>
        /// <returns>Request has been executed successfully.</returns>
        /// <exception cref="UiPath.Orchestrator.Web.ClientV3.Client.ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<HttpOperationResponse<ResponseDictionaryDto>> GetWebSettingsAsync(string api_version = null, string select = null, string expand = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Get the authentication settings
        /// </summary>
        /// <returns>Request has been executed successfully.</returns>
        /// <exception cref="UiPath.Orchestrator.Web.ClientV3.Client.ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<HttpOperationResponse<ResponseDictionaryDto>> GetAuthenticationSettingsAsync(string api_version = null, string select = null, string expand = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Gets the activity settings
        /// </summary>
        /// <returns>Request has been executed successfully.</returns>
        /// <exception cref="UiPath.Orchestrator.Web.ClientV3.Client.ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<HttpOperationResponse<ActivitySettingsDto>> GetActivitySettingsAsync(string api_version = null, string select = null, string expand = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Gets the assistant settings.
        /// </summary>
        /// <returns>Request has been executed successfully.</returns>
        /// <exception cref="UiPath.Orchestrator.Web.ClientV3.Client.ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<HttpOperationResponse<AssistantSettingsDto>> GetAssistantSettingsAsync(string api_version = null, string select = null, string expand = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Gets the execution settings with their configuration.
        /// </summary>
        /// <returns>Request has been executed successfully.</returns>
        /// <exception cref="UiPath.Orchestrator.Web.ClientV3.Client.ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<HttpOperationResponse<ExecutionSettingsConfiguration>> GetExecutionSettingsConfigurationAsync(int scope, string api_version = null, string select = null, string expand = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Get the configuration entries of a store type
        /// </summary>
        /// <returns>Request has been executed successfully.</returns>
        /// <exception cref="UiPath.Orchestrator.Web.ClientV3.Client.ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<HttpOperationResponse<ODataValueOfIEnumerableOfConfigurationEntry>> GetSecureStoreConfigurationAsync(string storeTypeName, System.Nullable<long> proxyId = null, string api_version = null, string select = null, string expand = null, string filter = null, string orderby = null, System.Nullable<bool> count = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Get the current connection string
        /// </summary>
        /// <returns>Request has been executed successfully.</returns>
        /// <exception cref="UiPath.Orchestrator.Web.ClientV3.Client.ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<HttpOperationResponse<ODataValueOfString>> GetConnectionStringAsync(string api_version = null, string select = null, string expand = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Upload license 
        /// </summary>
        /// <returns>License successfully uploaded</returns>
        /// <exception cref="UiPath.Orchestrator.Web.ClientV3.Client.ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<HttpOperationResponse> UploadLicenseAsync(string api_version = null, string select = null, string expand = null, FileParameter file = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Activate license (online)
        /// </summary>
        /// <returns>License successfully activated</returns>
        /// <exception cref="UiPath.Orchestrator.Web.ClientV3.Client.ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<HttpOperationResponse> ActivateLicenseOnlineAsync(LicenseRequest activateLicenseParameters = null, string api_version = null, string select = null, string expand = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Activate license (offline)
        /// </summary>
        /// <returns>License successfully activated</returns>
        /// <exception cref="UiPath.Orchestrator.Web.ClientV3.Client.ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<HttpOperationResponse> ActivateLicenseOfflineAsync(string api_version = null, string select = null, string expand = null, FileParameter file = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Generate the license offline file
        /// </summary>
        /// <returns>License response file</returns>
        /// <exception cref="UiPath.Orchestrator.Web.ClientV3.Client.ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<HttpOperationResponse<ODataValueOfString>> GetLicenseOfflineAsync(LicenseRequest activateLicenseParameters = null, string api_version = null, string select = null, string expand = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Update license (online)
        /// </summary>
        /// <returns>License successfully updated</returns>
        /// <exception cref="UiPath.Orchestrator.Web.ClientV3.Client.ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<HttpOperationResponse> UpdateLicenseOnlineAsync(string api_version = null, string select = null, string expand = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Deactivate license (online)
        /// </summary>
        /// <returns>License successfully deactivated</returns>
        /// <exception cref="UiPath.Orchestrator.Web.ClientV3.Client.ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<HttpOperationResponse> DeactivateLicenseOnlineAsync(string api_version = null, string select = null, string expand = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Generate the license offline file
        /// </summary>
        /// <returns>License response file</returns>
        /// <exception cref="UiPath.Orchestrator.Web.ClientV3.Client.ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<HttpOperationResponse<ODataValueOfString>> GetDeactivateLicenseOfflineAsync(string api_version = null, string select = null, string expand = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Delete the uploaded license.
        /// </summary>
        /// <returns>License successfully deleted</returns>
        /// <exception cref="UiPath.Orchestrator.Web.ClientV3.Client.ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<HttpOperationResponse> DeleteLicenseAsync(string api_version = null, string select = null, string expand = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Get License
        /// </summary>
        /// <returns>Request has been executed successfully.</returns>
        /// <exception cref="UiPath.Orchestrator.Web.ClientV3.Client.ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<HttpOperationResponse<LicenseDto>> GetLicenseAsync(string api_version = null, string select = null, string expand = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Gets the list of time zones
        /// </summary>
        /// <returns>Request has been executed successfully.</returns>
        /// <exception cref="UiPath.Orchestrator.Web.ClientV3.Client.ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<HttpOperationResponse<ListResultDtoOfNameValueDto>> GetTimezonesAsync(string api_version = null, string select = null, string expand = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Gets the list of languages
        /// </summary>
        /// <returns>Request has been executed successfully.</returns>
        /// <exception cref="UiPath.Orchestrator.Web.ClientV3.Client.ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<HttpOperationResponse<ListResultDtoOfLanguageInfo>> GetLanguagesAsync(string api_version = null, string select = null, string expand = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Gets calendar settings
        /// </summary>
        /// <returns>Request has been executed successfully.</returns>
        /// <exception cref="UiPath.Orchestrator.Web.ClientV3.Client.ApiException">A server side error occurred.</exception>
        [System.Obsolete]
        System.Threading.Tasks.Task<HttpOperationResponse<CalendarDto>> GetCalendarAsync(string api_version = null, string select = null, string expand = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Sets calendar settings
        /// </summary>
        /// <returns>Calendar settings were saved</returns>
        /// <exception cref="UiPath.Orchestrator.Web.ClientV3.Client.ApiException">A server side error occurred.</exception>
        [System.Obsolete]
        System.Threading.Tasks.Task<HttpOperationResponse> SetCalendarAsync(CalendarDto calendar = null, string api_version = null, string select = null, string expand = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Verifies smtp settings
        /// </summary>
        /// <returns>Verification was completed</returns>
        /// <exception cref="UiPath.Orchestrator.Web.ClientV3.Client.ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<HttpOperationResponse> VerifySmtpSettingAsync(VerifySmtpSettingRequest smtpParameters = null, string api_version = null, string select = null, string expand = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Gets storage settings
        /// </summary>
        /// <returns>Request has been executed successfully.</returns>
        /// <exception cref="UiPath.Orchestrator.Web.ClientV3.Client.ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<HttpOperationResponse<StorageSettingsDto>> GetStorageAsync(string api_version = null, string select = null, string expand = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Sets storage settings
        /// </summary>
        /// <returns>Storage settings were saved</returns>
        /// <exception cref="UiPath.Orchestrator.Web.ClientV3.Client.ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<HttpOperationResponse> SetStorageAsync(StorageSettingsDto settings = null, string api_version = null, string select = null, string expand = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Resets storage settings
        /// </summary>
        /// <returns>Storage settings were reset</returns>
        /// <exception cref="UiPath.Orchestrator.Web.ClientV3.Client.ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<HttpOperationResponse> ResetStorageAsync(string api_version = null, string select = null, string expand = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Verifies storage settings
        /// </summary>
        /// <returns>Verification was completed</returns>
        /// <exception cref="UiPath.Orchestrator.Web.ClientV3.Client.ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<HttpOperationResponse> VerifyStorageAsync(StorageSettingsDto settings = null, string api_version = null, string select = null, string expand = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Returns the update settings for the shell and for this Orchestrator instance.
        /// </summary>
        /// <returns>Request has been executed successfully.</returns>
        /// <exception cref="UiPath.Orchestrator.Web.ClientV3.Client.ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<HttpOperationResponse<UpdateSettingsDto>> GetUpdateSettingsAsync(string api_version = null, string select = null, string expand = null, System.Threading.CancellationToken cancellationToken = default);
    }
}
