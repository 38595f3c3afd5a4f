// Stand-in for the CredentialManagement library (the system credential store). Credentials are
// kept by target name: for the session in memory, otherwise in a file in the user's local
// application data that only the user can read (Environment variable CREDENTIALMANAGEMENT_STORE
// names another file).
using System.Runtime.InteropServices;
using System.Security;
using System.Text.Json;

namespace CredentialManagement
{
    public enum CredentialType
    {
        Generic = 1,
        DomainPassword = 2
    }

    public enum PersistanceType
    {
        Session = 1,
        LocalComputer = 2,
        Enterprise = 3
    }

    public sealed class Credential : IDisposable
    {
        private static readonly object Sync = new object();
        private static readonly Dictionary<string, Entry> Session = new Dictionary<string, Entry>();

        public string Target { get; set; }
        public string Username { get; set; }
        public SecureString SecurePassword { get; set; }
        public string Description { get; set; }
        public CredentialType Type { get; set; } = CredentialType.Generic;
        public PersistanceType PersistanceType { get; set; } = PersistanceType.Session;

        public bool Save()
        {
            var entry = new Entry
            {
                Username = Username,
                Password = SecurePassword == null ? null : ToPlain(SecurePassword),
                Description = Description,
                Type = Type
            };
            lock (Sync)
            {
                var stored = Read();
                stored.Remove(Target);
                Session.Remove(Target);
                // The real library calls Windows Credential Manager, which keeps credentials in
                // the system store, while this stub writes them, password included, as plain JSON
                // text to the store file. Session entries live only in this process's memory here,
                // not for the whole logon session as in Windows.
                if (PersistanceType == PersistanceType.Session)
                {
                    Session[Target] = entry;
                }
                else
                {
                    // LocalComputer and Enterprise entries land in the same file here, whereas
                    // Windows roams Enterprise credentials with the user's profile.
                    stored[Target] = entry;
                }

                Write(stored);
            }

            return true;
        }

        public bool Load()
        {
            Entry entry;
            lock (Sync)
            {
                if (!Session.TryGetValue(Target, out entry) && !Read().TryGetValue(Target, out entry))
                {
                    return false;
                }
            }

            Username = entry.Username;
            SecurePassword = entry.Password == null ? null : ToSecure(entry.Password);
            Description = entry.Description;
            Type = entry.Type;
            return true;
        }

        public bool Delete()
        {
            lock (Sync)
            {
                var stored = Read();
                var removed = stored.Remove(Target) | Session.Remove(Target);
                if (removed)
                {
                    Write(stored);
                }

                return removed;
            }
        }

        /// <summary>Nothing is held open; the password handed out stays with whoever read it.</summary>
        public void Dispose()
        {
        }

        private static string StorePath =>
            Environment.GetEnvironmentVariable("CREDENTIALMANAGEMENT_STORE") is { Length: > 0 } path
                ? path
                : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "CredentialManagement", "credentials.json");

        private static Dictionary<string, Entry> Read() =>
            File.Exists(StorePath)
                ? JsonSerializer.Deserialize<Dictionary<string, Entry>>(File.ReadAllText(StorePath)) ?? new Dictionary<string, Entry>()
                : new Dictionary<string, Entry>();

        private static void Write(Dictionary<string, Entry> stored)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(StorePath));
            if (!File.Exists(StorePath))
            {
                using (File.Create(StorePath)) { }
                if (!OperatingSystem.IsWindows())
                {
                    File.SetUnixFileMode(StorePath, UnixFileMode.UserRead | UnixFileMode.UserWrite);
                }
            }

            File.WriteAllText(StorePath, JsonSerializer.Serialize(stored));
        }

        private static string ToPlain(SecureString secure)
        {
            var pointer = Marshal.SecureStringToGlobalAllocUnicode(secure);
            try
            {
                return Marshal.PtrToStringUni(pointer);
            }
            finally
            {
                Marshal.ZeroFreeGlobalAllocUnicode(pointer);
            }
        }

        private static SecureString ToSecure(string plain)
        {
            var secure = new SecureString();
            foreach (var c in plain)
            {
                secure.AppendChar(c);
            }

            secure.MakeReadOnly();
            return secure;
        }

        private sealed class Entry
        {
            public string Username { get; set; }
            public string Password { get; set; }
            public string Description { get; set; }
            public CredentialType Type { get; set; }
        }
    }
}
