/*
 * Connects to the edge device's HTTP API, checks its model, cloud link and license, and keeps the
 * shared device context in step with the results. InitializeDevice drives start-up: CheckSetup
 * reads the device and its license, then GetCurrentUser looks for an existing session, and if none
 * is found AuthenticateWithCredentials signs in from the Windows credential store. Authenticate
 * saves credentials under one fixed target, AuthenticateWithCredentials reads them back, and
 * Deauthenticate deletes them. Most calls are started by the AuthenticationEvent handler. Results
 * go back through context properties, state changes and notifications, so most failures are
 * reported rather than thrown.
 */
using DRARIDEXFlaskClient.API;
using MelmeZo.Models.Device;
using Serilog;
using System.Diagnostics;
using Microsoft.Extensions.DependencyInjection;
using MelmeZo.Models;
using MelmeZo.Services;
using MelmeZo.Events;
using MelmeZo.Flask.Config;
using MelmeZo.Events.Actions;
using System.Net.Http;
using System.Linq;
using System.Security;
using MelmeZo.Helpers;
using MelmeZo.Events.EventArgs;
using MelmeZo.Flask.Errors;
using System.Text.Json;
using CredentialManagement;
using User = MelmeZo.Models.Device.User;

namespace MelmeZo.Flask.Services
{
    /// <summary>
    /// Every API method creates its own client from HttpClient.GetHttpClient, disposes it when the
    /// method returns, and keeps no connection state between calls.
    /// </summary>
    public class AuthenticationService : IAuthenticationService
    {
        /// <summary>
        /// Shared context that this service reads and writes: device state, configuration, user,
        /// license, user list and log upload status, plus the events used to notify the UI and
        /// report failures.
        /// </summary>
        private readonly IDeviceContextService deviceContextService;

        /// <summary>
        /// The one generic credential target used for this app's sign-in. Every save replaces the
        /// stored entry, so at most one set of credentials is kept for auto sign-in at a time.
        /// </summary>
        public const string CredentialTarget = "DRARIDEXUserAuthFlask";

        /// <summary>
        /// Subscribes to the authentication event right away, so any action raised on the shared
        /// context after construction is handled by OnAuthenticate.
        /// </summary>
        public AuthenticationService(IDeviceContextService deviceContextService)
        {
            this.deviceContextService = deviceContextService;

            deviceContextService.AuthenticationEvent.AuthenticationEventHandler += OnAuthenticate;
        }


        /// <summary>
        /// Probes a device at a bare IP over HTTPS and reports whether its edge info could be read.
        /// Only ApiException can trigger a retry; any other exception, such as a connection
        /// failure, returns false at once.
        /// </summary>
        public async Task<bool> ScanForDevice(string ip, bool shouldRetry, int attempt = 1)
        {
            // Attempts are counted from 1, so at most ten requests are made. The call made with
            // attempt 11 returns false without sending a request.
            if (attempt > 10)
            {
                return false;
            }

            try
            {
                // Uses the given IP rather than the configured device URI, so this can check an
                // address before it becomes the active device.
                using var httpClient = HttpClient.GetHttpClient();
                Client client = new Client("https://" + ip, httpClient);
                await client.EdgeAsync();
                Log.Information("Successfully retrieved edge info");
                return true;
            }
            catch (ApiException e)
            {
                // A 503 is always retried. Any other API error is retried only when shouldRetry is
                // true. For example, with shouldRetry false, a 404 is logged and returns false on
                // the first attempt.
                if (e.StatusCode == 503 || shouldRetry)
                {
                    await Task.Delay(1000);
                    // Each retry waits one second first, so a device that keeps answering 503
                    // causes ten requests and ten one-second waits before false is returned.
                    return await ScanForDevice(ip, shouldRetry, attempt + 1);
                }
                Log.Error(e.Message, e.StackTrace);
                return false;
            }
            catch (Exception e)
            {
                Log.Error(e.Message, e.StackTrace);
                return false;
            }
        }

