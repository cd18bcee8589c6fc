/*
 * Shows short Windows toast notifications for notification events raised through the device
 * context service. The constructor subscribes to that event and the finalizer unsubscribes, and
 * each event is passed on to Notify.
 */
using System.Linq;
using MelmeZo.Events;
using MelmeZo.Events.EventArgs;
using MelmeZo.Services;

namespace MelmeZo.Flask.Services;

public class NotificationService : INotificationService
{
    private readonly IDeviceContextService _deviceContextService;

    public NotificationService(IDeviceContextService deviceContextService)
    {
        _deviceContextService = deviceContextService;
        _deviceContextService.NotificationEvent.NotificationHandler += OnNotify;
    }

    ~NotificationService()
    {
        _deviceContextService.NotificationEvent.NotificationHandler -= OnNotify;
    }

    /// <inheritdoc />
    public void Notify(NotificationArgs args)
    {
        try
        {
            // Exceptions from this block are swallowed, so a failure to clear the schedule never
            // stops the new toast below.
            var notifier = Windows.UI.Notifications.ToastNotificationManager.CreateToastNotifier();

            notifier.RemoveFromSchedule(notifier.GetScheduledToastNotifications().FirstOrDefault());
        } catch {}

        // The toast is skipped only while the main menu is reported open, and a missing title
        // falls back to fixed text.
        if (_deviceContextService.MainMenuOpen != true)
            new Microsoft.Toolkit.Uwp.Notifications.ToastContentBuilder()
                .AddText(args.Title ?? "Draridex")
                .AddText(args.Message)
                .SetBackgroundActivation()
                .SetToastDuration(Microsoft.Toolkit.Uwp.Notifications.ToastDuration.Short)
                .Show();
    }


    private void OnNotify(object? sender, NotificationArgs args)
    {
        Notify(args);
    }
}
