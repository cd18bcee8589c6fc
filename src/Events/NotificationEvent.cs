using System.Windows.Threading;
using MelmeZo.Events.EventArgs;

namespace MelmeZo.Events
{
    /// <summary>
    /// Carries a message for the user. Handlers run on the dispatcher's thread.
    /// </summary>
    public class NotificationEvent
    {
        private readonly Dispatcher dispatcher;

        public event EventHandler<NotificationArgs>? NotificationHandler;

        public NotificationEvent(Dispatcher dispatcher)
        {
            this.dispatcher = dispatcher;
        }

        public void Notify(string message)
        {
            var args = new NotificationArgs { Message = message };
            dispatcher.InvokeAsync(() => NotificationHandler?.Invoke(this, args));
        }
    }
}
