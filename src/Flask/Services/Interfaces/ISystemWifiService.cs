/*
 * One awaitable, parameterless operation, DisableSystemWifi, that returns no value.
 */
namespace MelmeZo.Flask.Services.Interfaces
{
    public interface ISystemWifiService
    {
        Task DisableSystemWifi();
    }
}
