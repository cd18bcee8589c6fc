/*
 * The bodies the device's API sends and receives, under their JSON names.
 */
using System.Text.Json.Serialization;

namespace DRARIDEXFlaskClient.API
{
    /// <summary>
    /// Read by Client.EdgeAsync. In these models, strings start as "" and nested objects start new.
    /// A key missing from the JSON leaves that value instead of null, but an explicit JSON null
    /// still overwrites it.
    /// </summary>
    public class Edge
    {
        [JsonPropertyName("model")] public string Model { get; set; } = string.Empty;
        [JsonPropertyName("softwareVersion")] public string SoftwareVersion { get; set; } = string.Empty;
        [JsonPropertyName("serialNumber")] public string SerialNumber { get; set; } = string.Empty;
        /// <summary>
        /// The nested macAddresses object maps onto MacAddresses; if the key is absent, the empty
        /// instance remains.
        /// </summary>
        [JsonPropertyName("macAddresses")] public MacAddresses MacAddresses { get; set; } = new();
    }

    /// <summary>
    /// One address per interface; each stays "" if its key is missing.
    /// </summary>
    public class MacAddresses
    {
        [JsonPropertyName("wifi")] public string Wifi { get; set; } = string.Empty;
        [JsonPropertyName("ethernet")] public string Ethernet { get; set; } = string.Empty;
        [JsonPropertyName("microSegment")] public string MicroSegment { get; set; } = string.Empty;
    }

    /// <summary>
    /// Read by CloudAsync; a missing key leaves a flag false.
    /// </summary>
    public class Cloud
    {
        [JsonPropertyName("connected")] public bool Connected { get; set; }
        [JsonPropertyName("licensed")] public bool Licensed { get; set; }
    }

    /// <summary>
    /// Read by LicenseGETAsync; Licensed is false if its key is missing.
    /// </summary>
    public class LicenseState
    {
        [JsonPropertyName("licensed")] public bool Licensed { get; set; }
        [JsonPropertyName("trusted_name")] public string Trusted_name { get; set; } = string.Empty;
        [JsonPropertyName("friendly_name")] public string Friendly_name { get; set; } = string.Empty;
    }

    /// <summary>
    /// Body of LicensePOSTAsync, which answers with a Login. No ignore condition is set, so unset
    /// fields are sent as "" rather than left out.
    /// </summary>
    public class LicenseRegisterRequest
    {
        [JsonPropertyName("email")] public string Email { get; set; } = string.Empty;
        [JsonPropertyName("operating_system")] public string Operating_system { get; set; } = string.Empty;
        [JsonPropertyName("friendly_name")] public string Friendly_name { get; set; } = string.Empty;
        [JsonPropertyName("machine_name")] public string Machine_name { get; set; } = string.Empty;
        [JsonPropertyName("custom")] public string Custom { get; set; } = string.Empty;
        [JsonPropertyName("token")] public string Token { get; set; } = string.Empty;
    }

    /// <summary>
    /// Sent by both LicensePOST2Async and UserAsync; the email is its only field.
    /// </summary>
    public class TokenRequest
    {
        [JsonPropertyName("email")] public string Email { get; set; } = string.Empty;
    }

    /// <summary>
    /// Answer of UserAsync, with the same id type as UserCreation.Token_id. A value that does not
    /// parse as a Guid makes Send&lt;T&gt; throw ApiException.
    /// </summary>
    public class TokenCreation
    {
        [JsonPropertyName("token_id")] public Guid Token_id { get; set; }
    }

    /// <summary>
    /// Returned by LicensePOSTAsync and UsersPOSTAsync, and the body SessionPOSTAsync sends, so an
    /// id and password received can be passed straight back.
    /// </summary>
    public class Login
    {
        [JsonPropertyName("id")] public Guid Id { get; set; }
        [JsonPropertyName("password")] public string Password { get; set; } = string.Empty;
    }

    /// <summary>
    /// Read by SessionGETAsync; it has the fields of User except last_login.
    /// </summary>
    public class CurrentUser
    {
        [JsonPropertyName("id")] public Guid Id { get; set; }
        [JsonPropertyName("machine_name")] public string Machine_name { get; set; } = string.Empty;
        [JsonPropertyName("operating_system")] public string Operating_system { get; set; } = string.Empty;
        [JsonPropertyName("created")] public string Created { get; set; } = string.Empty;
    }

    /// <summary>
    /// One entry of UsersAllAsync; Created and Last_login stay raw strings and are not parsed as
    /// dates.
    /// </summary>
    public class User
    {
        [JsonPropertyName("id")] public Guid Id { get; set; }
        [JsonPropertyName("machine_name")] public string Machine_name { get; set; } = string.Empty;
        [JsonPropertyName("operating_system")] public string Operating_system { get; set; } = string.Empty;
        [JsonPropertyName("created")] public string Created { get; set; } = string.Empty;
        [JsonPropertyName("last_login")] public string Last_login { get; set; } = string.Empty;
    }

