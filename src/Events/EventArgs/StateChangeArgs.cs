/*
 * Names the part that changed; Error and Action stay null unless the sender passes them.
 */
using MelmeZo.Flask.Errors;

namespace MelmeZo.Events.EventArgs
{
    public class StateChangeArgs : System.EventArgs
    {
        public StateUpdate Updated { get; set; }
        public string? Error { get; set; }
        public DraridexAPIAction? Action { get; set; }
    }
}
