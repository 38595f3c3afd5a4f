/*
 * Wraps Windows registry reads, writes and deletes for the local-machine and current-user hives.
 * Each public method resolves the hive through GetKey, or through GetHive with an explicit 32-bit
 * view. On any exception inside its try block it traces the error and returns default(T), an empty
 * array or false instead of throwing. Typed reads go through GetValue. Writes pick the registry
 * value kind from T through GetValueKind.
 */
using System;
using System.Diagnostics;
using Microsoft.Win32;

namespace UiPath.Studio.Contracts
{
    public class RegistryService : IRegistryService
    {
        /// <summary>
        /// Returns default(T) when the hive is unknown, the subkey or value is missing, or the
        /// stored type differs; for example, a string stored where int is requested yields 0.
        /// </summary>
        public T Get<T>(RegistryType registryType, string key, string name)
        {
            try
            {
                var regKey = GetKey(registryType);
                return GetValue<T>(regKey, key, name);
            }
            catch (Exception e)
            {
                Trace.TraceError(e.ToString());
              
            }

            return default(T);
        }

        /// <summary>
        /// Opening with RegistryView.Registry32 reads the 32-bit view even in a 64-bit process, and
        /// this base key is disposed after the read.
        /// </summary>
        public T Get32View<T>(RegistryType registryType, string key, string name)
        {
            try
            {
                using (var regKey = RegistryKey.OpenBaseKey(GetHive(registryType), RegistryView.Registry32))
                {
                    return GetValue<T>(regKey, key, name);
                }
            }
            catch (Exception e)
            {
                Trace.TraceError(e.ToString());
            }

            return default(T);
        }

        public string[] GetSubKeyNames(RegistryType registryType, string keyName)
        {
            try
            {
                using (var key = GetKey(registryType).OpenSubKey(keyName))
                {
                    // A missing subkey gives a null key, which maps to an empty array rather than
                    // null.
                    return key?.GetSubKeyNames() ?? Array.Empty<string>();
                }
            }
            catch (Exception e)
            {
                Trace.TraceError(e.ToString());
            }

            return Array.Empty<string>();
        }

        public string[] GetValueNames(RegistryType registryType, string keyName)
        {
            try
            {
                using (var key = GetKey(registryType).OpenSubKey(keyName))
                {
                    return key?.GetValueNames() ?? Array.Empty<string>();
                }
            }
            catch (Exception e)
            {
                Trace.TraceError(e.ToString());
            }

            return Array.Empty<string>();
        }

        public bool Set<T>(RegistryType registryType, string key, string name, T value)
        {
            // GetValueKind runs outside the try block, so an unsupported T such as int[] throws
            // ArgumentException to the caller instead of returning false.
            var valueKind = GetValueKind(value);
            try
            {
                var regKey = GetKey(registryType);
                using (var subKey = regKey.CreateSubKey(key))
                {
                    subKey.SetValue(name, value, valueKind);
                }
                return true;
            }

            catch (Exception e)
            {
                Trace.TraceError(e.ToString());
                return false;
            }
        }

        public bool Delete(RegistryType registryType, string key, bool recursive)
        {
            try
            {
                var regKey = GetKey(registryType);
                if (recursive)
                {
                    // Passing false as throwOnMissingSubKey makes an absent key count as success.
                    // A non-recursive DeleteSubKey on a key with child keys throws, so Delete
                    // returns false.
                    regKey.DeleteSubKeyTree(key, false);
                }
                else
                {
                    regKey.DeleteSubKey(key, false);
                }

                return true;
            }

            catch (Exception e)
            {
                Trace.TraceError(e.ToString());
                return false;
            }
        }

        private T GetValue<T>(RegistryKey baseKey, string subkey, string name)
        {
            try
            {
                using (var key = baseKey.OpenSubKey(subkey))
                {
                    var value = key?.GetValue(name);
                    // The type test rejects null, meaning a missing key or value, and other
                    // runtime types; for example, a DWord read as long is boxed as int, so it
                    // yields 0.
                    if (value is T)
                    {
                        return (T)value;
                    }
                }
            }
            catch (Exception e)
            {
                Trace.TraceError(e.ToString());
            }

            return default(T);
        }

        private static RegistryValueKind GetValueKind<T>(T value)
        {
            // The choice uses the static type T, not the runtime value: int maps to DWord, long to
            // QWord, any other non-array type to String, byte[] to Binary and string[] to
            // MultiString.
            var type = typeof(T);

            if (type == typeof(int))
                return RegistryValueKind.DWord;
            if (type == typeof(long))
                return RegistryValueKind.QWord;
            if (!type.IsArray)
                return RegistryValueKind.String;
            if (type == typeof(byte[]))
                return RegistryValueKind.Binary;
            if (type == typeof(string[]))
                return RegistryValueKind.MultiString;

            throw new ArgumentException("Can not determine RegistryValueKind", nameof(value));
        }


        private static RegistryHive GetHive(RegistryType registryType)
        {
            switch (registryType)
            {
                case RegistryType.LocalMachine:
                    return RegistryHive.LocalMachine;

                case RegistryType.CurrentUser:
                    return RegistryHive.CurrentUser;

                default:
                    throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Returns the static root keys, which are not disposed here; other RegistryType values
        /// throw NotImplementedException, which each public caller catches.
        /// </summary>
        private static RegistryKey GetKey(RegistryType registryType)
        {
            switch (registryType)
            {
                case RegistryType.LocalMachine:
                    return Registry.LocalMachine;

                case RegistryType.CurrentUser:
                    return Registry.CurrentUser;

                default:
                    throw new NotImplementedException();
            }
        }
    }
}
