namespace MelmeZo.Models.Device
{
    /// <summary>
    /// Sign-in details handed to the authentication service; each action reads its own fields.
    /// </summary>
    public class User
    {
        public string UserName { get; set; } = string.Empty;
        public string AuthToken { get; set; } = string.Empty;
        public string DeviceName { get; set; } = string.Empty;
    }
}
