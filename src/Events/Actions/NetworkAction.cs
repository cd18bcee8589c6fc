/*
 * Lists the requests NetworkEvent.CreateEvent can make, carried in NetworkEventArgs.Action.
 */
namespace MelmeZo.Events.Actions
{
    public enum NetworkAction
    {
        Connect,
        ConnectHidden,
        DisableSystemWifi,
        Disconnect,
        Forget,
        GetCurrent,
        List,
        ListKnown
    }
}
