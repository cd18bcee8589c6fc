namespace MelmeZo.Models.Network
{
    public enum NetworkWarningSeverity
    {
        Info,
        Low,
        High
    }

    /// <summary>
    /// A problem with the current network, listed in the menu. Severities above Low also notify.
    /// </summary>
    public class NetworkWarning
    {
        public static NetworkWarning NoInternetAccess = new NetworkWarning
        {
            Title = "No Internet Access",
            Description = "The network you're connected to has no internet access.",
            Severity = NetworkWarningSeverity.High
        };

        public string Title { get; set; } = string.Empty;
        public string Description { get; set; } = string.Empty;
        public NetworkWarningSeverity Severity { get; set; }
    }
}
