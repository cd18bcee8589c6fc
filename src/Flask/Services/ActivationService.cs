/*
 * Asks the service's API to email a licence-activation or a user-registration token to an address.
 * Each call opens its own HttpClient and logs the attempt, and any failure becomes an API error
 * chosen by action type before it is rethrown.
 */
using MelmeZo.Flask.Config;
using MelmeZo.Flask.Errors;
using MelmeZo.Helpers;
using DRARIDEXFlaskClient.API;
using Serilog;
using System.Net.Http;

namespace MelmeZo.Flask.Services;
public static class ActivationService {
    public static async Task<bool> SendActivateLicenseEmail(string email) {
        try {
            // The using sits inside the try, so a failure while creating or disposing the
            // HttpClient is also mapped to an API error.
            using (System.Net.Http.HttpClient httpClient = HttpClient.GetHttpClient()) {
                var client = new Client(ApiPaths.DeviceURI, httpClient);
                Log.Information("Attempting to send activation email to " + email + "...");
                var req = new TokenRequest() { Email = email };
                await client.LicensePOST2Async(req);
                Log.Information("Successfully sent activation email");
                // The method returns true or throws; it never returns false.
                return true;
            }
        }
        catch (Exception ex) {
            var error = APIErrorHelper.GetDraridexAPIError(DraridexAPIAction.requestLicenseToken, ex);
            Log.Error("Failed to send registration email with message: " + ex.ToString());
            throw error;
        }
    }

    public static async Task<TokenCreation?> SendRegisterUserEmail(string email) {
        // Here the try sits inside the using, so an exception from GetHttpClient reaches the
        // caller unmapped.
        using (System.Net.Http.HttpClient httpClient = HttpClient.GetHttpClient()) {
            try {
                var client = new Client(ApiPaths.DeviceURI, httpClient);
                Log.Information("Attempting to send registration email to " + email + "...");
                var req = new TokenRequest() { Email = email };
                var token = await client.UserAsync(req);
                Log.Information("Successfully sent register email, recieved token: " + token?.ToString());
                // Returns the token the API sent back, which may be null.
                return token;
            }
            catch (Exception ex) {
                var error = APIErrorHelper.GetDraridexAPIError(DraridexAPIAction.requestUserToken, ex);
                Log.Error("Failed to send sign-in email with message: " + ex.ToString());
                throw error;
            }
        }
    }
}
