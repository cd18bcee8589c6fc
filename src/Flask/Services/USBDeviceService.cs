/*
 * Detects a USB-attached device by listing Win32_PNPEntity objects through WMI, and watches
 * Win32_DeviceChangeEvent so arrivals and removals trigger a rescan. The constructor builds the
 * query, attaches the handler and only then starts the watcher. On an arrival or removal event,
 * onEventArrived looks for any entity whose name contains "UsbNcm" and, guided by
 * deviceContextService.IsDeviceConnected, calls the connect or disconnect method. DevicePresent is
 * the shared state: the connect method notifies only when it goes from false to true, and the
 * disconnect method clears it. The finalizer detaches the handler and stops the watcher.
 */
using System;
using System.Management;
using MelmeZo.Services;
using Serilog;

namespace MelmeZo.Flask.Services
{
    /// <summary>
    /// Service that checks and monitors for the presence of a Draridex device attached via USB.
    /// </summary>
    class USBDeviceService : IUSBDeviceService
    {
        /// <summary>
        /// Gives both the connected state that onEventArrived checks and the NotificationEvent that
        /// the connect method uses to tell the user.
        /// </summary>
        private readonly IDeviceContextService deviceContextService;
        private readonly ManagementEventWatcher watcher;
        private readonly WqlEventQuery wqlEventQuery;
        private readonly EventArrivedEventHandler arrivedEventHandler;

        public IUSBDeviceService.NewDeviceCallback NewDeviceMessage { get; set; } = null;
        public IUSBDeviceService.DeviceRemovedCallback DeviceRemovedMessage { get; set; }
        /// <summary>
        /// Starts from the check at construction, is set by DRARIDEXDeviceConnected and cleared by
        /// DRARIDEXDeviceDisconnected, so the user notice fires once for each absent-to-present
        /// change.
        /// </summary>
        public bool DevicePresent { get; set; } = false;

        public USBDeviceService(IDeviceContextService deviceContextService)
        {
            this.deviceContextService = deviceContextService;

            DevicePresent = CheckIfPresent();

            wqlEventQuery = new WqlEventQuery("SELECT * FROM Win32_DeviceChangeEvent");
            // Adds a one-second WITHIN clause to the WQL query, which sets how often WMI checks
            // for change events.
            wqlEventQuery.WithinInterval = TimeSpan.FromSeconds(1);

            watcher = new ManagementEventWatcher(wqlEventQuery);

            // Keeping the delegate in a field lets the finalizer remove the same instance that was
            // added here.
            arrivedEventHandler = new EventArrivedEventHandler(onEventArrived);
            watcher.EventArrived += arrivedEventHandler;

            NewDeviceMessage = DRARIDEXDeviceConnected;
            DeviceRemovedMessage = DRARIDEXDeviceDisconnected;

            // The handler is attached before Start, so the first delivered event already reaches
            // onEventArrived.
            watcher.Start();
        }

        ~USBDeviceService()
        {
            watcher.EventArrived -= arrivedEventHandler;
            watcher.Stop();
        }

        private void onEventArrived(object sender, EventArrivedEventArgs e)
        {
            // EventType = 2 is a device arrival event
            // EventType = 3 is the type for device removal
            int eventType = int.Parse(e.NewEvent.GetPropertyValue("EventType")?.ToString() ?? "0");
            if (eventType == 2 || eventType == 3)
            {
                try
                {
                    // The change event does not say which device changed, so every PnP entity is
                    // listed again and matched by name.
                    using ManagementObjectSearcher searcher = new ManagementObjectSearcher(@"root\CIMV2", @"SELECT * FROM Win32_PNPEntity");
                    using ManagementObjectCollection devices = searcher.Get();
                    foreach (ManagementObject device in devices)
                    {
                        string name = (string)device["Name"];
                        if (name != null)
                        {
                            if (name.Contains(@"UsbNcm"))
                            {
                                // Runs once for each matching entity. Example: two "UsbNcm"
                                // entries on an arrival while IsDeviceConnected is false call
                                // DRARIDEXDeviceConnected twice, but DevicePresent stops the second
                                // notice.
                                if (eventType == 2 && !this.deviceContextService.IsDeviceConnected())
                                {
                                    DRARIDEXDeviceConnected();
                                }
                                else if (eventType == 3 && this.deviceContextService.IsDeviceConnected())
                                {
                                    DRARIDEXDeviceDisconnected();
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any WMI failure ends the scan, logs its message and changes no state.
                    Log.Error("Problem detecting USB devices: " + ex.Message);
                }
            }
        }
        private bool CheckIfPresent()
        {
            bool isPresent = false;

            try
            {
                using ManagementObjectSearcher searcher = new ManagementObjectSearcher(@"root\CIMV2", @"SELECT * FROM Win32_PNPEntity");
                using var devices = searcher.Get();
                foreach (ManagementObject device in devices)
                {
                    string deviceID = (string)device["DeviceID"];
                    string name = (string)device["Name"];
                    // An entity counts only if its name contains "Remote NDIS" and its DeviceID
                    // contains "USB". The first match ends the loop.
                    if (name != null && name.Contains("Remote NDIS") && deviceID != null && deviceID.Contains("USB"))
                    {
                        isPresent = true;
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                // On failure the method returns false, just as if no device were found.
                Log.Error("Problem detecting USB devices: " + ex.Message);
            }

            return isPresent;
        }

        public void DRARIDEXDeviceConnected()
        {
            Log.Information("USB DETECTED");
            // Notifies only on the false-to-true change. Repeat calls while the flag is set only
            // log.
            if (!DevicePresent)
            {
                this.deviceContextService.NotificationEvent.Notify("Draridex device detected...");
            }
            DevicePresent = true;
        }

        public async void DRARIDEXDeviceDisconnected()
        {
            // Clearing the flag here lets the next arrival notify again. deviceContextService is
            // not consulted here.
            DevicePresent = false;
            Log.Information("USB REMOVED");
        }
    }
}