    /// <summary>
    /// Body of UsersPOSTAsync, which answers with a Login.
    /// </summary>
    public class UserCreation
    {
        [JsonPropertyName("token")] public string Token { get; set; } = string.Empty;
        [JsonPropertyName("token_id")] public Guid Token_id { get; set; }
        [JsonPropertyName("machine_name")] public string Machine_name { get; set; } = string.Empty;
        [JsonPropertyName("operating_system")] public string Operating_system { get; set; } = string.Empty;
        [JsonPropertyName("custom")] public string Custom { get; set; } = string.Empty;
    }

    /// <summary>
    /// Body of ManualAsync; the token is the only field.
    /// </summary>
    public class ManualPurge
    {
        [JsonPropertyName("token")] public string Token { get; set; } = string.Empty;
    }

    /// <summary>
    /// Answer of both AutomaticAsync and ManualAsync; Timeout is a double, so fractional values
    /// parse.
    /// </summary>
    public class PurgeResponse
    {
        [JsonPropertyName("rebooting")] public bool Rebooting { get; set; }
        [JsonPropertyName("timeout")] public double Timeout { get; set; }
    }

    /// <summary>
    /// Answer of RequestsAsync.
    /// </summary>
    public class FileUploadSuccess
    {
        [JsonPropertyName("upload_id")] public string Upload_id { get; set; } = string.Empty;
    }

    /// <summary>
    /// Body of NetworksPUTAsync. Password is nullable and, when unset, is written as JSON null
    /// rather than "".
    /// </summary>
    public class NewNetwork
    {
        [JsonPropertyName("ssid")] public string Ssid { get; set; } = string.Empty;
        [JsonPropertyName("password")] public string? Password { get; set; }
        [JsonPropertyName("priority")] public int Priority { get; set; }
        [JsonPropertyName("hidden")] public bool Hidden { get; set; }
    }

    /// <summary>
    /// Returned by NetworksAllAsync and NetworksPUTAsync. Its Network_id is the int that
    /// NetworksDELETEAsync and PutConnection take.
    /// </summary>
    public class SavedNetwork
    {
        [JsonPropertyName("network_id")] public int Network_id { get; set; }
        [JsonPropertyName("ssid")] public string Ssid { get; set; } = string.Empty;
        [JsonPropertyName("priority")] public int Priority { get; set; }
        [JsonPropertyName("hidden")] public bool Hidden { get; set; }
    }

    /// <summary>
    /// Body of ConnectionPUTAsync, naming a saved network by its Network_id.
    /// </summary>
    public class PutConnection
    {
        [JsonPropertyName("network_id")] public int Network_id { get; set; }
    }

    /// <summary>
    /// Returned by ConnectionGETAsync and ConnectionPUTAsync. Network, Public_ip and
    /// Secure_lobby_state are null when absent. The three address groups start empty, so they can
    /// be read unless the JSON sends null.
    /// </summary>
    public class CurrentConnection
    {
        [JsonPropertyName("network")] public ConnectedNetwork? Network { get; set; }
        [JsonPropertyName("network_addresses")] public NetworkAddresses Network_addresses { get; set; } = new();
        [JsonPropertyName("wired_network_addresses")] public NetworkAddresses Wired_network_addresses { get; set; } = new();
        [JsonPropertyName("internet_access")] public bool Internet_access { get; set; }
        [JsonPropertyName("captive_portal_detected")] public bool Captive_portal_detected { get; set; }
        [JsonPropertyName("public_ip")] public string? Public_ip { get; set; }
        [JsonPropertyName("secure_lobby_state")] public string? Secure_lobby_state { get; set; }
        [JsonPropertyName("secure_lobby_connections")] public NetworkAddresses Secure_lobby_connections { get; set; } = new();
    }

    /// <summary>
    /// The network in use; its Network_id matches the one in SavedNetwork.
    /// </summary>
    public class ConnectedNetwork
    {
        [JsonPropertyName("network_id")] public int Network_id { get; set; }
        [JsonPropertyName("ssid")] public string Ssid { get; set; } = string.Empty;
        [JsonPropertyName("bssid")] public string Bssid { get; set; } = string.Empty;
        [JsonPropertyName("signal_strength")] public int Signal_strength { get; set; }
        [JsonPropertyName("security_mode")] public string Security_mode { get; set; } = string.Empty;
    }

    /// <summary>
    /// Both addresses are nullable and stay null when their keys are missing.
    /// </summary>
    public class NetworkAddresses
    {
        [JsonPropertyName("local_ip")] public string? Local_ip { get; set; }
        [JsonPropertyName("gateway_ip")] public string? Gateway_ip { get; set; }
    }

    /// <summary>
    /// One entry of ScanAsync; unlike SavedNetwork it has no network_id.
    /// </summary>
    public class VisibleAP
    {
        [JsonPropertyName("ssid")] public string Ssid { get; set; } = string.Empty;
        [JsonPropertyName("bssid")] public string Bssid { get; set; } = string.Empty;
        [JsonPropertyName("signal_strength")] public int Signal_strength { get; set; }
        [JsonPropertyName("security_mode")] public string Security_mode { get; set; } = string.Empty;
    }
}
