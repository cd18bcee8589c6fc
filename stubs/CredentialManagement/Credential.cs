// Stand-in for the CredentialManagement package (not served here): a Windows credential-store
// entry, handed on to Meziantou.Framework.Win32.CredentialManager. Runs on Windows only.
using Meziantou.Framework.Win32;

namespace CredentialManagement
{
    public enum CredentialType : uint
    {
        Generic = 1
    }

    public enum PersistanceType : uint
    {
        LocalComputer = 2
    }

    public class Credential : IDisposable
    {
        public string Target { get; set; } = string.Empty;
        public CredentialType Type { get; set; } = CredentialType.Generic;
        public string Username { get; set; } = string.Empty;
        public string Password { get; set; } = string.Empty;
        public PersistanceType PersistanceType { get; set; } = PersistanceType.LocalComputer;

        public Credential()
        {
        }

        public Credential(string username, string password, string target, CredentialType type)
        {
            Username = username;
            Password = password;
            Target = target;
            Type = type;
        }

        public bool Exists() => CredentialManager.ReadCredential(Target, Meziantou.Framework.Win32.CredentialType.Generic) != null;

        public bool Load()
        {
            var stored = CredentialManager.ReadCredential(Target, Meziantou.Framework.Win32.CredentialType.Generic);
            if (stored == null) return false;
            Username = stored.UserName ?? string.Empty;
            Password = stored.Password ?? string.Empty;
            return true;
        }

        public bool Save()
        {
            // Writes with Generic type and local-machine persistence whatever Type and
            // PersistanceType hold, and returns true once the write returns; the library's Save
            // uses those properties and returns the write's success.
            CredentialManager.WriteCredential(Target, Username, Password, CredentialPersistence.LocalMachine, Meziantou.Framework.Win32.CredentialType.Generic);
            return true;
        }

        public bool Delete() => CredentialManager.TryDeleteCredential(Target, Meziantou.Framework.Win32.CredentialType.Generic);

        public void Dispose()
        {
        }
    }
}