        /// <summary>
        /// Reads edge and cloud info from the configured device and merges them into one
        /// DeviceConfiguration. The result is stored on the shared context and also returned.
        /// </summary>
        public async Task<DeviceConfiguration> CheckSetup()
        {
            try
            {
                using var httpClient = HttpClient.GetHttpClient();
                Client client = new Client(ApiPaths.DeviceURI, httpClient);
                Edge edge = await client.EdgeAsync();
                // The two requests run one after the other. If either fails, nothing is stored and
                // the previous DeviceConfiguration on the context stays in place.
                Cloud cloud = await client.CloudAsync();

                DeviceConfiguration configuration = new DeviceConfiguration
                {
                    DeviceModel = edge.Model,
                    DeviceSoftwareVersion = edge.SoftwareVersion,
                    SerialNumber = edge.SerialNumber,
                    WifiMacAddress = edge.MacAddresses.Wifi,
                    EthernetMacAddress = edge.MacAddresses.Ethernet,
                    MicrosegmentMacAddress = edge.MacAddresses.MicroSegment,
                    CloudConnected = cloud.Connected,
                    Licensed = cloud.Licensed
                };

                // This is saved before the caller looks at Licensed, so other parts of the app can
                // read the new configuration even if sign-in later fails.
                deviceContextService.DeviceConfiguration = configuration;
                return configuration;

            }
            catch (Exception e)
            {
                // Turns any failure into the app's API error type and rethrows it, so
                // InitializeDevice's catch sets the Error state and shows the message.
                var error = APIErrorHelper.GetDraridexAPIError(DraridexAPIAction.getHealth, e);
                throw error;
            }

        }



        // SETUP PROCESS: 1.Check System Status, 2.Authenticate To Draridex Server, 3.Check Network Status, 4.Check Connection Status
        public async Task InitializeDevice()
        {
            // The whole sequence is in one try: a throw from CheckSetup skips the license branch
            // and the network events and goes straight to the Error state.
            try
            {
                DeviceConfiguration configuration = await CheckSetup();
                if (configuration.Licensed)
                {
                    //Must use getCurrentUser to see if user is authentied via another means, such as web. 
                    Result<UserInfo> currentUser = await GetCurrentUser();
                    // GetCurrentUser never throws; it returns Error with null Data on failure, so
                    // any failure to read the session counts as no current user and leads to the
                    // stored credential fallback.
                    if (currentUser.Data != null)
                    {
                        Log.Information("A user with the id " + currentUser.Data.ID + " is currently authenticated.");
                        // Only UserName is set here, with no AuthToken, because a session found on
                        // the device has no password known to this client.
                        deviceContextService.User = new Result<User>
                        {
                            Data = new User
                            {
                                UserName = currentUser.Data.ID
                            }
                        };
                    }
                    else
                    {
                        //so this is the meat and potatoes. A device IS licensed, however, no authenticated user is present from get current user.
                        Log.Information("No current user found. Falling back to stored credentials");
                        // On success, Authenticate has already put the user on the context, so
                        // only a log line is needed in that branch.
                        bool authResult = await AuthenticateWithCredentials();

                        if (authResult)
                        {
                            //If the user is licensed but not authenticated we can use stored credentials to authenticate the device and set to AUTHENTICATED.
                            // If don't have stored credentials we set license to ACTIVATED and show them the activation menu. Which I think is what is already happening.
                            Log.Information("Auth successful, changing state to Authenticated");
                        }
                        else
                        {
                            // If we fail to authenticate password, assume the device is in inactive state.
                            deviceContextService.DeviceState = DeviceStateEnum.ActivatedNotAuthenticated;
                            Log.Information("Auth failed, changing state to Activated");
                        }
                    }
                }
                else
                {
                    Log.Information("The device is not licensed. Activated set to false.");
                    deviceContextService.DeviceState = DeviceStateEnum.Unactivated;
                }

                // Both network requests are raised after every path that does not throw, licensed
                // or not. They are skipped only when setup fails.
                deviceContextService.NetworkEvent.CreateEvent(NetworkAction.List);
                deviceContextService.NetworkEvent.CreateEvent(NetworkAction.GetCurrent);
            }
            catch (Exception e)
            {
                // Any exception, including the one rethrown by CheckSetup, puts the device into
                // the Error state and shows the message to the user.
                Log.Error("There was an error during setup. The message is: " + e.Message);
                deviceContextService.DeviceState = DeviceStateEnum.Error;
                deviceContextService.NotificationEvent.Notify("There was an error preparing your device for use: " + e.Message);
            }


        }

