/*
 * A JSON message body carrying the current and new gateway plus a delay, serialized under
 * snake_case names such as current_gateway.
 */
using System.Text.Json.Serialization;

namespace MelmeZo.Models.Websocket
{
    internal class WSNetworkConfiguration
    {
        [JsonPropertyName("current_gateway")]
        public string CurrentGateway { get; set; } = string.Empty;

        [JsonPropertyName("new_gateway")]
        public string NewGateway { get; set; } = string.Empty;

        /// <summary>
        /// Keeps the value 2 when the incoming JSON leaves the delay out.
        /// </summary>
        [JsonPropertyName("delay")]
        public double Delay { get; set; } = 2;
    }
}
