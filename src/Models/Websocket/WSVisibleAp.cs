using System.Text.Json.Serialization;
using DRARIDEXFlaskClient.API;

namespace MelmeZo.Models.Websocket
{
    /// <summary>
    /// The body of the socket's scan_result event.
    /// </summary>
    public class WSVisibleAp
    {
        [JsonPropertyName("visible_aps")]
        public List<VisibleAP>? VisibleAps { get; set; }
    }
}