        /// <summary>
        /// Registers a license with the device using the user's email and token, plus this
        /// machine's name and OS. It then signs in with the credentials the device returns and runs
        /// setup again. It returns true once all of this finishes, and false if any throwing step
        /// fails.
        /// </summary>
        public async Task<bool> ActivateLicense(string email, string token, string nickname)
        {
            // Machine_name and Custom both hold this PC's name, and nickname goes into
            // Friendly_name.
            LicenseRegisterRequest license = new LicenseRegisterRequest
            {
                Email = email,
                Operating_system = WindowHelpers.FriendlyName(Environment.OSVersion),
                Friendly_name = nickname,
                Machine_name = Environment.MachineName,
                Custom = Environment.MachineName,
                Token = token
            };

            Log.Information("Beginning license activation with object: " + license.ToString());

            // Let the device work in the background while we activate by stashing it in the background
            try
            {
                using var httpClient = HttpClient.GetHttpClient();
                Client client = new Client(ApiPaths.DeviceURI, httpClient);
                //prevent any later state setting from our other processes since we put in this task.
                await Task.Run(async () =>
                {
                    // Setting Activating inside the awaited task marks the device as busy before
                    // the license POST is sent.
                    deviceContextService.DeviceState = DeviceStateEnum.Activating;
                    Login login = await client.LicensePOSTAsync(license);

                    Log.Information("Successfully POSTed license, recieved user: " + login.Id.ToString());
                    // The id and password returned by the license POST become the stored sign-in,
                    // because Authenticate saves them to the credential store.
                    await Authenticate(login.Id.ToString(), login.Password);

                    // Waits two seconds before InitializeDevice re-reads the license and session,
                    // so setup runs against the newly licensed device.
                    await Task.Delay(2000);
                    await InitializeDevice();
                    // InitializeDevice reports its own failure and leaves the Error state, so
                    // success is announced only without it.
                    if (deviceContextService.DeviceState != DeviceStateEnum.Error)
                    {
                        Log.Information("Device Activation is successful.");
                        deviceContextService.NotificationEvent.Notify("Your Draridex device has been successfully activated.");
                    }
                });
                // Reached only after the awaited task finishes. An exception from the POST or from
                // setup inside the task is caught below instead.
                return true;
            }
            catch (Exception e)
            {
                // Reports the failure as a License state change and returns the device to
                // Unactivated, replacing the Activating state set inside the task.
                var error = APIErrorHelper.GetDraridexAPIError(DraridexAPIAction.activateLicense, e);

                deviceContextService.StateChangeEvent.ChangeState(StateUpdate.License, error.Message, DraridexAPIAction.activateLicense);
                deviceContextService.DeviceState = DeviceStateEnum.Unactivated;
                return false;
            }
        }
        /// <summary>
        /// Opens a device session with a GUID login and password. On success it puts the user on
        /// the context and returns true; any failure is reported as a User state change and returns
        /// false.
        /// </summary>
        public async Task<bool> Authenticate(string login, string password)
        {

            try
            {
                using var httpClient = HttpClient.GetHttpClient();
                Client client = new Client(ApiPaths.DeviceURI, httpClient);
                // Guid.Parse runs before SaveCredential, so a login that is not a GUID throws into
                // the catch and nothing is written to the credential store.
                Login session = new Login
                {
                    Id = Guid.Parse(login),
                    Password = password
                };

                Log.Information("Beginning username/password auth with user: " + session.Id.ToString());

                await client.SessionPOSTAsync(session);

                // Overwrites the single entry under CredentialTarget once the session is open, so
                // the most recent successful sign-in becomes the one used for auto sign-in.
                SaveCredential(login, password);

                Log.Information("Successful username/password auth with user: " + login);
                // The password is kept in AuthToken on the context user; UserName holds the GUID
                // login string.
                User user = new User
                {
                    AuthToken = password,
                    UserName = login,
                };

                deviceContextService.User = new Result<User>
                {
                    Data = user
                };
                return true;
            }
            catch (Exception e)
            {
                // Failures are not rethrown. Callers get only the false return value, and the UI
                // learns of the failure through the state change.
                var error = APIErrorHelper.GetDraridexAPIError(DraridexAPIAction.createSession, e);

                deviceContextService.StateChangeEvent.ChangeState(StateUpdate.User, error.Message, DraridexAPIAction.createSession);
                return false;
            }
        }

