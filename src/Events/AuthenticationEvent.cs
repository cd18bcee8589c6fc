/*
 * Queues authentication requests onto a dispatcher. CreateEvent builds the arguments on the
 * calling thread, then posts the handler call with InvokeAsync. It returns at once, and listeners
 * run later on the dispatcher's thread.
 */
using System.Windows.Threading;
using MelmeZo.Events.Actions;
using MelmeZo.Events.EventArgs;
using MelmeZo.Models.Device;

namespace MelmeZo.Events
{
    /// <summary>
    /// Asks the authentication service for an action. Handlers run on the dispatcher's thread.
    /// </summary>
    public class AuthenticationEvent
    {
        private readonly Dispatcher dispatcher;

        public event EventHandler<AuthenticationEventArgs>? AuthenticationEventHandler;

        public AuthenticationEvent(Dispatcher dispatcher)
        {
            this.dispatcher = dispatcher;
        }

        public void CreateEvent(AuthenticationAction action, User? user = null, string? password = null)
        {
            var args = new AuthenticationEventArgs { Action = action, User = user, Password = password };
            // The handler list is read when the queued call runs, not when it is posted, so a
            // handler subscribed in between still gets this request.
            dispatcher.InvokeAsync(() => AuthenticationEventHandler?.Invoke(this, args));
        }
    }
}
