/*
 * Checks the program's rules without the device: error lookup, signal bands, mapping of scans and
 * connections, country names, state change reports and input validation. Each case uses small
 * inputs, mostly placed on both sides of a boundary. The one test that changes the current culture
 * puts it back in a finally block.
 */
using System.Globalization;
using System.Windows.Threading;
using DRARIDEXFlaskClient.API;
using MelmeZo.Events;
using MelmeZo.Flask.Errors;
using MelmeZo.Flask.Services;
using MelmeZo.Helpers;
using MelmeZo.Models.Device;
using MelmeZo.Models.Network;

namespace MelmeZo.Tests;

/// <summary>
/// The rules the jobs rest on: error lookup, signal bands, network mapping, country names, state
/// changes and input checks.
/// </summary>
public class RulesTests
{
    [Fact]
    public void AStatusTheCatalogueDoesNotListGivesANewErrorThatIsNotIgnorable()
    {
        // 418 is not in the catalogue, so a new error carrying that status is built, and it is
        // neither ignorable nor critical. A 504 on the health check comes out critical.
        var teapot = APIErrorHelper.GetDraridexAPIError(DraridexAPIAction.getConnection, new ApiException("x", 418));
        var gateway = APIErrorHelper.GetDraridexAPIError(DraridexAPIAction.getHealth, new ApiException("x", 504));

        Assert.Equal(418, teapot.HttpCode);
        Assert.False(teapot.Ignorable);
        Assert.False(teapot.Critical);
        Assert.True(gateway.Critical);
        Assert.False(gateway.Ignorable);
    }

    [Fact]
    public void AFailureOutsideTheApiIsCriticalAndKeepsTheProgramsOwnMessage()
    {
        // A refused connection has no HTTP status, so the error gets -1 and is treated as
        // critical.
        var unreachable = APIErrorHelper.GetDraridexAPIError(DraridexAPIAction.getHealth, new HttpRequestException("refused"));
        // The program's own exception keeps its message, stored under the "en" key.
        var tooShort = APIErrorHelper.GetDraridexAPIError(DraridexAPIAction.addSavedNetwork, new DraridexError("The provided password is too short."));
        var known = DraridexAPIError.getConnectionDisconnected;

        Assert.True(unreachable.Critical);
        Assert.False(unreachable.Ignorable);
        Assert.Equal(-1, unreachable.HttpCode);
        Assert.Equal("The provided password is too short.", tooShort.ErrorMessages["en"]);
        // An error that is already a catalogue entry comes back as the same instance, even when
        // passed with a different action.
        Assert.Same(known, APIErrorHelper.GetDraridexAPIError(DraridexAPIAction.addSavedNetwork, known));
    }

    [Fact]
    public void AnErrorMessageCarriesItsCodeAndFallsBackToEnglishWithoutIt()
    {
        var error = DraridexAPIError.getConnectionDisconnected;
        var culture = CultureInfo.CurrentCulture;
        try
        {
            // Under an English culture the message ends with the error code in brackets. Under
            // German it is the plain English text without the code.
            CultureInfo.CurrentCulture = new CultureInfo("en-GB");
            Assert.Equal("There is no network connected. (A-CON1001)", error.Message);
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            Assert.Equal("There is no network connected.", error.Message);
        }
        finally
        {
            // Restored in finally, so a failed assertion does not leave later code running under
            // the German culture.
            CultureInfo.CurrentCulture = culture;
        }
    }

    /// <summary>
    /// 81 is the lowest Excellent, 56 to 80 is Good, 31 to 55 is Moderate and 30 is Poor. Each pair
    /// of cases sits on one boundary.
    /// </summary>
    [Theory]
    [InlineData(81, SignalStrengthEnum.Excellent)]
    [InlineData(80, SignalStrengthEnum.Good)]
    [InlineData(56, SignalStrengthEnum.Good)]
    [InlineData(55, SignalStrengthEnum.Moderate)]
    [InlineData(31, SignalStrengthEnum.Moderate)]
    [InlineData(30, SignalStrengthEnum.Poor)]
    public void SignalPercentagesFallIntoTheirBands(int percentage, SignalStrengthEnum band)
    {
        Assert.Equal(band, SignalStrength.FromPercentage(percentage).StrengthEnum);
    }