        /// <summary>
        /// Signs in with the credentials kept under CredentialTarget. It returns false when none
        /// are stored, when loading them throws, or when Authenticate fails.
        /// </summary>
        public async Task<bool> AuthenticateWithCredentials()
        {

            try
            {
                using Credential credential = new Credential();
                credential.Target = CredentialTarget;
                credential.Type = CredentialType.Generic;

                // Checking Exists first lets an empty store return false with a log entry instead
                // of Load failing.
                if (!credential.Exists())
                {
                    Log.Error("Could not find any stored credentials");
                    return false;
                }
                credential.Load();

                Log.Information("Found user credentials, beginning authentication...");
                bool success = await Authenticate(credential.Username, credential.Password);
                credential.Dispose();
                return success;
            }
            catch
            {
                // Any exception from the credential store is treated as a failed sign-in so that
                // InitializeDevice can fall back to the ActivatedNotAuthenticated state.
                return false;
            }
        }

        /// <summary>
        /// Signs out by deleting the stored user on the device and then removing the local
        /// credential. It then runs setup again so the context shows the signed-out state.
        /// </summary>
        public async Task Deauthenticate()
        {
            try
            {
                using var httpClient = HttpClient.GetHttpClient();
                Client client = new Client(ApiPaths.DeviceURI, httpClient);
                using Credential credential = new Credential();
                credential.Target = CredentialTarget;
                credential.Type = CredentialType.Generic;

                Log.Information("Attempting to sign out user...");
                if (credential.Exists())
                {
                    credential.Load();
                    // The user deleted on the device is the one named in the stored credential,
                    // not the user currently on the context.
                    await client.UsersDELETE2Async(credential.Username);
                    credential.Delete(); //delete so they can't auto authenticate.

                    deviceContextService.NotificationEvent.Notify("Signed out successfully.");
                    // Re-running setup after the credential is gone means the stored credential
                    // fallback finds nothing, unless the device still reports a session.
                    await InitializeDevice();
                    Log.Information("User successfully signed out.");
                }
                else //otherwise if we don't have any credential saved then we can just send the null out. It doesn't actually matter
                {
                    Log.Error("No stored credentials were found. Unable to properly sign out.");
                    // With no stored credential, no device call is made; only the context user is
                    // cleared.
                    deviceContextService.User = new Result<User>
                    {
                        Data = null
                    };
                }
            }
            catch (Exception e)
            {
                // Ignorable errors are only logged. Others are also shown to the user. In either
                // case the credential is kept if the failure came before Delete.
                var error = APIErrorHelper.GetDraridexAPIError(DraridexAPIAction.deleteSpecificUser, e);
                if (!error.Ignorable)
                {
                    deviceContextService.NotificationEvent.Notify(error.Message);
                }
                Log.Error("There was an unexpected error signing out the user. Perhaps there are auth problems. Message: " + e.Message);
            }


        }

        /// <summary>
        /// Reads the device's current session and maps it to UserInfo. Any failure, including a
        /// date that cannot be parsed, is returned in Error with null Data instead of being thrown.
        /// </summary>
        public async Task<Result<UserInfo>> GetCurrentUser()
        {

            try
            {
                using var httpClient = HttpClient.GetHttpClient();
                Client client = new Client(ApiPaths.DeviceURI, httpClient);
                Log.Information("Attempting to retrieve current user...");
                // The session can exist because the user signed in somewhere other than this app,
                // which is why InitializeDevice checks it before using stored credentials.
                CurrentUser user = await client.SessionGETAsync();
                Log.Information("Successfully retrieved current user: " + user.Id.ToString());

                return new Result<UserInfo>()
                {
                    Data = new UserInfo()
                    {
                        DeviceName = user.Machine_name,
                        OperatingSystem = user.Operating_system,
                        ID = user.Id.ToString(),
                        Nickname = user.Machine_name,
                        DateCreated = DateTime.Parse(user.Created),
                        DateLastLoggedIn = DateTime.Parse(user.Created)
                    }
                };
            }
            catch (Exception e)
            {
                var error = APIErrorHelper.GetDraridexAPIError(DraridexAPIAction.getSession, e);
                // Only the message is kept, so callers can tell success from failure only by
                // checking whether Data is null.
                return new Result<UserInfo> { Error = error.Message };
            }
        }

