/*
 * Declares two nested, parameterless void delegate types and no members.
 */
namespace MelmeZo.Services
{
    public interface IUSBDeviceService
    {
        delegate void NewDeviceCallback();
        delegate void DeviceRemovedCallback();
    }
}
