/*
 * Reads a JSON value as an unsigned number and writes the number back as a JSON string. Strings,
 * other tokens and numbers outside the uint range all read as 0.
 */
using System.Text.Json;
using System.Text.Json.Serialization;

namespace MelmeZo.Helpers;

internal class LastCheckConverter : JsonConverter<uint> {
    public override uint Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options) {
        if (reader.TokenType == JsonTokenType.Number) {
            return (reader.TryGetUInt32(out uint intValue)) ? intValue : 0;
        } else if (reader.TokenType == JsonTokenType.String) {
            return 0;
        } else {
            // Parsing the value consumes a whole object or array, so the reader ends past it as a
            // converter must.
            using (JsonDocument document = JsonDocument.ParseValue(ref reader)) {
                return 0;
            }
        }
    }

    public override void Write(Utf8JsonWriter writer, uint value, JsonSerializerOptions options) {
        writer.WriteStringValue(value.ToString());
    }
}
