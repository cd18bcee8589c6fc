namespace MelmeZo.Flask.Config
{
    /// <summary>
    /// Where the device is reached. DeviceIP (host or host:port) starts from the environment
    /// variable DRARIDEX_DEVICE_IP, else the address the device gives itself on its USB network;
    /// the socket's network_configuration event replaces it when the device moves.
    /// </summary>
    public static class ApiPaths
    {
        public const string DefaultDeviceIP = "192.168.220.1";

        public static string DeviceIP { get; set; } =
            Environment.GetEnvironmentVariable("DRARIDEX_DEVICE_IP") is { Length: > 0 } ip ? ip : DefaultDeviceIP;

        public static string DeviceURI => "https://" + DeviceIP;
    }
}
