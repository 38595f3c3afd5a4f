/*
 * Disposable registry key abstraction with subkey creation, opening and enumeration, plus value
 * access typed by Microsoft.Win32.RegistryValueKind.
 */
using System;
using Microsoft.Win32;

namespace UiPath.Studio.Contracts
{
    public interface IRegistryKey : IDisposable
    {
        /// <summary>
        /// Takes the destination key as its argument; the source is this key.
        /// </summary>
        void CopyTo(IRegistryKey dst);
        IRegistryKey CreateSubKey(string subkey);
        IRegistryKey CreateSubKey(string subkey, bool writable);
        string[] GetSubKeyNames();
        object GetValue(string name);
        RegistryValueKind GetValueKind(string name);
        string[] GetValueNames();
        IRegistryKey OpenSubKey(string name);
        IRegistryKey OpenSubKey(string name, bool writable);
        void SetValue(string name, object value);
        void SetValue(string name, object value, RegistryValueKind valueKind);
    }
}
