using DRARIDEXFlaskClient.API;
using MelmeZo.Flask.Config;
using MelmeZo.Flask.Errors;
using MelmeZo.Flask.Services;
using MelmeZo.Models.Network;

namespace MelmeZo.Tests;

/// <summary>
/// The jobs that run here, through the program's own API client, models and services, against the
/// device stand-in.
/// </summary>
[Collection("device")]
public class DeviceTests
{
    private static Client NewClient() => new(ApiPaths.DeviceURI, MelmeZo.Flask.Services.HttpClient.GetHttpClient());

    private static async Task<SavedNetwork> Save(Client client, string ssid, string? password) =>
        await client.NetworksPUTAsync(new NewNetwork { Ssid = ssid, Password = password, Priority = 0 });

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
    public async Task ScanGroupsAccessPointsBySsidAndMarksKnownNetworks()
    {
        var client = NewClient();
        var office = await Save(client, "Office", "office-password");
        var known = Network.Map((await client.NetworksAllAsync()).ToList())!;

        var networks = Network.Map(AccessPoint.Map((await client.ScanAsync()).ToList()), known, null);

        var home = networks.Single(n => n.SSID == "Home");
        Assert.Equal(2, home.VisibleAPs.Count);
        Assert.Equal(85, home.SignalStrength.Value);
        Assert.Equal(SecurityMode.Secure, home.SecurityType);
        Assert.False(home.Known);
        Assert.Equal(-1, home.ID);
        Assert.Equal(SecurityMode.Open, networks.Single(n => n.SSID == "Cafe").SecurityType);
        var saved = networks.Single(n => n.SSID == "Office");
        Assert.True(saved.Known);
        Assert.Equal(office.Network_id, saved.ID);
        await client.NetworksDELETEAsync(office.Network_id);
    }

    [Fact]
    public async Task AddsListsAndForgetsASavedNetwork()
    {
        var client = NewClient();
        var added = await Save(client, "Cafe", null);
        Assert.Contains(await client.NetworksAllAsync(), n => n.Network_id == added.Network_id && n.Ssid == "Cafe");

        await client.NetworksDELETEAsync(added.Network_id);

        Assert.DoesNotContain(await client.NetworksAllAsync(), n => n.Network_id == added.Network_id);
        var again = await Failure(DraridexAPIAction.deleteSavedNetwork, () => client.NetworksDELETEAsync(added.Network_id));
        Assert.Same(DraridexAPIError.deleteSavedNetworkNotFound, again);
    }

    [Fact]
    public async Task ConnectsToASavedNetworkAndMapsTheConnection()
    {
        var client = NewClient();
        var home = await Save(client, "Home", "home-password");

        var connection = Connection.Map(await client.ConnectionPUTAsync(new PutConnection { Network_id = home.Network_id }))!;

        Assert.Equal("Home", connection.ConnectionName);
        Assert.True(connection.Network!.Connected);
        Assert.Equal(home.Network_id, connection.Network.ID);
        Assert.Equal(SignalStrengthEnum.Excellent, connection.Network.SignalStrength.StrengthEnum);
        Assert.True(connection.InternetAccess);
        Assert.Equal("192.168.1.1", connection.WirelessNetworkAddresses.Gateway_ip);
        await client.ConnectionDELETEAsync();
        await client.NetworksDELETEAsync(home.Network_id);
    }

    [Fact]
    public async Task AWrongNetworkPasswordIsReportedAsIncorrect()
    {
        var client = NewClient();
        var home = await Save(client, "Home", "not-the-password");

        var error = await Failure(DraridexAPIAction.initiateConnection,
            () => client.ConnectionPUTAsync(new PutConnection { Network_id = home.Network_id }));

        Assert.Same(DraridexAPIError.initiateConnectionIncorrectPassword, error);
        await client.NetworksDELETEAsync(home.Network_id);
    }

    [Fact]
    public async Task DisconnectsAndReportsAnAlreadyDisconnectedDeviceAsIgnorable()
    {
        var client = NewClient();
        var cafe = await Save(client, "Cafe", null);
        await client.ConnectionPUTAsync(new PutConnection { Network_id = cafe.Network_id });

        await client.ConnectionDELETEAsync();

        var current = await Failure(DraridexAPIAction.getConnection, () => client.ConnectionGETAsync());
        var again = await Failure(DraridexAPIAction.endConnection, () => client.ConnectionDELETEAsync());
        Assert.True(current.Ignorable);
        Assert.Same(DraridexAPIError.endConnectionAlreadyDisconnected, again);
        Assert.True(again.Ignorable);
        await client.NetworksDELETEAsync(cafe.Network_id);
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
        var error = await Assert.ThrowsAsync<DraridexAPIError>(() => ActivationService.SendRegisterUserEmail("owner@example.com"));

        Assert.Same(DraridexAPIError.requestUserTokenBadRequest, error);
    }

    [Fact]
    public async Task ManualResetNeedsTheDeviceResetCodeAndErasesSavedNetworks()
    {
        var client = NewClient();
        await Save(client, "Cafe", null);

        var wrong = await Failure(DraridexAPIAction.manualReset, () => client.ManualAsync(new ManualPurge { Token = "WRONG-CODE" }));
        var reset = await client.ManualAsync(new ManualPurge { Token = "RESET-CODE-0000" });

        Assert.Same(DraridexAPIError.manualResetIncorrectToken, wrong);
        Assert.False(reset.Rebooting);
        Assert.Empty(await client.NetworksAllAsync());
    }

    [Fact]
    public async Task ALogUploadRequestReturnsItsReference()
    {
        var upload = await NewClient().RequestsAsync();

        Assert.True(Guid.TryParse(upload.Upload_id, out _));
    }
}
