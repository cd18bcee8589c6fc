/*
 * Switches the machine's Wi-Fi radios off and keeps a shared Wi-Fi adapter status current through
 * the Windows radio API, but only while the user's system Wi-Fi management setting is on.
 * DisableSystemWifi writes Off into the device context after a permitted switch-off, while the
 * periodic check started by BeginListening writes On whenever it sees a Wi-Fi radio that is on, so
 * both paths share that one status field. A separate static helper uses WMI to release and renew
 * the DHCP lease of adapters routed through a given gateway.
 */
using MelmeZo.Flask.Services.Interfaces;
using MelmeZo.Helpers;
using MelmeZo.Models;
using MelmeZo.Services;
using System.Management;
using Windows.Devices.Radios;

namespace MelmeZo.Flask.Services {
    public class SystemWifiService : ISystemWifiService {

        private readonly IDeviceContextService deviceContextService;

        public SystemWifiService(IDeviceContextService deviceContextService) {
            this.deviceContextService = deviceContextService;
        }

        public async Task DisableSystemWifi() {

            if (UserSettingsHelper.SystemWifiManagement == false) {
                Serilog.Log.Information("Not disabling System Wi-Fi, management is disabled");
                return;
            }

            try {
                Serilog.Log.Information("Disabling system Wi-Fi...");
                RadioAccessStatus accessStatus = await Radio.RequestAccessAsync();
                // The access result is only logged; the loop below runs whatever it is.
                Serilog.Log.Information("Radio Status: " + accessStatus.ToString());
                IReadOnlyList<Radio> radios = await Radio.GetRadiosAsync();
                foreach (Radio radio in radios) {
                    Serilog.Log.Information("Found a radio: " + radio.Name);
                    // Only Wi-Fi radios that are currently on are switched, so other radio kinds
                    // and radios already off are skipped.
                    if (radio.Kind == RadioKind.WiFi && radio.State == RadioState.On) {
                        Serilog.Log.Information("Found Wi-Fi radio: " + radio.Name);
                        // Off is recorded only when the radio allowed the change.
                        if (await radio.SetStateAsync(RadioState.Off) == RadioAccessStatus.Allowed)
                            deviceContextService.WifiAdapterStatus = WifiAdapterStatus.Off;
                    }
                }
            } catch (Exception ex) {
                Serilog.Log.Error("Error disabling system Wi-Fi. This is strange. Please investigate. Error: " + ex.Message);
            }
        }

        public async Task BeginListening() {
            if (UserSettingsHelper.SystemWifiManagement == false) {
                Serilog.Log.Information("Not listening to System Wi-Fi, management is disabled");
                return;
            }
            // Runs GetSystemWifiStatus at a 10-second interval; the setting is tested here once
            // and again inside every tick, so turning management off later makes each check return
            // early.
            await AsyncHelpers.PeriodicAsync(
                GetSystemWifiStatus,
                TimeSpan.FromSeconds(10));
        }

        private async Task GetSystemWifiStatus() {
            if (UserSettingsHelper.SystemWifiManagement == false) {
                Serilog.Log.Information("Not checking System Wi-Fi, management is disabled");
                return;
            }
            // Any failure is logged and swallowed, so a failed check does not throw out of this tick.
            try {
                RadioAccessStatus accessStatus = await Radio.RequestAccessAsync();
                IReadOnlyList<Radio> radios = await Radio.GetRadiosAsync();
                foreach (Radio radio in radios) {
                    // This check only ever sets On and has no branch for Off, so the status stays
                    // Off from DisableSystemWifi until a Wi-Fi radio is found on again.
                    if (radio.Kind == RadioKind.WiFi && radio.State == RadioState.On) {
                        deviceContextService.WifiAdapterStatus = WifiAdapterStatus.On;
                    } 
                }
            } catch (Exception ex) {
                Serilog.Log.Error("Error checking system Wi-Fi: " + ex.Message);
            }
        }

        public static void RenewDHCPLease(string targetGatewayIP) {
            try {
                using ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT * FROM Win32_NetworkAdapterConfiguration WHERE DHCPEnabled = TRUE");
                using ManagementObjectCollection adapters = searcher.Get();

                foreach (ManagementObject adapter in adapters) {
                    using (adapter) {
                        // Adapters with no assigned IP addresses are skipped before their gateways
                        // are read.
                        if (adapter["IPAddress"] != null && ((string[])adapter["IPAddress"]).Length > 0) {
                            string[] gateways = (string[])adapter["DefaultIPGateway"];
                            if (gateways != null && gateways.Contains(targetGatewayIP)) {
                                Console.WriteLine($"Renewing DHCP lease for adapter: {adapter["Description"]}");
                                // The lease is released first and then renewed, so the adapter
                                // drops its current lease before asking for a new one.
                                adapter.InvokeMethod("ReleaseDHCPLease", null);
                                adapter.InvokeMethod("RenewDHCPLease", null);
                            }
                        }
                    }
                }

            } catch (Exception ex) {
                Serilog.Log.Error("Error renewing the DHCP lease: " + ex.Message);
            }
        }
    }
}
