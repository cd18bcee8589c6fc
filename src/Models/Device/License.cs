/*
 * A plain record whose names start empty and whose Details starts as an empty map, so none is null
 * unless set to null.
 */
namespace MelmeZo.Models.Device
{
    public class License
    {
        public bool Valid { get; set; }
        public string FriendlyName { get; set; } = string.Empty;
        public string TrustedName { get; set; } = string.Empty;
        public Dictionary<string, string> Details { get; set; } = new();
    }
}
