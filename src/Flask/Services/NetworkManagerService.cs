/*
 * Drives the device's Wi-Fi operations over its HTTP API and keeps the shared device context in
 * step with the results. Each operation builds a fresh HTTP client and API client, calls one
 * endpoint, and writes what comes back into the context service: current connection, known
 * networks, visible networks and connection status. Requests arrive as network events from the
 * context service, and OnNetworkEvent dispatches them, chaining calls where one result feeds the
 * next, such as fetching known networks before a scan. API failures are turned into DraridexError
 * values by APIErrorHelper, then rethrown, shown as notifications or only logged, depending on the
 * method.
 */
using MelmeZo.Events.Actions;
using MelmeZo.Events.EventArgs;
using MelmeZo.Services;
using MelmeZo.Flask.Config;
using MelmeZo.Flask.Errors;
using MelmeZo.Helpers;
using MelmeZo.Models.Network;
using DRARIDEXFlaskClient.API;
using Serilog;
using Client = DRARIDEXFlaskClient.API.Client;
using MelmeZo.Flask.Services.Interfaces;

namespace MelmeZo.Flask.Services;

public class NetworkManagerService : INetworkManagerService
{
    private readonly IDeviceContextService deviceContextService;
    private readonly ISystemWifiService systemWifiService;

    public NetworkManagerService(IDeviceContextService deviceContextService,ISystemWifiService systemWifiService )
    {
        this.deviceContextService = deviceContextService;
        this.systemWifiService = systemWifiService;
        // From here on, every network action raised through the context reaches OnNetworkEvent, so
        // this service has to exist before such events are raised for it to handle them.
        deviceContextService.NetworkEvent.NetworkEventHandler += OnNetworkEvent;
    }

    // Sending a PUT request adds a network to known-networks
    private async Task<SavedNetwork> AddNetwork(Network network, string? password, bool hidden)
    
    {
        using var httpClient = HttpClient.GetHttpClient();
        var client = new Client(Config.ApiPaths.DeviceURI, httpClient);
        // A null password skips the check entirely; a non-null one must pass
        // IsValidNetworkPassword, and failing it throws before any request is sent.
        if (password is not null && !password.IsValidNetworkPassword())
        {
            throw new DraridexError("The provided password is too short. It must be at least 8 characters.");
        }
        // Priority is always sent as 0; the SSID comes from the network passed in and Hidden from
        // the caller.
        var newNetwork = new NewNetwork
            { Password = password, Priority = 0, Ssid = network.SSID, Hidden = hidden };

        try
        {
            var flaskNetwork = await client.NetworksPUTAsync(newNetwork);
            Log.Information("Successfully PUT network.");
            return flaskNetwork;
        }
        catch (Exception e)
        {
            // Any API failure is converted to a DraridexError tagged with addSavedNetwork and
            // rethrown, so ConnectToNetwork's catch receives it.
            DraridexError error = APIErrorHelper.GetDraridexAPIError(DraridexAPIAction.addSavedNetwork,e);
            
            throw error;
        }
    }

    /// <summary>
    /// Returns true only when the connection PUT succeeds; any failure inside the try, including a
    /// rejected password or a failed add, is caught, shown as a notification and turned into false.
    /// </summary>
    public async Task<bool> ConnectToNetwork(Network network, string? password, bool remember,bool hidden)
    {
        Log.Information("Attempting to connect to network " + network.SSID + ". Hidden = " + hidden);
        // This call sits outside the try block, so an exception from DisableSystemWifi reaches the
        // caller instead of producing false.
        await systemWifiService.DisableSystemWifi();
        try
        {
            using var httpClient = HttpClient.GetHttpClient();
            // Status becomes Connecting before any request; SocketIOService's current_connection
            // handler ignores pushed updates while this status holds, so this method decides the
            // connection shown.
            deviceContextService.ConnectionStatus = ConnectionStatusEnum.Connecting;
            var client = new Client(Config.ApiPaths.DeviceURI, httpClient);
            // Add the network to the host if it is not already known
            if (!network.Known)
            {
                Log.Information("Connecting to a new network with SSID: " + network.SSID + "...");
                // For a new network the ID assigned by the device replaces the local one, so the
                // connect step and any later forget use the device's ID.
                var flaskNetwork = await AddNetwork(network, password, hidden);
                network.ID = flaskNetwork.Network_id;
            }
            // PUT the connection to the host if the network is known, or once it has been added
            Log.Information("Connecting to a known network with SSID: " + network.SSID + "...");
            Log.Information("PUTing connection...");
            // ConnectToKnownNetwork also stores the returned connection in the context, so no
            // separate refresh is needed on success.
            await ConnectToKnownNetwork(network.ID);
            Log.Information("Successfully connected to the network.");
            return true;
        }
        catch (Exception e)
        {
            Log.Information("ExceptionMessage: " + e.Message);
            Log.Information("No successful connecting detected, forgetting network...");
            
            
        
            // The exception message is shown as it is; for failures from AddNetwork or
            // ConnectToKnownNetwork it is the DraridexError message.
            deviceContextService.NotificationEvent.Notify(e.Message);
            deviceContextService.ConnectionStatus = ConnectionStatusEnum.Disconnected;
            // only forget the network if it was not known before this method
            if (!network.Known && network.ID >= 0)
            {
                // Example: a new network added with device ID 5 whose connection then fails is
                // deleted again, so the failed attempt leaves no saved entry; a network that was
                // already Known keeps its entry.
                await ForgetKnownNetwork(network.ID);
            }

            // If the device still reports a connection, this refresh replaces the Disconnected
            // status set above with Connected; if the GET fails, Disconnected stays.
            await GetCurrentConnection();
            return false;
        }
    }

