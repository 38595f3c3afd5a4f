/*
 * Reads an environment variable by name through a replaceable interface.
 */
namespace UiPath.Service.Api.Configuration;
public interface IEnvironment
{
    string GetEnvironmentVariable(string name);
}
