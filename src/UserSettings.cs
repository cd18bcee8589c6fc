/*
 * Four user-scoped boolean preferences, each read and written through the ApplicationSettingsBase
 * indexer under its own property name, all reached through one shared Default instance.
 */
using System.Configuration;

namespace MelmeZo
{
    /// <summary>
    /// The user's stored preferences, kept per user by the .NET settings provider.
    /// </summary>
    internal sealed class UserSettings : ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized marks this same instance as thread-safe and returns it, which is why the
        /// cast back to UserSettings succeeds.
        /// </summary>
        public static UserSettings Default { get; } = (UserSettings)Synchronized(new UserSettings());

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool TermsOfServiceAccepted
        {
            // Until a value is set, the indexer yields the default text converted to bool; a set
            // value lasts beyond this run only once Save is called.
            get => (bool)this[nameof(TermsOfServiceAccepted)];
            set => this[nameof(TermsOfServiceAccepted)] = value;
        }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool SystemWifiManagement
        {
            get => (bool)this[nameof(SystemWifiManagement)];
            set => this[nameof(SystemWifiManagement)] = value;
        }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool ShowWifiNetworksOnEthernet
        {
            get => (bool)this[nameof(ShowWifiNetworksOnEthernet)];
            set => this[nameof(ShowWifiNetworksOnEthernet)] = value;
        }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool AllowConnectionInterruptionNotifications
        {
            get => (bool)this[nameof(AllowConnectionInterruptionNotifications)];
            set => this[nameof(AllowConnectionInterruptionNotifications)] = value;
        }
    }
}
