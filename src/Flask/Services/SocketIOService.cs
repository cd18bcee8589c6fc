/*
 * Keeps a Socket.IO connection to the device and turns the events it pushes into updates of the
 * shared device context. InitializeSocket builds the client, its query and every handler;
 * RefreshSocket disposes the old client and builds a new one, and Connect does that on every call
 * before connecting. Socket state feeds device state: a connect triggers device initialization
 * after a pause, and a disconnect is confirmed after a pause. Pushed events update the current
 * connection, the visible network list, the gateway address, notifications, blocked IP entries and
 * cloud-connection state.
 */
using System.Diagnostics;
using System.Text.Json;
using MelmeZo.Events.Actions;
using MelmeZo.Flask.Config;
using MelmeZo.Flask.WebSocket;
using MelmeZo.Models.Device;
using MelmeZo.Models.Network;
using MelmeZo.Models.Websocket;
using MelmeZo.Services;
using DRARIDEXFlaskClient.API;
using Serilog;
using SocketIOClient;
using SocketIOClient.Transport;
using Yeast;

namespace MelmeZo.Flask.Services;

public class SocketIOService : IWebSocketService
{
    private readonly IDeviceContextService deviceContextService;
    /// <summary>
    /// Replaced whole by RefreshSocket, so every handler is attached again in InitializeSocket for
    /// each new client.
    /// </summary>
    private SocketIOClient.SocketIO socketIO;
    /// <summary>
    /// Decides whether a lost socket is reported as the device being Disconnected; it starts false,
    /// so no loss is reported until a caller sets it.
    /// </summary>
    public bool CanDisconnect { get => _canDisconnect; set => _canDisconnect = value; }
    private bool _canDisconnect = false;

    public SocketIOService(IDeviceContextService deviceContextService)
    {
        this.deviceContextService = deviceContextService;
        // The socket is built but not opened here; Connect has to be called to open it.
        InitializeSocket();
    }

    ~SocketIOService()
    {
        socketIO.Dispose();
    }

    private void InitializeSocket()
    {
        try
        {
            // Starts on HTTP long polling and lets the client upgrade to WebSocket when the server
            // allows it.
            socketIO = new SocketIOClient.SocketIO(
                ApiPaths.DeviceURI, options: new SocketIOOptions()
                {
                    Transport = TransportProtocol.Polling,
                    AutoUpgrade = true,
                    Path = "/socket.io"

                });
            // Taken once per initialization, so each rebuilt socket carries a fresh encoded "t"
            // query value.
            var timestamp = DateTimeOffset.Now.ToUnixTimeSeconds();
            socketIO.HttpClient = new DraridexDefaultHttpClient();
            socketIO.ClientWebSocketProvider = () =>
            {
                return new DraridexDefaultClientWebSocket();
            };
            socketIO.Options.Query = new[]
            {
                new KeyValuePair<string, string>(
                    "t",
                    Yeast.Yeast.Encode(timestamp)
                )
            };
            socketIO.OnConnected += OnConnected;
            socketIO.OnDisconnected += OnDisconnected;
            socketIO.OnError += OnError;
            // OnAny sees every event, including those with their own handlers below, and only
            // writes the first argument to debug output.
            socketIO.OnAny(AnyHandler);
            socketIO.On("current_connection", CurrentConnection);
            socketIO.On("scan_result", ScanResults);
            socketIO.On("alert", Alert);
            socketIO.On("network_configuration",NetworkConfiguration);
            
        }
        catch (Exception e)
        {
            // Setup errors are logged and not rethrown, so the constructor and RefreshSocket
            // always complete.
            Log.Error("There was an error initializing the socket: " + e.Message);
        }
    }

    /// <summary>
    /// Builds a new client in place of the current one; the old client is disposed once it has
    /// disconnected, and its handlers with it.
    /// </summary>
    private async Task RefreshSocket()
    {
        await socketIO.DisconnectAsync();
        socketIO.Dispose();
        InitializeSocket();
    }

    /// <summary>
    /// Every call rebuilds the socket before connecting, so each attempt starts from a fresh client
    /// and timestamp; any failure starts the whole sequence again after a five-second pause.
    /// </summary>
    public async void Connect()
    {
        try
        {
            await RefreshSocket();
            await socketIO.ConnectAsync();
        }
        catch
        {
           await Task.Delay(5000);
           Connect();
        }
    }

    public async void Disconnect()
    {
        try
        {
            await socketIO.DisconnectAsync();
        }
        catch{}
    }

