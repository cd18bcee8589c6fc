using DRARIDEXFlaskClient.API;
using MelmeZo.Flask.Config;
using MelmeZo.Flask.Errors;
using MelmeZo.Flask.Services;
using MelmeZo.Flask.Services.Interfaces;
using MelmeZo.Models.Network;
using System.Windows.Threading;

namespace MelmeZo.Tests;

/// <summary>
/// The jobs that run here, through the program's own services (network jobs through the context
/// and network service the start builds), against the device stand-in.
/// </summary>
[Collection("device")]
public class DeviceTests
{
    /// <summary>
    /// A client on the same address and HttpClient the program's services use, for calls made
    /// straight to the device API without a service in between.
    /// </summary>
    private static Client NewClient() => new(ApiPaths.DeviceURI, MelmeZo.Flask.Services.HttpClient.GetHttpClient());

    /// <summary>
    /// Saves a network directly on the device at priority 0, so a test can start with a saved
    /// network the service has not fetched yet.
    /// </summary>
    private static async Task<SavedNetwork> Save(Client client, string ssid, string? password) =>
        await client.NetworksPUTAsync(new NewNetwork { Ssid = ssid, Password = password, Priority = 0 });

    /// <summary>
    /// The context and network service as the start builds them; the computer's own Wi-Fi is left
    /// alone here. The notes are the notifications the services send.
    /// </summary>
    private static (DeviceContextService, NetworkManagerService, List<string>) Services()
    {
        // Because the test Dispatcher runs actions inline, the tests can assert on notes
        // immediately after awaiting a service call.
        var context = new DeviceContextService(new Dispatcher());
        var notes = new List<string>();
        context.NotificationEvent.NotificationHandler += (_, args) => notes.Add(args.Message);
        return (context, new NetworkManagerService(context, new NoSystemWifi()), notes);
    }

    private sealed class NoSystemWifi : ISystemWifiService
    {
        public Task DisableSystemWifi() => Task.CompletedTask;
    }

    /// <summary>
    /// Maps whatever the call throws through the same lookup the services use, so the result can be
    /// compared with a catalogue entry by reference. The test fails if the call does not throw.
    /// </summary>
    private static async Task<DraridexAPIError> Failure(DraridexAPIAction action, Func<Task> call) =>
        APIErrorHelper.GetDraridexAPIError(action, await Assert.ThrowsAnyAsync<Exception>(call));

    [Fact]
    public async Task ReadsDeviceInformationAndAnUnlicensedCloud()
    {
        var client = NewClient();
        var edge = await client.EdgeAsync();
        var cloud = await client.CloudAsync();

        Assert.Equal("STANDIN-0001", edge.SerialNumber);
        Assert.Equal("02:00:00:00:00:01", edge.MacAddresses.Wifi);
        Assert.False(cloud.Licensed);
    }

    [Fact]
    public async Task ListsScannedNetworksBySsidAndMarksTheSavedOneKnown()
    {
        var (context, service, _) = Services();
        var office = await Save(NewClient(), "Office", "office-password");

        // Known networks are fetched before the scan, so the scanned Office network can be matched
        // with the saved entry and its id.
        await service.GetKnownNetworks();
        await service.ScanForNetworks();

        var home = context.Networks.Single(n => n.SSID == "Home");
        Assert.Equal(2, home.VisibleAPs.Count);
        Assert.Equal(85, home.SignalStrength.Value);
        Assert.False(home.Known);
        Assert.Equal(SecurityMode.Open, context.Networks.Single(n => n.SSID == "Cafe").SecurityType);
        var saved = context.Networks.Single(n => n.SSID == "Office");
        Assert.True(saved.Known);
        Assert.Equal(office.Network_id, saved.ID);
        Assert.False(context.NetworkScanInProgress);
        await service.ForgetKnownNetwork(office.Network_id);
    }

    [Fact]
    public async Task ConnectsToANewNetworkFromTheScanAndSavesIt()
    {
        var (context, service, notes) = Services();
        await service.ScanForNetworks();
        var home = context.Networks.Single(n => n.SSID == "Home");

        // A successful connection also saves the network, so Home then appears in the known list
        // with the id from the scan.
        Assert.True(await service.ConnectToNetwork(home, "home-password", true, false));

        var connection = context.CurrentConnection.Data!;
        Assert.Equal("Home", connection.ConnectionName);
        Assert.True(connection.Network!.Connected);
        Assert.Equal(home.ID, connection.Network.ID);
        Assert.Equal(ConnectionStatusEnum.Connected, context.ConnectionStatus);
        Assert.Contains(await service.GetKnownNetworks(), n => n.SSID == "Home" && n.ID == home.ID);
        Assert.Empty(notes);
        await service.DisconnectFromNetwork();
        await service.ForgetKnownNetwork(home.ID);
    }