    /// <summary>
    /// Asks the device to connect to the saved network with this ID, stores the mapped result as
    /// the context's current connection and returns the raw API object; failures are rethrown as
    /// DraridexError tagged initiateConnection.
    /// </summary>
    public async Task<CurrentConnection> ConnectToKnownNetwork(int id)
    {
        using var httpClient = HttpClient.GetHttpClient();
        var client = new Client(Config.ApiPaths.DeviceURI, httpClient);
        
        try
        {
            var request = new PutConnection() { Network_id = id };
            var connection = await client.ConnectionPUTAsync(request);
            deviceContextService.CurrentConnection = new Result<Connection>
            { Data = Connection.Map(connection) };
            return connection;
        }
        catch (Exception e)
        {
            DraridexError error = APIErrorHelper.GetDraridexAPIError(DraridexAPIAction.initiateConnection,e);
            throw error;
        }
    }

    /// <summary>
    /// Same path as ConnectToNetwork with hidden forced to true, which reaches AddNetwork when the
    /// network is new.
    /// </summary>
    public async Task<bool> ConnectToHiddenNetwork(Network network, string? password, bool remember)
        => await ConnectToNetwork(network, password, remember,true);

    public async Task<bool> DisconnectFromNetwork()
    {
        Log.Information("Attempting to disconnect from network...");
        // With no connection in the context there is nothing to delete, so the method reports
        // success without calling the device.
        if (deviceContextService.CurrentConnection?.Data is null)
        {
            Log.Error("Could not disconnect, there was no connection to begin with.");
            return true;
        }
        
        try
        {
            using var httpClient = HttpClient.GetHttpClient();
            var client = new Client(Config.ApiPaths.DeviceURI, httpClient);
            // The context's current connection is left as it was here; later updates come from
            // socket events or GetCurrentConnection.
            await client.ConnectionDELETEAsync();
            Log.Information("Successfully disconnected");
            return true;
        }
        catch (Exception e)
        {
            DraridexError error = APIErrorHelper.GetDraridexAPIError(DraridexAPIAction.endConnection,e);
            // Errors marked Ignorable are dropped without a notification; either way the result is
            // false.
            if (!error.Ignorable)
                deviceContextService.NotificationEvent.Notify(error.Message);
            return false;
        }
    }

    /// <summary>
    /// Stores the device's connection in the context and sets status to Connected whenever the GET
    /// succeeds; on failure the context is left unchanged and the error is only logged.
    /// </summary>
    public async Task GetCurrentConnection()
    {
        try
        {
                using var httpClient = HttpClient.GetHttpClient();
                Log.Information("Attempting to get current network...");
                var client = new Client(Config.ApiPaths.DeviceURI, httpClient);
                var connection = await client.ConnectionGETAsync();
                Log.Information("Successfully got current connection");

                deviceContextService.CurrentConnection = new Result<Connection>
                {
                    Data = Connection.Map(connection)
                };

                deviceContextService.ConnectionStatus = ConnectionStatusEnum.Connected;
        }
        catch (Exception e)
        {
            Log.Error("Failed to get current network with error: " + e.ToString());
        }
    }

