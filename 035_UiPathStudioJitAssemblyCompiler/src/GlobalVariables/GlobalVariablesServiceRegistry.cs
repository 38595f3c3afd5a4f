/*
 * Registers the C# compiler as the single shared instance resolved for the base
 * GlobalVariablesCompiler type.
 */
using UiPath.Studio.Contracts;

namespace UiPath.Studio.JitAssemblyCompiler.GlobalVariables
{
    public static class GlobalVariablesServiceRegistry
    {
        public static void Register(IServiceLocator serviceLocator)
        {
            serviceLocator.RegisterType<GlobalVariablesCompiler, CSharpGlobalVariablesCompiler>(RegistrationType.Singleton);
        }
    }
}