    [Fact]
    public void MappingAScanMarksTheCurrentNetworkAndSkipsNamelessOnes()
    {
        var aps = AccessPoint.Map(new List<VisibleAP>
        {
            new() { Ssid = "Home", Signal_strength = 70, Security_mode = "passkey" },
            new() { Ssid = "", Signal_strength = 90, Security_mode = "open" },
        });

        // The third argument is the current network, so the scanned network with the same SSID is
        // marked connected. The access point with an empty SSID yields no network, which leaves
        // exactly one.
        var networks = Network.Map(aps, new List<Network>(), new Network { SSID = "Home" });

        Assert.True(Assert.Single(networks).Connected);
    }

    [Fact]
    public void AWiredOnlyConnectionIsNamedEthernetAndNoLinkMapsToNothing()
    {
        // Only a wired address is set, so the connection is named Ethernet and has no Wi-Fi
        // network. With neither kind of address, Map gives null.
        var wired = new CurrentConnection { Wired_network_addresses = new NetworkAddresses { Local_ip = "10.0.0.5" } };

        Assert.Equal("Ethernet", Connection.Map(wired)!.ConnectionName);
        Assert.Null(Connection.Map(wired)!.Network);
        Assert.Null(Connection.Map(new CurrentConnection()));
    }

    [Theory]
    [InlineData("RU", "Russia")]
    [InlineData("XY", "Unknown Country")]
    [InlineData(null, "Unknown Country")]
    public void ABlockedAddressNamesItsCountry(string? code, string country)
    {
        // The null-forgiving operator lets a null code through, and both a null code and an
        // unknown code give Unknown Country.
        Assert.Equal(country, new BlockedIP { CountryCode = code! }.CountryName);
    }

    [Fact]
    public void EachNewDeviceConfigurationIsReportedOnce()
    {
        var context = new DeviceContextService(new Dispatcher());
        int reports = 0;
        // Counts only the DeviceConfiguration updates among all state changes.
        context.StateChangeEvent.StateChangeHandler += (_, args) => reports += args.Updated == StateUpdate.DeviceConfiguration ? 1 : 0;
        var configuration = new DeviceConfiguration();

        context.DeviceConfiguration = configuration;
        // Setting the same instance a second time raises no report, but a new instance does even
        // though its content is equal: three sets give two reports.
        context.DeviceConfiguration = configuration;
        context.DeviceConfiguration = new DeviceConfiguration();

        Assert.Equal(2, reports);
    }

    [Theory]
    [InlineData("owner@example.com", true)]
    [InlineData("owner@example", false)]
    [InlineData("two@@example.com", false)]
    [InlineData(" ", false)]
    public void EmailAddressesAreChecked(string email, bool valid)
    {
        Assert.Equal(valid, email.IsValidEmail());
    }

    [Theory]
    [InlineData("Office-PC 1", true)]
    [InlineData("PC", false)]
    [InlineData("-OfficePC", false)]
    [InlineData("OfficePC_", false)]
    public void DeviceNamesAreChecked(string name, bool valid)
    {
        Assert.Equal(valid, name.IsValidDeviceName());
    }

    [Theory]
    [InlineData("123456", true)]
    [InlineData("12345", false)]
    [InlineData("12a456", false)]
    public void SignInCodesAreSixDigits(string code, bool valid)
    {
        Assert.Equal(valid, code.IsValidAuthenticationCode());
    }

    [Theory]
    [InlineData("1234567", false)]
    [InlineData("12345678", true)]
    public void NetworkPasswordsNeedEightCharacters(string password, bool valid)
    {
        Assert.Equal(valid, password.IsValidNetworkPassword());
    }
}
