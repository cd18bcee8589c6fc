/*
 * Queues network requests onto a dispatcher. CreateEvent builds the arguments on the caller's
 * thread and posts the handler call with InvokeAsync. It returns before any listener runs, and
 * listeners run on the dispatcher's thread.
 */
using System.Windows.Threading;
using MelmeZo.Events.Actions;
using MelmeZo.Events.EventArgs;
using MelmeZo.Models.Network;

namespace MelmeZo.Events
{
    /// <summary>
    /// Asks the network manager for a network action. Handlers run on the dispatcher's thread.
    /// </summary>
    public class NetworkEvent
    {
        private readonly Dispatcher dispatcher;

        public event EventHandler<NetworkEventArgs>? NetworkEventHandler;

        public NetworkEvent(Dispatcher dispatcher)
        {
            this.dispatcher = dispatcher;
        }

        public void CreateEvent(NetworkAction action, Network? network = null, string? password = null, bool? remember = null)
        {
            var args = new NetworkEventArgs { Action = action, Network = network, Password = password, Remember = remember };
            // The arguments are fixed when posted, but the handler list is read only when the
            // queued call runs, so late subscribers are included.
            dispatcher.InvokeAsync(() => NetworkEventHandler?.Invoke(this, args));
        }
    }
}