        /// <summary>
        /// Lists all users on the device and flags the one whose id matches the current session.
        /// Any failure is returned in Error.
        /// </summary>
        public async Task<Result<List<UserInfo>>> GetUsers()
        {
            try
            {
                using var httpClient = HttpClient.GetHttpClient();
                Client client = new Client(ApiPaths.DeviceURI, httpClient);
                // The current user is fetched first so each entry can be compared with it. If that
                // lookup fails, no entry is marked as current, but the list is still returned.
                Result<UserInfo> currentUser = await GetCurrentUser();
                Log.Information("Attempting to retrieve list of users...");
                ICollection<DRARIDEXFlaskClient.API.User> userList = await client.UsersAllAsync();
                List<UserInfo> users = new List<UserInfo>();

                foreach (var user in userList)
                {
                    // IDs are compared as GUID strings from the same ToString format. A Created or
                    // Last_login value that DateTime.Parse rejects throws into the catch and fails
                    // the whole list.
                    users.Add(new UserInfo
                    {
                        DeviceName = user.Machine_name,
                        OperatingSystem = user.Operating_system,
                        ID = user.Id.ToString(),
                        Nickname = user.Machine_name,
                        IsCurrentUser = (currentUser.Data != null) && user.Id.ToString() == currentUser.Data.ID,
                        DateCreated = DateTime.Parse(user.Created),
                        DateLastLoggedIn = DateTime.Parse(user.Last_login)
                    });
                }
                Log.Information("Successfully fetched users: " + users.ToString());

                return new Result<List<UserInfo>>()
                {
                    Data = users
                };
            }
            catch (Exception e)
            {
                Log.Error("Failed to fetch the list of users with message:" + e.ToString());
                var error = APIErrorHelper.GetDraridexAPIError(DraridexAPIAction.getAllUsers, e);
                // The full exception is logged, but the caller gets only the converted message.
                return new Result<List<UserInfo>>() { Error = error.Message };
            }
        }

        /// <summary>
        /// Deactivation is never sent to the device; it always completes with false.
        /// </summary>
        public Task<bool> DeleteLicense()
        {
            Log.Information("Deactivating a license is not supported.");
            return Task.FromResult(false);
        }


        /// <summary>
        /// Reads the device's license state and maps it to the app's License model. Failures are
        /// returned in Error rather than thrown.
        /// </summary>
        public async Task<Result<License>> GetDeviceLicense()
        {
            try
            {
                using var httpClient = HttpClient.GetHttpClient();
                Client client = new Client(ApiPaths.DeviceURI, httpClient);
                Log.Information("Attempting to fetch device license information...");
                LicenseState devLic = await client.LicenseGETAsync();

                // Details holds just one key, "licensed", with the bool as text, for example
                // "True" when the device is licensed.
                License lic = new License
                {
                    Details = new Dictionary<string, string> { { "licensed", devLic.Licensed.ToString() } },
                    Valid = devLic.Licensed,
                    TrustedName = devLic.Trusted_name,
                    FriendlyName = devLic.Friendly_name
                };

                Log.Information("Successfully fetched device license: " + lic.ToString());
                return new Result<License>()
                {
                    Data = lic
                };

            }
            catch (Exception e)
            {
                // A failed read returns a Result whose Data is null. OnAuthenticate stores that
                // Result on the context anyway.
                var error = APIErrorHelper.GetDraridexAPIError(DraridexAPIAction.getLicense, e);
                return new Result<License>() { Error = error.Message };
            }
        }

