/*
 * Exposes read-only, string-keyed indexing that returns Newtonsoft.Json JToken values.
 */
namespace UiPath.Studio.App.Wrappers;

using JToken = Newtonsoft.Json.Linq.JToken;

public interface IJObjectWrapper
{
    JToken this[string key] { get; }
}