    [Fact]
    public async Task AWrongPasswordIsReportedAndTheNewNetworkIsForgottenAgain()
    {
        var (context, service, notes) = Services();
        await service.ScanForNetworks();
        var home = context.Networks.Single(n => n.SSID == "Home");

        // With a wrong password the call returns false, sends exactly one notification, and
        // forgets the network it had just saved, so Home is not known afterwards.
        Assert.False(await service.ConnectToNetwork(home, "not-the-password", true, false));

        Assert.Contains("The password is incorrect.", Assert.Single(notes));
        Assert.Equal(ConnectionStatusEnum.Disconnected, context.ConnectionStatus);
        Assert.DoesNotContain(await service.GetKnownNetworks(), n => n.SSID == "Home");
    }

    [Fact]
    public async Task ConnectsToAnOpenHiddenNetworkWithoutAPassword()
    {
        var (context, service, notes) = Services();
        var hidden = new Network { SSID = "Hidden", VisibleAPs = new(), SecurityType = SecurityMode.Open };

        // No password is passed, since the network is open.
        Assert.True(await service.ConnectToHiddenNetwork(hidden, null, true));

        Assert.Equal("Hidden", context.CurrentConnection.Data!.ConnectionName);
        Assert.Empty(notes);
        await service.DisconnectFromNetwork();
        await service.ForgetKnownNetwork(hidden.ID);
    }

    [Fact]
    public async Task DisconnectsAndTakesASecondDisconnectSilently()
    {
        var (context, service, notes) = Services();
        await service.ScanForNetworks();
        var cafe = context.Networks.Single(n => n.SSID == "Cafe");
        await service.ConnectToNetwork(cafe, null, true, false);

        Assert.True(await service.DisconnectFromNetwork());
        // The second disconnect finds nothing connected and returns false, but unlike forgetting a
        // missing network it sends no notification.
        Assert.False(await service.DisconnectFromNetwork());

        Assert.Empty(notes);
        await service.ForgetKnownNetwork(cafe.ID);
    }

    [Fact]
    public async Task ForgetsASavedNetwork()
    {
        var (context, service, notes) = Services();
        var cafe = await Save(NewClient(), "Cafe", null);
        await service.GetKnownNetworks();

        Assert.True(await service.ForgetKnownNetwork(cafe.Network_id));
        await service.GetKnownNetworks();

        Assert.DoesNotContain(context.KnownNetworks.Data!, n => n.ID == cafe.Network_id);
        // Forgetting an id that is no longer saved returns false and sends exactly one
        // notification with the device's message.
        Assert.False(await service.ForgetKnownNetwork(cafe.Network_id));
        Assert.Equal("The network requested to be forgotten does not exist", Assert.Single(notes));
    }

    [Fact]
    public async Task AnActivationEmailIsRefused()
    {
        var error = await Assert.ThrowsAsync<DraridexAPIError>(() => ActivationService.SendActivateLicenseEmail("owner@example.com"));

        Assert.Same(DraridexAPIError.requestLicenseTokenDeniedByCloud, error);
    }

    [Fact]
    public async Task ASignInEmailIsRefusedOnAnUnactivatedDevice()
    {
        // On an unactivated device the sign-in request ends as a bad request rather than as a
        // refusal by the cloud.
        var error = await Assert.ThrowsAsync<DraridexAPIError>(() => ActivationService.SendRegisterUserEmail("owner@example.com"));

        Assert.Same(DraridexAPIError.requestUserTokenBadRequest, error);
    }

    [Fact]
    public async Task ManualResetNeedsTheDeviceResetCodeAndErasesSavedNetworks()
    {
        var client = NewClient();
        await Save(client, "Cafe", null);

        // The wrong code throws, and Failure maps it to the catalogue entry for an incorrect
        // token.
        var wrong = await Failure(DraridexAPIAction.manualReset, () => client.ManualAsync(new ManualPurge { Token = "WRONG-CODE" }));
        var reset = await client.ManualAsync(new ManualPurge { Token = "RESET-CODE-0000" });

        Assert.Same(DraridexAPIError.manualResetIncorrectToken, wrong);
        // The correct code erases the saved networks without a reboot, so the list can be read
        // from the same server straight away.
        Assert.False(reset.Rebooting);
        Assert.Empty(await client.NetworksAllAsync());
    }

    [Fact]
    public async Task ALogUploadRequestReturnsItsReference()
    {
        var upload = await NewClient().RequestsAsync();

        // Only the form of the reference is checked: any GUID passes.
        Assert.True(Guid.TryParse(upload.Upload_id, out _));
    }
}
