using System.Text.Json.Serialization;

namespace MelmeZo.Models.Websocket
{
    /// <summary>
    /// The body of the socket's alert event: a code, its string data and when it happened.
    /// </summary>
    public class WSAlert
    {
        [JsonPropertyName("code")]
        public int Code { get; set; }

        [JsonPropertyName("data")]
        public Dictionary<string, string> Data { get; set; } = new();

        [JsonPropertyName("timestamp")]
        public string Timestamp { get; set; } = string.Empty;
    }
}