    /// <summary>
    /// Returns whether the socket is down, and moves the device state to Disconnected only when it
    /// is down and CanDisconnect is set.
    /// </summary>
    public bool CheckDisconnect()
    {
        var disconnected = !socketIO.Connected;
        
        if (disconnected && CanDisconnect)
        {   
            Log.Information("The socket is now disconnected");
            deviceContextService.DeviceState = DeviceStateEnum.Disconnected;
        }
        
        return disconnected;
    }

    private void AnyHandler(string eventName, SocketIOResponse response)
    {
        var obj = response.GetValue<JsonElement>(0);
        Debug.WriteLine(obj,eventName);
    }
    
    /// <summary>
    /// After a three-second pause, a device the context does not see as connected is put into
    /// Initializing (unless already there) and an InitializeDevice authentication event is raised.
    /// </summary>
    public async void OnConnected(object? sender, EventArgs e)
    {
        Log.Information("The socket is now connected");
        await Task.Delay(3000);

        if (!deviceContextService.IsDeviceConnected())
        {
            if (!deviceContextService.IsInitializing())
                deviceContextService.DeviceState = DeviceStateEnum.Initializing;
            
            deviceContextService.AuthenticationEvent.CreateEvent(AuthenticationAction.InitializeDevice);
        }
    }
    
    /// <summary>
    /// Because of the five-second wait, a socket that is connected again by then is not reported as
    /// disconnected; CheckDisconnect reads the current socketIO, which Connect may have replaced.
    /// </summary>
    private async void OnDisconnected(object? sender, string e)
    {
        await Task.Delay(5000);
        CheckDisconnect();
    }

    private void OnError(object? sender, string e)
    {
        Debug.WriteLine("SOCKET ERROR: "+ e);
    }

    /// <summary>
    /// The payload is a JSON array whose first element is read with case-insensitive names; updates
    /// are ignored while ConnectionStatus is Connecting, leaving NetworkManagerService's connect
    /// flow to set the result.
    /// </summary>
    public void CurrentConnection(SocketIOResponse response)
    {

        Log.Information("Attempting to serialize current connection");
        try
        {
            var responseString = response.ToString();
            // First throws on an empty array, which lands in the catch below and clears the
            // current connection.
            var currentConnection = JsonSerializer.Deserialize<List<CurrentConnection>>(responseString, new JsonSerializerOptions()
            {
                PropertyNameCaseInsensitive = true
            }).First();
           
            if (currentConnection is not null && deviceContextService.ConnectionStatus != ConnectionStatusEnum.Connecting )
            {

                Log.Information("Received obj from socket: "+JsonSerializer.Serialize(currentConnection));
                var connection = Connection.Map(currentConnection);
                deviceContextService.CurrentConnection = new()
                {
                    Data = connection
                };
            }
        }
        catch (Exception exception)
        {
            // Any failure to read the payload clears the current connection instead of keeping the
            // old one.
            deviceContextService.CurrentConnection = new()
            {
                Data = null
            };
            Log.Error(exception.Message);
        }

    }

    /// <summary>
    /// Reads the first array element; with none, AccessPoint.Map gets null. Known networks and the
    /// current connection's network go to Network.Map, the result replaces the context list, and
    /// the scan flag is cleared.
    /// </summary>
    public void ScanResults(SocketIOResponse response)
    {
        var responseString = response.ToString();
        var scanResult = JsonSerializer.Deserialize<List<WSVisibleAp>>(responseString).FirstOrDefault();
        var visibleAps = AccessPoint.Map(scanResult?.VisibleAps);
        Log.Information($"Found {visibleAps.Count} [{responseString}] wifi networks.", "[Scan]");
        var networks = Network.Map(visibleAps,
            deviceContextService.KnownNetworks.Data ?? new List<Network>(), deviceContextService.CurrentConnection?.Data?.Network);
        deviceContextService.Networks = networks;
        deviceContextService.NetworkScanInProgress = false;
    }

    /// <summary>
    /// Waits the number of seconds the device gives in Delay, then always reconnects the socket;
    /// only when NewGateway differs from the stored device IP is that IP replaced and a lease
    /// renewal requested. Example: Delay 2 with NewGateway equal to DeviceIP waits 2000 ms and
    /// reconnects with nothing changed.
    /// </summary>
    public async void NetworkConfiguration(SocketIOResponse response)
    {
        var json = response.ToString();
        var networkConfiguration = JsonSerializer.Deserialize<List<WSNetworkConfiguration>>(json).FirstOrDefault();
        
        if(networkConfiguration is null) return;

        await Task.Delay((int)networkConfiguration.Delay * 1000);
        
        if (networkConfiguration.NewGateway != ApiPaths.DeviceIP)
        {
            Log.Information("Updating IP from " + networkConfiguration.CurrentGateway + " to " + networkConfiguration.NewGateway);
            
            ApiPaths.DeviceIP = networkConfiguration.NewGateway;

            // The renewal is given the old gateway, CurrentGateway, not the new one.
            SystemWifiService.RenewDHCPLease(networkConfiguration.CurrentGateway);
        }
        
        Connect();
    }
    
