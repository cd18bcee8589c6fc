/*
 * Exposes four stored user preferences as static flags. Reading returns the value held by
 * UserSettings.Default, and every assignment calls Save at once, so no caller needs a separate
 * save step.
 */
namespace MelmeZo.Helpers;

public static class UserSettingsHelper {
    public static bool TermsOfServiceAccepted {
        get {
            return UserSettings.Default.TermsOfServiceAccepted;
        } set {
            UserSettings.Default.TermsOfServiceAccepted = value;
            // Because each setter saves, changing several flags saves the settings once per flag.
            UserSettings.Default.Save();
        }
    }

    public static bool SystemWifiManagement {
        get {
            return UserSettings.Default.SystemWifiManagement;
        }
        set {
            UserSettings.Default.SystemWifiManagement = value;
            UserSettings.Default.Save();
        }
    }

    public static bool ShowWifiNetworksOnEthernet {
        get {
            return UserSettings.Default.ShowWifiNetworksOnEthernet;
        }
        set {
            UserSettings.Default.ShowWifiNetworksOnEthernet = value;
            UserSettings.Default.Save();
        }
    }

    public static bool AllowConnectionInterruptionNotifications {
        get {
            return UserSettings.Default.AllowConnectionInterruptionNotifications;
        }
        set {
            UserSettings.Default.AllowConnectionInterruptionNotifications = value;
            UserSettings.Default.Save();
        }
    }
}
