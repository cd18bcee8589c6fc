namespace MelmeZo.Models.Network
{
    public enum SecureLobbyStateEnum
    {
        Unknown,
        Inactive,
        Pending,
        Active,
        Error
    }

    /// <summary>
    /// Reads the device's secure lobby state and decides how the menu shows it.
    /// </summary>
    public static class SecureLobbyStateHelper
    {
        public static SecureLobbyStateEnum ToSecureLobbyState(string? state)
        {
            return state?.ToLowerInvariant() switch
            {
                "inactive" => SecureLobbyStateEnum.Inactive,
                "pending" => SecureLobbyStateEnum.Pending,
                "active" => SecureLobbyStateEnum.Active,
                "error" => SecureLobbyStateEnum.Error,
                _ => SecureLobbyStateEnum.Unknown
            };
        }

        public static bool ShouldDisplay(SecureLobbyStateEnum state)
        {
            return state == SecureLobbyStateEnum.Pending || state == SecureLobbyStateEnum.Active || state == SecureLobbyStateEnum.Error;
        }

        public static bool ShouldNotify(SecureLobbyStateEnum state)
        {
            return state == SecureLobbyStateEnum.Active || state == SecureLobbyStateEnum.Error;
        }

        public static string GetName(SecureLobbyStateEnum state)
        {
            return state.ToString();
        }

        /// <summary>
        /// The key of the Brush resource (App.xaml) the lobby card is drawn with.
        /// </summary>
        public static string GetColourResourceName(SecureLobbyStateEnum state)
        {
            return "SecureLobby" + state + "Brush";
        }
    }
}
