/*
 * Carries one network request: the action and, when given, a network, a password and a remember
 * flag; each left out stays null.
 */
using MelmeZo.Events.Actions;
using MelmeZo.Models.Network;

namespace MelmeZo.Events.EventArgs
{
    public class NetworkEventArgs : System.EventArgs
    {
        public NetworkAction Action { get; set; }
        public Network? Network { get; set; }
        public string? Password { get; set; }
        public bool? Remember { get; set; }
    }
}
