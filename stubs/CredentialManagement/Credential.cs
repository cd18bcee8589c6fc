// Stand-in for the CredentialManagement package (not served here): a Windows credential-store
// entry, handed on to Meziantou.Framework.Win32.CredentialManager. Runs on Windows only.
using Meziantou.Framework.Win32;

namespace CredentialManagement
{
    public enum CredentialType : uint
    {
        None = 0,
        Generic = 1,
        DomainPassword = 2,
        DomainCertificate = 3,
        DomainVisiblePassword = 4
    }

    public enum PersistanceType : uint
    {
        Session = 1,
        LocalComputer = 2,
        Enterprise = 3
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
            var persistence = PersistanceType switch
            {
                PersistanceType.Session => CredentialPersistence.Session,
                PersistanceType.Enterprise => CredentialPersistence.Enterprise,
                _ => CredentialPersistence.LocalMachine
            };
            CredentialManager.WriteCredential(Target, Username, Password, persistence, Meziantou.Framework.Win32.CredentialType.Generic);
            return true;
        }

        public bool Delete() => CredentialManager.TryDeleteCredential(Target, Meziantou.Framework.Win32.CredentialType.Generic);

        public void Dispose()
        {
        }
    }
}
