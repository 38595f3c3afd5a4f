/*
 * Serializable snapshot of an exception chain for sending across IPC. The constructor copies
 * message, stack, type name, faulted details and the original standard Error, recursing into inner
 * exceptions. Optionally it also stores the full exception as type-tagged JSON. The receiver
 * rebuilds a ChildWorkflowException chain with ToException. It can also get the original exception
 * through GetSerializedException, or a standard Error through GetStandardError, which is computed
 * lazily once.
 */
#nullable enable
using System;
using System.Linq;

using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

using UiPath.Activities.Contracts;
using UiPath.ErrorInfo;
using UiPath.Shared;

namespace UiPath.Service.Api;

public sealed class SerializedError
{
    /// <summary>
    /// Private fields marked JsonProperty still travel with the JSON, so the receiver gets them
    /// back.
    /// </summary>
    [JsonProperty] private readonly string? _serializedException;
    [JsonProperty] private readonly Error? _originalStdError;
    /// <summary>
    /// Not serialized; both constructors create it, so it is never null after construction or
    /// deserialization.
    /// </summary>
    private readonly Lazy<Error> _stdErrorLazy;

    public string Message { get; init; }
    public string? StackTrace { get; init; }
    public FaultedDetails FaultedDetails { get; init; }
    public string Type { get; init; }
    public SerializedError? InnerError { get; init; }

    public Error GetStandardError() => _stdErrorLazy.Value;

    [JsonConstructor]
    private SerializedError() => _stdErrorLazy = new(GetStdError);

    public SerializedError(Exception exception, bool serializeException = false)
    {
        Message = exception.Message;
        // Falls back to the innermost exception's trace when the outer exception has none.
        StackTrace = exception.SafeStackTrace() ?? exception.GetBaseException().SafeStackTrace();
        Type = GetExceptionType(exception);
        // Inner errors are built with serializeException false, so only the outermost level can
        // carry the full exception JSON.
        InnerError = exception.InnerException == null ? null : new SerializedError(exception.InnerException);
        FaultedDetails = FaultedDetailsExtensions.GetFaultedDetails(exception);

        if (serializeException)
        {
            try
            {
                // If serialization fails, the error is traced and the field stays null;
                // GetSerializedException then falls back to ToException.
                _serializedException = JsonParser.SerializeObject(exception, TypeNameHandling.All);
            }
            catch (Exception ex)
            {
                ex.Trace();
            }
        }

        _originalStdError = exception.ErrorWithoutExceptionInfo();
        _stdErrorLazy = new(GetStdError);
    }

    /// <summary>
    /// Without an original Error, builds one from "Robot" and Message. Otherwise it keeps the
    /// original and puts its Detail, a blank line, then ToString() text in Detail.
    /// </summary>
    private Error GetStdError()
    {
        var error = _originalStdError;
        var detail = ToString();

        if (error == null)
            return new("Robot", Message) { Detail = detail };

        if (error.Detail is not null)
            detail = error.Detail + Environment.NewLine + Environment.NewLine + detail;

        return error with { Detail = detail };
    }

    public ChildWorkflowException ToException()
    {
        // Recursion through InnerError rebuilds the whole chain, innermost first.
        var childWorkflowException = new ChildWorkflowException(Message, InnerError?.ToException(), Type, StackTrace);
        childWorkflowException.SetFaultedDetails(FaultedDetails);
        if (_originalStdError != null)
            childWorkflowException.WithError(_originalStdError);
        return childWorkflowException;
    }

    public override string ToString()
    {
        // Prefixes the workflow stack trace when FaultedDetails has one. Each call builds a fresh
        // exception chain to format.
        return FaultedDetails?.WorkflowExceptionStackTrace is not null
            ? $"{FaultedDetails.WorkflowExceptionStackTrace}{Environment.NewLine}{ToException()}"
            : $"{ToException()}";
    }

    /// <summary>
    /// Keeps the type name carried by a ChildWorkflowException, so repeated round trips report the
    /// first type, not ChildWorkflowException.
    /// </summary>
    private static string GetExceptionType(Exception exception) => (exception as ChildWorkflowException)?.Type ?? exception.GetType().FullName;

    /// <summary>
    /// Converts by a JSON round trip, so only members whose names match the IPC Error type are
    /// carried over.
    /// </summary>
    public UiPath.Ipc.Error ToIpcError() => JsonParser.DeserializeObject<UiPath.Ipc.Error>(JsonParser.SerializeObject(this));

    public Exception GetSerializedException()
    {
        if (_serializedException != null)
        {
            try
            {
                // Deserialization honours embedded type names, but only types the binder accepts.
                // A rejected type throws, is caught below, and the method falls back to
                // ToException.
                return JsonConvert.DeserializeObject<Exception>(_serializedException, new JsonSerializerSettings
                {
                    TypeNameHandling = TypeNameHandling.All,
                    SerializationBinder = new ExceptionTypesBinder()
                })!;
            }
            catch (Exception ex)
            {
                ex.Trace();
            }
        }

        return ToException();
    }

    private sealed class ExceptionTypesBinder : DefaultSerializationBinder
    {
        private static readonly Type ExceptionDataType = new Exception().Data.GetType();

        public override Type BindToType(string? assemblyName, string typeName)
        {
            var type = base.BindToType(assemblyName, typeName);
            // Arrays are judged by their element type.
            var checkedType = type.IsArray ? type.GetElementType()! : type;
            // Accepts Exception-derived types, the runtime type of Exception.Data and
            // FaultedDetails; any other type throws JsonSerializationException.
            return typeof(Exception).IsAssignableFrom(checkedType) || checkedType == ExceptionDataType || checkedType == typeof(FaultedDetails)
                ? type
                : throw new JsonSerializationException($"Type {typeName} is not allowed.");
        }
    }
}
