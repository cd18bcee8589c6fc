/*
 * Lists the requests AuthenticationEvent.CreateEvent can make; each is carried in
 * AuthenticationEventArgs.Action.
 */
namespace MelmeZo.Events.Actions
{
    public enum AuthenticationAction
    {
        ActivateLicense,
        Authenticate,
        Autoauthenticate,
        AutomaticReset,
        CheckLicense,
        DeactivateLicense,
        Deauthenticate,
        DeleteUser,
        InitializeDevice,
        ListUsers,
        ManualReset,
        Reboot,
        RegisterUser,
        UploadLogs
    }
}
