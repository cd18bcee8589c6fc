/*
 * Shows a copy of the context's blocked-IP list and replaces it with a fresh copy on each
 * BlockedIP state change. The handler is removed when the window closes, so a closed window
 * neither updates nor stays referenced by the event.
 */
using System.Windows;
using MelmeZo.Events;
using MelmeZo.Events.EventArgs;
using MelmeZo.Services;

namespace MelmeZo.UI.NetworkConnection
{
    /// <summary>
    /// Lists the addresses the device blocked, newest first, and follows new blocks while open.
    /// </summary>
    public partial class BlockedIPs : Window
    {
        private readonly IDeviceContextService deviceContextService;

        public BlockedIPs(IDeviceContextService deviceContextService)
        {
            this.deviceContextService = deviceContextService;
            InitializeComponent();
            BlockedList.ItemsSource = deviceContextService.BlockedIPs.ToList();
            deviceContextService.StateChangeEvent.StateChangeHandler += OnStateChanged;
            Closed += (sender, e) => deviceContextService.StateChangeEvent.StateChangeHandler -= OnStateChanged;
        }

        private void OnStateChanged(object? sender, StateChangeArgs args)
        {
            // Every other kind of state update is ignored.
            if (args.Updated == StateUpdate.BlockedIP)
                BlockedList.ItemsSource = deviceContextService.BlockedIPs.ToList();
        }
    }
}