        /// <summary>
        /// Creates a user on the device from an existing token id and token, then signs in with the
        /// login the device returns.
        /// </summary>
        public async Task RegisterUser(string username, string password, string nickname)
        {
            try
            {
                using var httpClient = HttpClient.GetHttpClient();
                Client client = new Client(ApiPaths.DeviceURI, httpClient);


                // username must be a GUID, because it is parsed into Token_id; otherwise the parse
                // throws into the catch before any request is sent.
                UserCreation newUser = new UserCreation
                {
                    Token = password,
                    Token_id = Guid.Parse(username),
                    Machine_name = Environment.MachineName,
                    Operating_system = WindowHelpers.FriendlyName(Environment.OSVersion),
                    Custom = nickname
                };
                Log.Information("Attempting to register new user...");
                Login user = await client.UsersPOSTAsync(newUser);
                Log.Information("User POSTed successfully. Attempting to create session...");
                // The new user's id and password, not the ones passed in, are what Authenticate
                // saves as the stored credential.
                await Authenticate(user.Id.ToString(), user.Password);
                Log.Information("User session created successfully. User registration is complete.");
                deviceContextService.NotificationEvent.Notify("Signed in successfully.");
            }
            catch (Exception e)
            {
                Log.Error("Failed to register new user with message: " + e.ToString());
                // Failures are reported as a User state change, so callers awaiting this method
                // never see an exception.
                var error = APIErrorHelper.GetDraridexAPIError(DraridexAPIAction.createUser, e);
                deviceContextService.StateChangeEvent.ChangeState(StateUpdate.User, error.Message, DraridexAPIAction.createUser);

            }
        }

        /// <summary>
        /// Deletes one user on the device by id. Local stored credentials are not touched, even if
        /// the deleted user is the one stored.
        /// </summary>
        public async Task DeleteUser(string username)
        {
            try
            {
                using var httpClient = HttpClient.GetHttpClient();
                Log.Information("Attempting to delete user: " + username);
                Client client = new Client(ApiPaths.DeviceURI, httpClient);

                await client.UsersDELETE2Async(username);
                Log.Information("Successfully deleted user: " + username);
            }
            catch (Exception e)
            {
                // Failures go to the UI as a User state change and are not rethrown, so
                // OnAuthenticate still refreshes the user list afterwards.
                var error = APIErrorHelper.GetDraridexAPIError(DraridexAPIAction.deleteSpecificUser, e);
                deviceContextService.StateChangeEvent.ChangeState(StateUpdate.User, error.Message, DraridexAPIAction.deleteSpecificUser);
                Log.Error("Deleting the user has failed with the message: " + e.ToString());
            }
        }

        /// <summary>
        /// Asks the device to factory reset itself, waits for the timeout it reports, and then sets
        /// the next state according to whether it says it is rebooting.
        /// </summary>
        public async Task AutomaticReset()
        {
            try
            {
                using var httpClient = HttpClient.GetHttpClient();
                Client client = new Client(ApiPaths.DeviceURI, httpClient);
                Log.Information("Attempting to automatically factory reset...");
                var purgeResponse = await client.AutomaticAsync();
                //Down stream web api has a grace period of 20 seconds in which it 
                //cancels the timeout to allow time to respond before rebooting. Let's accomodate for that.
                await Task.Delay(Convert.ToInt32(purgeResponse.Timeout) * 1000); //conver seconds to ms time

                // Rebooting means the device will come back by itself. Otherwise the app moves to
                // Disconnected and asks the user to reboot.
                if (purgeResponse.Rebooting)
                {
                    deviceContextService.NotificationEvent.Notify("Your settings and data have been erased. Your device is now rebooting.");
                    deviceContextService.DeviceState = DeviceStateEnum.Rebooting;
                }
                else
                {
                    deviceContextService.NotificationEvent.Notify("Your settings and data have been erased. Please reboot your device.");
                    deviceContextService.DeviceState = DeviceStateEnum.Disconnected;
                }

                Log.Information("Automatic factory reset successful. Woohoo");

            }
            catch (Exception e)
            {
                // Ignorable errors change no state and show no message; they are only logged.
                var error = APIErrorHelper.GetDraridexAPIError(DraridexAPIAction.automaticReset, e);

                //if the error cannot be ignored use a notification event to notify the user
                if (!error.Ignorable)
                {
                    deviceContextService.NotificationEvent.Notify(error.Message);
                }
                Log.Error("Manual factory reset has failed with the error message: " + e.ToString());
            }
        }

