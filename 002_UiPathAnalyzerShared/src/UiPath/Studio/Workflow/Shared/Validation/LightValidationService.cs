/*
 * Validates a DynamicActivity with the workflow validation services and returns its errors and
 * warnings as ErrorSource objects tied to the file path. GetErrors and GetErrorsAsync both run
 * TryGetErrors inside a newly built MetadataUtils wrapper. Any exception that escapes the wrapper
 * becomes one extra ErrorSource, so callers get a collection instead of an exception. The lazy
 * error source factory is resolved only when the first ErrorSource is built.
 */
using System;
using System.Activities;
using System.Activities.Validation;
using ValidationSettings = System.Activities.Validation.ValidationSettings;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Xaml;
using UiPath.Shared;
using UiPath.Shared.Extensions;
using UiPath.Studio.Contracts;
using UiPath.Studio.Workflow.Shared.Interfaces;
using UiPath.Studio.Workflow.Shared.Services;
using UiPath.Studio.Workflow.Shared.Utilities;

namespace UiPath.Studio.Workflow.Shared.Validation;

public sealed class LightValidationService : ILightValidationService
{
    private readonly Lazy<IErrorSourceFactoryService> _errorSourceFactory;

    public LightValidationService(Lazy<IErrorSourceFactoryService> errorSourceFactory)
    {
        _errorSourceFactory = errorSourceFactory;
    }

    /// <summary>
    /// TryGetErrors fills its own list and hands it over only after it returns, so a validation
    /// that throws midway adds none of its partial results; an exception that escapes the wrapper
    /// is then added as a single ErrorSource.
    /// </summary>
    public IReadOnlyCollection<ErrorSource> GetErrors(DynamicActivity dynamicActivity, string filePath, Func<AssemblyName, Assembly> missingAssemblyResolver)
    {
        var errorSouces = new List<ErrorSource>();

        try
        {
            CreateMetadataUtils().ExecuteWithMetadataStoreExceptionRetry(() =>
                {
                    errorSouces.AddRange(TryGetErrors(dynamicActivity, filePath, missingAssemblyResolver));
                }
            );
        }
        catch (Exception ex)
        {
            errorSouces.Add(TryGetErrorFromException(ex, filePath));
        }

        return errorSouces;
    }

    /// <summary>
    /// Follows the same flow as GetErrors but awaits the async form of the wrapper.
    /// </summary>
    public async Task<IReadOnlyCollection<ErrorSource>> GetErrorsAsync(DynamicActivity dynamicActivity, string filePath, Func<AssemblyName, Assembly> missingAssemblyResolver)
    {
        var errorSouces = new List<ErrorSource>();

        try
        {
            await CreateMetadataUtils().ExecuteWithMetadataStoreExceptionRetryAsync(() =>
                {
                    errorSouces.AddRange(TryGetErrors(dynamicActivity, filePath, missingAssemblyResolver));
                }
            );
        }
        catch (Exception ex)
        {
            errorSouces.Add(TryGetErrorFromException(ex, filePath));
        }

        return errorSouces;
    }

    private IEnumerable<ErrorSource> TryGetErrors(DynamicActivity dynamicActivity, string filePath, Func<AssemblyName, Assembly> missingAssemblyResolver)
    {
        var errorSouces = new List<ErrorSource>();

        // Uses the caller's resolver for assemblies that cannot be loaded, skips the root
        // configuration check and does not force the expression cache.
        var resultsRoot = ActivityValidationServices.Validate(dynamicActivity, new ValidationSettings
        {
            SkipValidatingRootConfiguration = true,
            ForceExpressionCache = false,
            MissingAssemblyResolver = missingAssemblyResolver
        });

        // Errors are added before warnings, and each goes through the same factory with the file
        // path; an activity with 2 errors and 1 warning yields 3 entries in that order.
        errorSouces.AddRange(resultsRoot.Errors.Select(err => _errorSourceFactory.Value.CreateErrorSource(err, filePath)));
        errorSouces.AddRange(resultsRoot.Warnings.Select(err => _errorSourceFactory.Value.CreateErrorSource(err, filePath)));

        return errorSouces;

    }

    private ErrorSource TryGetErrorFromException(Exception ex, string filePath)
    {
        // Unwraps only one level: it takes the direct InnerException if there is one, else ex
        // itself, so for an exception that wraps one wrapping a third, the middle one is used. The
        // chosen exception is traced before conversion.
        var innermostException = ex.InnerException ?? ex;
        innermostException.Trace();
        return _errorSourceFactory.Value.CreateErrorSource(innermostException, filePath);
    }

    private MetadataUtils CreateMetadataUtils()
    {
        // Named, not typeof: System.Xaml comes with the desktop runtime; where that is missing, no XAML writer error can occur.
        var xamlObjectWriterException = Type.GetType($"System.Xaml.{nameof(XamlObjectWriterException)}, System.Xaml");
        // A new instance is built on every call; when the named lookup returns null, the Where
        // leaves an empty type list rather than one that holds null.
        return new MetadataUtils(new MemoryWatchdog(new DeviceMemoryInfo()), new[] { xamlObjectWriterException }.Where(t => t != null));
    }
}
