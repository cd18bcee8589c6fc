/*
 * One operation, Notify, that takes a NotificationArgs and returns nothing.
 */
using MelmeZo.Events.EventArgs;

namespace MelmeZo.Services
{
    public interface INotificationService
    {
        void Notify(NotificationArgs args);
    }
}
