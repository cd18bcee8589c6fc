namespace MelmeZo.Events
{
    /// <summary>
    /// Names the part of the device context that changed; listeners re-read that part.
    /// </summary>
    public enum StateUpdate
    {
        AllUsers,
        BlockedIP,
        CurrentConnection,
        DeviceConfiguration,
        DeviceState,
        KnownNetworks,
        License,
        Networks,
        NetworkWarnings,
        UploadLogs,
        User,
        WifiAdapterStatus,
        WifiStatus
    }
}
