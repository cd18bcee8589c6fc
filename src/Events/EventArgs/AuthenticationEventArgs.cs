/*
 * Carries one authentication request: the action, plus a user and password that stay null when the
 * caller gives none.
 */
using MelmeZo.Events.Actions;
using MelmeZo.Models.Device;

namespace MelmeZo.Events.EventArgs
{
    public class AuthenticationEventArgs : System.EventArgs
    {
        public AuthenticationAction Action { get; set; }
        public User? User { get; set; }
        public string? Password { get; set; }
    }
}
