using System.Windows.Threading;
using MelmeZo.Events.EventArgs;
using MelmeZo.Flask.Errors;

namespace MelmeZo.Events
{
    /// <summary>
    /// Tells windows and pages which part of the device context changed, with an error message and
    /// the API action that failed, if any. Handlers run on the dispatcher's thread.
    /// </summary>
    public class StateChangeEvent
    {
        private readonly Dispatcher dispatcher;

        public event EventHandler<StateChangeArgs>? StateChangeHandler;

        public StateChangeEvent(Dispatcher dispatcher)
        {
            this.dispatcher = dispatcher;
        }

        public void ChangeState(StateUpdate updated, string? error = null, DraridexAPIAction? action = null)
        {
            var args = new StateChangeArgs { Updated = updated, Error = error, Action = action };
            dispatcher.InvokeAsync(() => StateChangeHandler?.Invoke(this, args));
        }
    }
}