    /// <summary>
    /// Only the first alert in the array is handled; codes with no case, and those whose case is
    /// empty, change nothing.
    /// </summary>
    public void Alert(SocketIOResponse response)
    {
        var responseString = response.ToString();
        var alert = JsonSerializer.Deserialize<List<WSAlert>>(responseString).FirstOrDefault();
        Log.Information($"Got Socket Alert: {responseString}", "Alert");
        if(alert is null) return;

        switch (alert.Code)
        {
            case 4: // intercepted traffic
                deviceContextService.NotificationEvent.Notify("Draridex has detected a security issue on your current network.");
                break;
            case 7: // successfully connected to network
                // Codes 7 and 9 both set the flag that the scan-result handler clears again.
                deviceContextService.NetworkScanInProgress = true;
                break;
            case 9:
                deviceContextService.NetworkScanInProgress = true;
                break;
            case 11: // captive portal
                    // Shell execute hands the address to the system's default handler.
                    var psi = new ProcessStartInfo
                    {
                        FileName = "http://portal-check.example",
                        UseShellExecute = true
                    };
                    Process.Start(psi);
                break;
            case 15: // authenticating to captive portal
                break;
            case 16: // unsupported captive portal
                // The current connection is cleared before the user is told.
                deviceContextService.CurrentConnection = new Result<Connection>
                {
                    Data = null
                };
                deviceContextService.NotificationEvent.Notify("An unsupported captive portal was detected. Draridex will not be able to connect to this network.");
                break;
            case 17: // shodan block
                deviceContextService.ConnectionStatus = ConnectionStatusEnum.NoInternet;

                // The entry is built from the alert's country_code and ip_address data values,
                // with Date parsed from the alert timestamp by DateTime.Parse in the current
                // culture.
                deviceContextService.AddBlockedIP(new BlockedIP()
                {
                    CountryCode = alert.Data["country_code"],
                    IPAddress = alert.Data["ip_address"],
                    Date = DateTime.Parse(alert.Timestamp)
                });
                break;
            case 30: // new software update
                deviceContextService.NotificationEvent.Notify("Downloading a software update. It will begin to install automatically when the download is complete.");
                break;
            case 31: // fw update not supported or integrity check failed
            case 33: // failed to install
                deviceContextService.NotificationEvent.Notify("Failed to install the software update.");
                break;
            case 32: // software update installing
                deviceContextService.NotificationEvent.Notify("The software update is now installing. Your Draridex device will reboot momentarily.");
                break;
            case 36:
                deviceContextService.NotificationEvent.Notify("Your routing rules have been updated. Your connection may be impacted for up to 15 seconds.");
                break;
            case 37:
                deviceContextService.NotificationEvent.Notify("Your country blocklist has been updated. Your connection may be impacted for up to 15 seconds.");
                break;
            case 38:
                deviceContextService.NotificationEvent.Notify("Your firewall rules have been updated. Your connection may be impacted for up to 15 seconds.");
                break;
            case 41:
                // Codes 41 and 42 set CloudConnected to true and false when a configuration is
                // loaded, and raise the configuration state change in either case.
                if(deviceContextService.DeviceConfiguration is not null)
                    deviceContextService.DeviceConfiguration.CloudConnected = true;
                deviceContextService.StateChangeEvent.ChangeState(Events.StateUpdate.DeviceConfiguration);
                break;
            case 42:
                if(deviceContextService.DeviceConfiguration is not null)
                    deviceContextService.DeviceConfiguration.CloudConnected = false;
                deviceContextService.StateChangeEvent.ChangeState(Events.StateUpdate.DeviceConfiguration);
                break;
            case 8: //disconnected
                break;
            case 10: // unsupported device
                break;
            case 12: // internet available
                break;
            case 13: // gig active
                break;
            case 14: // dns fail
                break;
            case 34: // device reboot
                break;
            case 35: // device shutdown
                break;
            case 39: // ip changed
                break;
            case 40: // gateway changed
                break;
        }
    }
}