        /// <summary>
        /// Factory resets the device using a code the user enters. Unlike the automatic reset, the
        /// next state is set as soon as the response arrives, with no wait.
        /// </summary>
        public async Task ManualReset(string token)
        {
            try
            {
                using var httpClient = HttpClient.GetHttpClient();
                Client client = new Client(ApiPaths.DeviceURI, httpClient);
                Log.Information("Attempting to manually factory reset with code...");

                ManualPurge purgeRequest = new ManualPurge
                {
                    Token = token
                };
                // The response is serialized to the log as-is, so its reboot flag and other fields
                // can be seen later.
                var purgeResponse = await client.ManualAsync(purgeRequest);
                Log.Information(JsonSerializer.Serialize(purgeResponse));

                // Same choice as AutomaticReset: Rebooting if the device says it is restarting,
                // otherwise Disconnected.
                if (purgeResponse.Rebooting)
                {
                    deviceContextService.NotificationEvent.Notify("Factory reset has succeeded. Your device is now rebooting.");
                    deviceContextService.DeviceState = DeviceStateEnum.Rebooting;
                }
                else
                {
                    deviceContextService.NotificationEvent.Notify("Factory reset has succeeded. Please reboot your device.");
                    deviceContextService.DeviceState = DeviceStateEnum.Disconnected;
                }
                Log.Information("Manual factory reset successful. Woohoo");

            }
            catch (Exception e)
            {
                // Only non-ignorable errors reach the user. The device state is left as it was
                // before the call.
                var error = APIErrorHelper.GetDraridexAPIError(DraridexAPIAction.manualReset, e);

                //if the error cannot be ignored use a notification event to notify the user
                if (!error.Ignorable)
                {
                    deviceContextService.NotificationEvent.Notify(error.Message);
                }
                Log.Error("Manual factory reset has failed with the error message: " + e.ToString());
            }

        }

        /// <summary>
        /// Asks the device to upload its logs and records the result in LogUploadStatus, which
        /// other parts of the app read to show progress.
        /// </summary>
        public async Task UploadLogs()
        {
            using var httpClient = HttpClient.GetHttpClient();
            // The timeout is set before the client makes its first request, because HttpClient
            // rejects timeout changes after a request has started. Five minutes leaves room for
            // the device to finish the upload.
            httpClient.Timeout = TimeSpan.FromMinutes(5);

            Client client = new Client(ApiPaths.DeviceURI, httpClient);
            Log.Information("Attempting to request log upload");
            try
            {
                var logResponse = await client.RequestsAsync();
                // Data holds the device's response on a normal return; the catch below also
                // records success, but with null Data.
                deviceContextService.LogUploadStatus = new Result<FileUploadSuccess>() { Data = logResponse };
                Log.Information("Successfully uploaded logs");
            }
            catch (ApiException)
            {
                //swagger doesn't return an entity and sywagger defines a response type
                //Therefore, for it to not throw an exception requires that we catch it
                Log.Information("Successfully uploaded logs");
                deviceContextService.LogUploadStatus = new Result<FileUploadSuccess>() { Data = null };
            }
            catch (Exception e)
            {
                // An ignorable error leaves LogUploadStatus as it was. Only a non-ignorable one
                // records an Error and notifies the user.
                var error = APIErrorHelper.GetDraridexAPIError(DraridexAPIAction.requestLogUpload, e);

                //if the error cannot be ignored use a notification event to notify the user
                if (!error.Ignorable)
                {
                    deviceContextService.NotificationEvent.Notify(error.Message);
                    deviceContextService.LogUploadStatus = new Result<FileUploadSuccess>() { Error = e.Message };
                }
            }

        }

        /// <summary>
        /// Asks the device to restart. The Rebooting state is set only after the request returns
        /// without error.
        /// </summary>
        public async Task Reboot()
        {
            using var httpClient = HttpClient.GetHttpClient();
            Client client = new Client(ApiPaths.DeviceURI, httpClient);
            Log.Information("Attempting to reboot");
            try
            {
                await client.RebootAsync();
                // The state is set before the notification, so handlers reacting to the message
                // already see Rebooting.
                deviceContextService.DeviceState = DeviceStateEnum.Rebooting;
                deviceContextService.NotificationEvent.Notify("Your device is rebooting...");
                Log.Information("Successfully rebooting");
            }
            catch (Exception e)
            {
                var error = APIErrorHelper.GetDraridexAPIError(DraridexAPIAction.performReboot, e);

                //if the error cannot be ignored use a notification event to notify the user
                if (!error.Ignorable)
                {
                    deviceContextService.NotificationEvent.Notify(error.Message);
                }

                // This state change is raised for every failure, including ignorable ones that
                // showed no notification.
                deviceContextService.StateChangeEvent.ChangeState(StateUpdate.DeviceState, error.Message, DraridexAPIAction.performReboot);
            }
        }

