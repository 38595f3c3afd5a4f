/*
 * Registry hives with explicit numbers: LocalMachine 0, CurrentUser 1, ClassesRoot 2.
 */
using Microsoft.Win32;

namespace UiPath.Studio.Contracts
{
    public enum RegistryType
    {
        LocalMachine = 0,
        CurrentUser = 1,
        ClassesRoot = 2
    }
}