    public async Task<bool> ForgetKnownNetwork(int networkId)
    {
        try
        {
            using var httpClient = HttpClient.GetHttpClient();
            var client = new Client(Config.ApiPaths.DeviceURI, httpClient);
            // The ID is the device's network ID: ConnectToNetwork passes the one AddNetwork
            // returned, and OnNetworkEvent passes -1 when the event carries no network.
            await client.NetworksDELETEAsync(networkId);
            Log.Information("Successfully forgot network.");
            return true;
        }
        catch (Exception e)
        {
            DraridexError error = APIErrorHelper.GetDraridexAPIError(DraridexAPIAction.deleteSavedNetwork,e);
            if (!error.Ignorable)
                deviceContextService.NotificationEvent.Notify(error.Message);
            Log.Error("Failed to forget network with error: " + e.ToString());
            return false;
        }
    }
    /// <summary>
    /// Replaces the context's known-network list, then marks each visible network Known when a
    /// known network has exactly the same SSID. Example: visible "Home" with a saved "Home" of ID 3
    /// gets Known true and ID 3; visible networks with no match get Known false and keep their ID.
    /// On failure an empty list is returned and the context is untouched.
    /// </summary>
    public async Task<List<Network>> GetKnownNetworks()
    {
        try
        {
            using var httpClient = HttpClient.GetHttpClient();
            var client = new Client(Config.ApiPaths.DeviceURI, httpClient);

            Log.Information("Attempting to request list of known networks...");
            var pythonNetworks = await client.NetworksAllAsync();
            deviceContextService.KnownNetworks = new Result<List<Network>>
                { Data = Network.Map(pythonNetworks.ToList()) ?? new List<Network>() };
            // This updates, in place, the Networks list from the previous scan; lists from later
            // scans are matched by Network.Map when they are built.
            deviceContextService.Networks.ForEach(net =>
            {
                net.Known = deviceContextService.KnownNetworks.Data.Any(knownNet => knownNet.SSID == net.SSID);
                if (net.Known)
                    net.ID = deviceContextService.KnownNetworks.Data.FirstOrDefault(knownNet => knownNet.SSID == net.SSID)?.ID ?? -1;
            });
            Log.Information("Successfully retrieved known networks: " + pythonNetworks.ToString());
            return deviceContextService.KnownNetworks.Data;
        }
        catch (Exception e)
        {
            Log.Error("Failed to request known networks with error: " + e.ToString());
            return new();
        }
    }

    /// <summary>
    /// Network.Map combines the scanned access points with the known networks and the current
    /// connection's network, so known networks should be fetched first, as the List action does.
    /// </summary>
    public async Task ScanForNetworks()
    {
        try
        {
            using var httpClient = HttpClient.GetHttpClient();
            var client = new Client(Config.ApiPaths.DeviceURI, httpClient);

            Log.Information("Attempting to request a network scan...");
            var scanResults = (await client.ScanAsync()).ToList();
            var visibleAps = AccessPoint.Map(scanResults);
            deviceContextService.Networks = Network.Map(visibleAps,
                deviceContextService.KnownNetworks.Data ?? new List<Network>(), deviceContextService.CurrentConnection.Data?.Network);
            deviceContextService.NetworkScanInProgress = false;
            Log.Information("Network scan completed.");
        }
        catch (Exception e)
        {
            // A failed scan is over too, so the menu does not wait for it.
            deviceContextService.NetworkScanInProgress = false;
            Log.Error("Failed to request network scan with error: " + e.ToString());
        }
    }

    /// <summary>
    /// Dispatches each network action from the context; actions that change saved networks are
    /// followed by GetKnownNetworks so the known list and Known flags reflect the change.
    /// </summary>
    private async void OnNetworkEvent(object? sender, NetworkEventArgs args)
    {
        switch (args.Action)
        {
            case NetworkAction.List:
                await GetKnownNetworks();
                // Known networks are loaded before the scan so the scan's mapping has them to
                // compare against.
                await ScanForNetworks();
                break;
            case NetworkAction.ListKnown:
                await GetKnownNetworks();
                break;
            case NetworkAction.GetCurrent:
                await GetCurrentConnection();
                break;
            case NetworkAction.Connect:
                // A missing network becomes a default Network, Remember defaults to false, and
                // hidden is always false on this path.
                await ConnectToNetwork(args.Network ?? new Network(), args.Password, args.Remember ?? false,false);
                await GetKnownNetworks();
                break;
            case NetworkAction.ConnectHidden:
                if(args.Network is null)
                {
                        deviceContextService.NotificationEvent.Notify("Tried to connect to unknown network.");
                        break;
                }
                await ConnectToHiddenNetwork(args.Network, args.Password, args.Remember ?? false);

                break;
            case NetworkAction.Disconnect:
                await DisconnectFromNetwork();
                break;
            case NetworkAction.Forget:
                // -1 is sent as the ID when the event carries no network.
                await ForgetKnownNetwork(args.Network?.ID ?? -1);
                await GetKnownNetworks();
                break;
            case NetworkAction.DisableSystemWifi:
                await systemWifiService.DisableSystemWifi();
                break;
        }
    }
}