        /// <summary>
        /// Writes the credential to the Windows credential store under CredentialTarget, replacing
        /// any earlier entry.
        /// </summary>
        private void SaveCredential(string username, string password)
        {
            try
            {
                Credential cred = new Credential(username, password, CredentialTarget, CredentialType.Generic);
                // LocalComputer persistence keeps the entry across logons for this Windows user on
                // this machine, which is what lets InitializeDevice sign in on a later run.
                cred.PersistanceType = PersistanceType.LocalComputer;
                cred.Save();
            }
            catch
            {
                // A save failure is only logged, so Authenticate still goes on to open the
                // session.
                Log.Error("There was an error saving credentials. This is a pretty serious problem.");
            }
        }

        /// <summary>
        /// Sends each authentication action from the shared event to the matching method. Actions
        /// that produce data write it back to the context. Being async void, the handler returns to
        /// the event raiser at the first await, so the raiser cannot wait for it to finish.
        /// </summary>
        private async void OnAuthenticate(object sender, AuthenticationEventArgs args)
        {
            switch (args.Action)
            {
                case AuthenticationAction.Authenticate:
                    if (args.User == null || args.Password == null)
                    {
                        deviceContextService.NotificationEvent.Notify("Tried to authenticate but username and/or password missing.");
                    }
                    await Authenticate(args?.User?.UserName ?? string.Empty, args?.Password ?? string.Empty);
                    break;
                case AuthenticationAction.Deauthenticate:
                    await Deauthenticate();
                    break;
                case AuthenticationAction.RegisterUser:
                    if (args.User == null || args.Password == null)
                    {
                        deviceContextService.NotificationEvent.Notify("Tried to authenticate but username and/or password missing.");
                    }
                    // For registration, AuthToken carries the existing token id, Password the
                    // token, and DeviceName the nickname.
                    await RegisterUser(args?.User?.AuthToken ?? string.Empty, args?.Password ?? string.Empty, args?.User?.DeviceName ?? string.Empty);
                    break;
                case AuthenticationAction.Autoauthenticate:
                    await AuthenticateWithCredentials();
                    break;
                case AuthenticationAction.CheckLicense:
                    // The Result is stored even when it holds only an Error, so the context
                    // License can have null Data.
                    deviceContextService.License = await GetDeviceLicense();
                    break;
                case AuthenticationAction.InitializeDevice:
                    await InitializeDevice();
                    break;
                case AuthenticationAction.ActivateLicense:
                    // Activation is skipped, with a notice, when there is no user or the token is
                    // empty, so no request is sent in that case.
                    if (args.User == null || args.User.AuthToken == string.Empty)
                    {
                        deviceContextService.NotificationEvent.Notify("Missing information needed to activate license");
                        break;
                    }
                    // The user object is reused for activation: UserName carries the email,
                    // AuthToken the license token, and DeviceName the nickname.
                    await ActivateLicense(args?.User?.UserName ?? string.Empty, args?.User?.AuthToken ?? string.Empty, args?.User?.DeviceName ?? string.Empty);
                    break;
                case AuthenticationAction.DeactivateLicense:
                    await DeleteLicense();
                    break;
                case AuthenticationAction.ListUsers:
                    deviceContextService.AllUsers = await GetUsers();
                    break;
                case AuthenticationAction.DeleteUser:
                    await DeleteUser(args.User.UserName);
                    // The list is re-read after every delete attempt, whether it succeeded or
                    // failed, so the UI shows what the device currently holds.
                    deviceContextService.AllUsers = await GetUsers();
                    break;
                case AuthenticationAction.AutomaticReset:
                    await AutomaticReset();
                    break;
                case AuthenticationAction.ManualReset:
                    // For a manual reset, the Password field carries the reset code, not a sign-in
                    // password.
                    await ManualReset(args.Password);
                    break;
                case AuthenticationAction.UploadLogs:
                    await UploadLogs();
                    break;
                case AuthenticationAction.Reboot:
                    await Reboot();
                    break;

            }
        }
    }
}
