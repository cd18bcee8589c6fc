/*
 * Message starts empty rather than null; Title stays null unless set.
 */
namespace MelmeZo.Events.EventArgs
{
    public class NotificationArgs : System.EventArgs
    {
        public string Message { get; set; } = string.Empty;
        public string? Title { get; set; }
    }
}
