/*
 * Holds a fixed catalogue of device API error instances and a two-level lookup from an action,
 * then an HTTP status, to one of them. Each instance carries a code string, its status, critical
 * and ignorable flags kept in members inherited from DraridexError, and message text keyed by
 * language. The static constructor creates every instance first and builds the lookup last from
 * those same references, so a field and its lookup entry are one shared object. Reading Message
 * picks the text for the current culture's two-letter language and appends the code, falling back
 * to the English text when that language has no entry.
 */
using System.Collections.Generic;
using System.Globalization;

namespace MelmeZo.Flask.Errors;
/// <summary>
/// Each instance pairs a code string with an HTTP status and per-language texts, and sets the
/// Critical and Ignorable members inherited from DraridexError. No catalogue entry sets both flags
/// to true. Most 5xx entries are critical and not ignorable. A few expected states, such as no
/// network being connected or a scan already in progress, are ignorable and not critical.
/// </summary>
public class DraridexAPIError : DraridexError {
    /// <summary>
    /// These static fields start as null. The static constructor assigns them, and the runtime runs
    /// it once before any static member of the class is first used, so code that reads a field or
    /// dict gets an assigned instance. Each field name joins an action name with a reason. The same
    /// reference is stored in dict under that action and the field's status.
    /// </summary>
    public static DraridexAPIError getSessionNotAuthorized;
    public static DraridexAPIError getSessionInternalServerError;
    public static DraridexAPIError getSessionBadGateway;
    public static DraridexAPIError getSessionServiceUnavailable;
    public static DraridexAPIError createSessionBadRequest;
    public static DraridexAPIError createSessionUserNotFound;
    public static DraridexAPIError createSessionUnprocessableEntity;
    public static DraridexAPIError createSessionInternalServerError;
    public static DraridexAPIError createSessionBadGateway;
    public static DraridexAPIError createSessionServiceUnavailable;
    public static DraridexAPIError deleteSessionBadRequest;
    public static DraridexAPIError deleteSessionUnauthorized;
    public static DraridexAPIError deleteSessionInternalServerError;
    public static DraridexAPIError deleteSessionBadGateway;
    public static DraridexAPIError deleteSessionServiceUnavailable;
    public static DraridexAPIError getAllUsersUnauthorized;
    public static DraridexAPIError getAllUsersInternalServerError;
    public static DraridexAPIError getAllUsersBadGateway;
    public static DraridexAPIError getAllUsersServiceUnavailable;
    /// <summary>
    /// The createUser fields give each client status its own entry: 403, 404, 409, 422 and 429.
    /// Because of this, a failed sign-in can separate an expired token from an incorrect one, or
    /// from too many attempts.
    /// </summary>
    public static DraridexAPIError createUserAlreadyAuthenticated;
    public static DraridexAPIError createUserTokenExpired;
    public static DraridexAPIError createUserTokenIncorrect;
    public static DraridexAPIError createUserInvalidFormatting;
    public static DraridexAPIError createUserTooManyAttempts;
    public static DraridexAPIError createUserInternalServerError;
    public static DraridexAPIError createUserBadGateway;
    public static DraridexAPIError createUserServiceUnavailable;
    public static DraridexAPIError deleteAllOtherUsersUnauthorized;
    public static DraridexAPIError deleteAllOtherUsersInternalServerError;
    public static DraridexAPIError deleteAllOtherUsersBadGateway;
    public static DraridexAPIError deleteAllOtherUsersServiceUnavailable;
    public static DraridexAPIError getUserUnauthorized;
    public static DraridexAPIError getUserNotFound;
    public static DraridexAPIError getUserInternalServerError;
    public static DraridexAPIError getUserBadGateway;
    public static DraridexAPIError getUserServiceUnavailable;
    public static DraridexAPIError deleteSpecificUserBadRequest;
    public static DraridexAPIError deleteSpecificUserUnauthorized;
    public static DraridexAPIError deleteSpecificUserNotFound;
    public static DraridexAPIError deleteSpecificUserInternalServerError;
    public static DraridexAPIError deleteSpecificUserBadGateway;
    public static DraridexAPIError deleteSpecificUserServiceUnavailable;
    /// <summary>
    /// requestUserToken uses codes in the A-TKN2xxx range and requestLicenseToken uses A-TKN1xxx.
    /// The prefix is the same for both, so only the first digit after it tells the two actions
    /// apart.
    /// </summary>
    public static DraridexAPIError requestUserTokenBadRequest;
    public static DraridexAPIError requestUserTokenAlreadyAuthenticated;
    public static DraridexAPIError requestUserTokenInvalidEmail;
    public static DraridexAPIError requestUserTokenInternalServerError;
    public static DraridexAPIError requestUserTokenBadGateway;
    public static DraridexAPIError requestUserTokenServiceUnavailable;
    public static DraridexAPIError requestUserTokenGatewayTimeout;
    public static DraridexAPIError requestUserTokenConnectionTimeout;
    public static DraridexAPIError getVisibleAccessPointsInternalServerError;
    public static DraridexAPIError getVisibleAccessPointsBadGateway;
    public static DraridexAPIError getVisibleAccessPointsServiceUnavailable;
    public static DraridexAPIError getAllSavedNetworksInternalServerError;
    public static DraridexAPIError getAllSavedNetworksBadGateway;
    public static DraridexAPIError getAllSavedNetworksServiceUnavailable;
    public static DraridexAPIError addSavedNetworkBadRequest;
    public static DraridexAPIError addSavedNetworkInformationIncorrect;
    public static DraridexAPIError addSavedNetworkInternalServerError;
    public static DraridexAPIError addSavedNetworkBadGateway;
    public static DraridexAPIError addSavedNetworkServiceUnavailable;
    public static DraridexAPIError getSavedNetworkNotFound;
    public static DraridexAPIError getSavedNetworkInternalServerError;
    public static DraridexAPIError getSavedNetworkBadGateway;
    public static DraridexAPIError getSavedNetworkServiceUnavailable;
    public static DraridexAPIError deleteSavedNetworkUnauthorized;
    public static DraridexAPIError deleteSavedNetworkNotFound;
    public static DraridexAPIError deleteSavedNetworkInternalServerError;
    public static DraridexAPIError deleteSavedNetworkBadGateway;
    public static DraridexAPIError deleteSavedNetworkServiceUnavailable;
    public static DraridexAPIError getConnectionDisconnected;
    public static DraridexAPIError getConnectionInternalServerError;
    public static DraridexAPIError getConnectionBadGateway;
    public static DraridexAPIError getConnectionServiceUnavailable;
    public static DraridexAPIError initiateConnectionDeniedByPolicy;
    public static DraridexAPIError initiateConnectionInvalidInformation;
    public static DraridexAPIError initiateConnectionInternalServerError;
    public static DraridexAPIError initiateConnectionConnectionFailed;
    public static DraridexAPIError initiateConnectionServiceUnavailable;
    public static DraridexAPIError initiateConnectionIncorrectPassword;
    public static DraridexAPIError endConnectionAlreadyDisconnected;
    public static DraridexAPIError endConnectionInternalServerError;
    public static DraridexAPIError endConnectionBadGateway;
    public static DraridexAPIError endConnectionServiceUnavailable;
    public static DraridexAPIError initiateScanNotSupported;
    public static DraridexAPIError initiateScanUnauthorized;
    public static DraridexAPIError initiateScanUnprocessableEntity;
    public static DraridexAPIError initiateScanInternalServerError;
    public static DraridexAPIError initiateScanBadGateway;
    public static DraridexAPIError initiateScanServiceUnavailable;
    /// <summary>
    /// This is the 500 entry for getLicense, stored in dict under that action even though its name
    /// includes the word Scan.
    /// </summary>
    public static DraridexAPIError getLicenseUnauthorized;
    public static DraridexAPIError getLicenseScanInternalServerError;
    public static DraridexAPIError getLicenseBadGateway;
    public static DraridexAPIError getLicenseServiceUnavailable;
    public static DraridexAPIError activateLicenseBadRequest;
    public static DraridexAPIError activateLicenseAlreadyLicensed;
    public static DraridexAPIError activateLicenseInvalidInfo;
    public static DraridexAPIError activateLicenseInternalServerError;
    public static DraridexAPIError activateLicenseBadGateway;
    public static DraridexAPIError activateLicenseServiceUnavailable;
    public static DraridexAPIError activateLicenseGatewayTimeout;
    public static DraridexAPIError requestLicenseTokenDeniedByCloud;
    /// <summary>
    /// This field shares the action's own name but holds only the 404 entry for
    /// requestLicenseToken, with code A-TKN1002. The other statuses for that action each have their
    /// own field.
    /// </summary>
    public static DraridexAPIError requestLicenseToken;
    public static DraridexAPIError requestLicenseTokenAlreadyLicensed;
    public static DraridexAPIError requestLicenseTokenInvalidEmail;
    public static DraridexAPIError requestLicenseTokenInternalServerError;
    public static DraridexAPIError requestLicenseTokenBadGateway;
    public static DraridexAPIError requestLicenseTokenServiceUnavailable;
    public static DraridexAPIError requestLicenseTokenGatewayTimeout;
    public static DraridexAPIError requestLicenseTokenConnectionTimeout;
    public static DraridexAPIError getHealthInternalServerError;
    public static DraridexAPIError getHealthBadGateway;
    public static DraridexAPIError getHealthServiceUnavailable;
    public static DraridexAPIError automaticResetUnauthorized;
    public static DraridexAPIError automaticResetRequestDenied;
    public static DraridexAPIError automaticResetInternalServerError;
    public static DraridexAPIError automaticResetBadGateway;
    public static DraridexAPIError automaticResetServiceUnavailable;
    public static DraridexAPIError manualResetIncorrectToken;
    public static DraridexAPIError manualResetRequestDenied;
    public static DraridexAPIError manualResetInternalServerError;
    public static DraridexAPIError manualResetBadGateway;
    public static DraridexAPIError manualResetServiceUnavailable;
    public static DraridexAPIError getPoliciesUnauthorized;
    public static DraridexAPIError getPoliciesInternalServerError;
    public static DraridexAPIError getPoliciesBadGateway;
    public static DraridexAPIError getPoliciesServiceUnavailable;
    public static DraridexAPIError requestLogUploadInternalServerError;
    public static DraridexAPIError requestLogUploadBadGateway;
    public static DraridexAPIError requestLogUploadServiceUnavailable;
    public static DraridexAPIError requestLogUploadGatewayTimeout;
    public static DraridexAPIError requestLogUploadUnprocessableEntity;
    public static DraridexAPIError performRebootUnauthorized;
    public static DraridexAPIError performRebootInternalServerError;
    public static DraridexAPIError performRebootBadGateway;
    public static DraridexAPIError performRebootServiceUnavailable;
    public static DraridexAPIError getAlertsUnauthorized;
    public static DraridexAPIError getAlertsUnprocessableEntity;
    public static DraridexAPIError getAlertsInternalServerError;
    public static DraridexAPIError getAlertsBadGateway;
    public static DraridexAPIError getAlertsServiceUnavailable;

    /// <summary>
    /// Outer key is the action; inner key is the HTTP status. Only the statuses listed for an
    /// action have entries. For example, getSession lists 401, 500, 502 and 503, so a 404 for
    /// getSession finds nothing. Reading it with the indexer throws KeyNotFoundException, while
    /// TryGetValue returns false. The table is filled at the end of the static constructor.
    /// </summary>
    public static Dictionary<DraridexAPIAction, Dictionary<int, DraridexAPIError>> dict;

    /// <summary>
    /// Computed on every read and never cached. If the thread's culture changes between two reads,
    /// the same instance returns different text. Any exception from the fallback lookup surfaces
    /// from this getter.
    /// </summary>
    public override string Message {
        get => GetLocalizedErrorMessage();
    }

    /// <summary>
    /// Code appended to the message, written as A-, then a three-letter group, then four digits,
    /// such as A-SES1001. The first digit separates actions within a group: 1 is getSession, 2 is
    /// createSession and 3 is deleteSession, all under SES. The empty initial value is overwritten
    /// by the constructor.
    /// </summary>
    public string ErrorCode = string.Empty;
    /// <summary>
    /// HTTP status the entry represents. In every catalogue entry it equals the key dict stores it
    /// under, so changing one means changing the other. The -1 initial value never survives
    /// construction, because the constructor always assigns this field.
    /// </summary>
    public int HttpCode = -1;
    /// <summary>
    /// Keys are two-letter ISO language names, the form TwoLetterISOLanguageName returns. Every
    /// catalogue entry supplies only "en". The constructor replaces this empty initial dictionary
    /// with its argument and keeps that reference. Later changes to the caller's dictionary
    /// therefore show up in Message.
    /// </summary>
    public Dictionary<string, string> ErrorMessages = new Dictionary<string, string>();

    /// <summary>
    /// Parameters come in this order: critical, ignorable, error code, HTTP status, messages. Every
    /// call in the static constructor uses this order positionally. Swapping the two bools compiles
    /// without complaint but turns a critical error into an ignorable one. Swapping the code and
    /// status would not compile, because their types differ.
    /// </summary>
    public DraridexAPIError(bool critical, bool ignorable, string errorCode, int httpCode, Dictionary<string, string> errorMessages) {
        Critical = critical;
        Ignorable = ignorable;
        HttpCode = httpCode;
        ErrorCode = errorCode;
        ErrorMessages = errorMessages;
    }

    /// <summary>
    /// Builds the text read through Message. With culture en-US the language is "en", so
    /// getSessionNotAuthorized yields "You must be signed in to fetch session information.
    /// (A-SES1001)". With de-DE the language is "de". The indexer then throws KeyNotFoundException,
    /// and the catch returns the English text alone, with no code in parentheses.
    /// </summary>
    private string GetLocalizedErrorMessage() {
        // TwoLetterISOLanguageName drops the region, so en-GB and en-US both give "en".
        // CurrentCulture, not CurrentUICulture, picks the language. It is read from the calling
        // thread each time Message is accessed.
        string language = CultureInfo.CurrentCulture.TwoLetterISOLanguageName;
        try {
            // The suffix is a space and then the code in parentheses. A language missing from the
            // dictionary makes the indexer throw, and the bare catch below turns that into the
            // English fallback.
            return ErrorMessages[language] + " (" + ErrorCode + ")";
        } catch {
            // The fallback returns the English text alone, without the code. If "en" is missing as
            // well, this lookup throws from inside the catch, and the exception reaches whoever
            // read Message.
            return ErrorMessages["en"];
        }
    }

    /// <summary>
    /// Runs once, before the first use of any static member. All instances are assigned first and
    /// dict is built last, because the dict initializer reads the fields. Placing it above the
    /// assignments would store null in every entry. dict keeps the references it read, so assigning
    /// a new instance to a field afterwards does not change what dict returns.
    /// </summary>
    static DraridexAPIError() {
        // The getSession 401 entry is ignorable and not critical, unlike the three 5xx entries
        // after it, which are critical and not ignorable.
        getSessionNotAuthorized = new DraridexAPIError(false, true, "A-SES1001", 401, new() { ["en"] = "You must be signed in to fetch session information." });
        getSessionInternalServerError = new DraridexAPIError(true, false, "A-SES1002", 500, new() { ["en"] = "An unexpected error occurred while retrieving user information." });
        getSessionBadGateway = new DraridexAPIError(true, false, "A-SES1003", 502, new() { ["en"] = "An unexpected error occurred while retrieving user information." });
        getSessionServiceUnavailable = new DraridexAPIError(true, false, "A-SES1004", 503, new() { ["en"] = "An unexpected error occurred while retrieving user information." });

        // For createSession, only the 404 and 422 texts tell the user they must sign in again. The
        // 400 and 5xx texts only report that authentication failed.
        createSessionBadRequest = new DraridexAPIError(false, false, "A-SES2001", 400, new() { ["en"] = "An error occurred while authenticating with the device." });
        createSessionUserNotFound = new DraridexAPIError(false, false, "A-SES2002", 404, new() { ["en"] = "An error occurred while authenticating with the device. You will need to sign in again." });
        createSessionUnprocessableEntity = new DraridexAPIError(false, false, "A-SES2003", 422, new() { ["en"] = "An error occurred while authenticating with the device. You will need to sign in again." });
        createSessionInternalServerError = new DraridexAPIError(true, false, "A-SES2004", 500, new() { ["en"] = "An error occurred while authenticating with the device." });
        createSessionBadGateway = new DraridexAPIError(true, false, "A-SES2005", 502, new() { ["en"] = "An error occurred while authenticating with the device." });
        createSessionServiceUnavailable = new DraridexAPIError(true, false, "A-SES2006", 503, new() { ["en"] = "An error occurred while authenticating with the device." });

        // All five deleteSession entries share one text. Only the code and flags tell them apart:
        // 400 and 401 are not critical, and the 5xx entries are critical.
        deleteSessionBadRequest = new DraridexAPIError(false, false, "A-SES3001", 400, new() { ["en"] = "An error occurred while signing out of the device" });
        deleteSessionUnauthorized = new DraridexAPIError(false, false, "A-SES3002", 401, new() { ["en"] = "An error occurred while signing out of the device" });
        deleteSessionInternalServerError = new DraridexAPIError(true, false, "A-SES3003", 500, new() { ["en"] = "An error occurred while signing out of the device" });
        deleteSessionBadGateway = new DraridexAPIError(true, false, "A-SES3004", 502, new() { ["en"] = "An error occurred while signing out of the device" });
        deleteSessionServiceUnavailable = new DraridexAPIError(true, false, "A-SES3005", 503, new() { ["en"] = "An error occurred while signing out of the device" });

        // Within getAllUsers, only the 401 text asks the user to check that they are signed in.
        // The three 5xx entries share a text that does not.
        getAllUsersUnauthorized = new DraridexAPIError(false, false, "A-USR1001", 401, new() { ["en"] = "An error occurred while retrieving a list of known computers. Make sure you're signed in." });
        getAllUsersInternalServerError = new DraridexAPIError(true, false, "A-USR1002", 500, new() { ["en"] = "An error occurred while retrieving a list of known computers" });
        getAllUsersBadGateway = new DraridexAPIError(true, false, "A-USR1003", 502, new() { ["en"] = "An error occurred while retrieving a list of known computers" });
        getAllUsersServiceUnavailable = new DraridexAPIError(true, false, "A-USR1004", 503, new() { ["en"] = "An error occurred while retrieving a list of known computers" });

        // For createUser, the five client statuses 403, 404, 409, 422 and 429 take codes A-USR2001
        // to A-USR2005 in ascending status order, and the 5xx entries continue from A-USR2006.
        // None of the client entries is critical, so the texts alone explain the cause.
        createUserAlreadyAuthenticated = new DraridexAPIError(false, false, "A-USR2001", 403, new() { ["en"] = "An error occurred while signing in. It looks like you're already signed in." });
        createUserTokenExpired = new DraridexAPIError(false, false, "A-USR2002", 404, new() { ["en"] = "Your sign-in token has expired. Please request a new one and try again." });
        createUserTokenIncorrect = new DraridexAPIError(false, false, "A-USR2003", 409, new() { ["en"] = "Your sign-in token is incorrect." });
        createUserInvalidFormatting = new DraridexAPIError(false, false, "A-USR2004", 422, new() { ["en"] = "An error occurred while signing in. Please make sure your information is formatted correctly." });
        createUserTooManyAttempts = new DraridexAPIError(false, false, "A-USR2005", 429, new() { ["en"] = "You have tried to sign in too many times in a row. Please try again in a few minutes." });
        createUserInternalServerError = new DraridexAPIError(true, false, "A-USR2006", 500, new() { ["en"] = "There has been an unexpected error while signing into the device" });
        createUserBadGateway = new DraridexAPIError(true, false, "A-USR2007", 502, new() { ["en"] = "There has been an unexpected error while signing into the device" });
        createUserServiceUnavailable = new DraridexAPIError(true, false, "A-USR2008", 503, new() { ["en"] = "There has been an unexpected error while signing into the device" });

        // deleteAllOtherUsers uses the same four statuses as getAllUsers: 401 plus the three 5xx,
        // coded A-USR3001 to A-USR3004. The 401 text is the only one asking the user to sign in.
        deleteAllOtherUsersUnauthorized = new DraridexAPIError(false, false, "A-USR3001", 401, new() { ["en"] = "An error occurred while deleting computers from the device. Make sure you're signed in and try again." });
        deleteAllOtherUsersInternalServerError = new DraridexAPIError(true, false, "A-USR3002", 500, new() { ["en"] = "An unexpected error occurred while deleting computers from the device" });
        deleteAllOtherUsersBadGateway = new DraridexAPIError(true, false, "A-USR3003", 502, new() { ["en"] = "An unexpected error occurred while deleting computers from the device" });
        deleteAllOtherUsersServiceUnavailable = new DraridexAPIError(true, false, "A-USR3004", 503, new() { ["en"] = "An unexpected error occurred while deleting computers from the device" });

        // All five getUser entries share one text. The critical flag separates 401 and 404 from
        // the 5xx entries, because the message does not.
        getUserUnauthorized = new DraridexAPIError(false, false, "A-USR4001", 401, new() { ["en"] = "An error occurred while retrieving information about this computer." });
        getUserNotFound = new DraridexAPIError(false, false, "A-USR4002", 404, new() { ["en"] = "An error occurred while retrieving information about this computer." });
        getUserInternalServerError = new DraridexAPIError(true, false, "A-USR4003", 500, new() { ["en"] = "An error occurred while retrieving information about this computer." });
        getUserBadGateway = new DraridexAPIError(true, false, "A-USR4004", 502, new() { ["en"] = "An error occurred while retrieving information about this computer." });
        getUserServiceUnavailable = new DraridexAPIError(true, false, "A-USR4005", 503, new() { ["en"] = "An error occurred while retrieving information about this computer." });

        // In deleteSpecificUser, only the 404 entry has its own text, saying the computer does not
        // exist. The other five statuses reuse one message and differ only in code and flags.
        deleteSpecificUserBadRequest = new DraridexAPIError(false, false, "A-USR5001", 400, new() { ["en"] = "An unexpected error occurred while deleting computers from the device" });
        deleteSpecificUserUnauthorized = new DraridexAPIError(false, false, "A-USR5002", 401, new() { ["en"] = "An unexpected error occurred while deleting computers from the device" });
        deleteSpecificUserNotFound = new DraridexAPIError(false, false, "A-USR5003", 404, new() { ["en"] = "The computer requested to be deleted does not exist" });
        deleteSpecificUserInternalServerError = new DraridexAPIError(true, false, "A-USR5004", 500, new() { ["en"] = "An unexpected error occurred while deleting computers from the device" });
        deleteSpecificUserBadGateway = new DraridexAPIError(true, false, "A-USR5005", 502, new() { ["en"] = "An unexpected error occurred while deleting computers from the device" });
        deleteSpecificUserServiceUnavailable = new DraridexAPIError(true, false, "A-USR5006", 503, new() { ["en"] = "An unexpected error occurred while deleting computers from the device" });

        // In requestUserToken, 400 asks the user to use the email that activated the device, and
        // 422 asks them to check the email. Neither is critical.
        requestUserTokenBadRequest = new DraridexAPIError(false, false, "A-TKN2001", 400, new() { ["en"] = "There was an error sending an activation token. Make sure you use the same email that activated this device." });
        requestUserTokenAlreadyAuthenticated = new DraridexAPIError(false, false, "A-TKN2002", 403, new() { ["en"] = "There was an unexpected error sending a sign-in token." });
        requestUserTokenInvalidEmail = new DraridexAPIError(false, false, "A-TKN2003", 422, new() { ["en"] = "There was an error sending a sign-in token. Please ensure your email is correct." });
        requestUserTokenInternalServerError = new DraridexAPIError(true, false, "A-TKN2004", 500, new() { ["en"] = "There was an error sending a sign-in token." });
        requestUserTokenBadGateway = new DraridexAPIError(true, false, "A-TKN2005", 502, new() { ["en"] = "There was an error sending a sign-in token." });
        requestUserTokenServiceUnavailable = new DraridexAPIError(true, false, "A-TKN2006", 503, new() { ["en"] = "There was an error sending a sign-in token." });
        // This 504 entry is critical while the 408 entry below it is not, even though both texts
        // point at the internet connection. requestLicenseToken splits 504 and 408 the same way.
        // The 408 entry also takes the last code, A-TKN2008, so code order does not follow status
        // order.
        requestUserTokenGatewayTimeout = new DraridexAPIError(true, false, "A-TKN2007", 504, new() { ["en"] = "There was an error sending an activation token. This may indicate issues with your internet connection." });
        requestUserTokenConnectionTimeout = new DraridexAPIError(false, false, "A-TKN2008", 408, new() { ["en"] = "There was an error sending an activation token. This may indicate an issue with your internet connection." });

        // getVisibleAccessPoints, getAllSavedNetworks and getHealth list only the three 5xx
        // statuses. A 4xx response for any of them has no entry in dict.
        getVisibleAccessPointsInternalServerError = new DraridexAPIError(true, false, "A-VAP1001", 500, new() { ["en"] = "An unexpected error occurred while looking for visible wireless access points" });
        getVisibleAccessPointsBadGateway = new DraridexAPIError(true, false, "A-VAP1002", 502, new() { ["en"] = "An unexpected error occurred while looking for visible wireless access points" });
        getVisibleAccessPointsServiceUnavailable = new DraridexAPIError(true, false, "A-VAP1003", 503, new() { ["en"] = "An unexpected error occurred while looking for visible wireless access points" });

        getAllSavedNetworksInternalServerError = new DraridexAPIError(true, false, "A-NET1001", 500, new() { ["en"] = "An unexpected error occurred while retrieving saved networks" });
        getAllSavedNetworksBadGateway = new DraridexAPIError(true, false, "A-NET1002", 502, new() { ["en"] = "An unexpected error occurred while retrieving saved networks" });
        getAllSavedNetworksServiceUnavailable = new DraridexAPIError(true, false, "A-NET1003", 503, new() { ["en"] = "An unexpected error occurred while retrieving saved networks" });

        // In addSavedNetwork, 400 and 422 are not critical. Only the 422 text asks the user to
        // check the network details; 400 shares the 5xx text.
        addSavedNetworkBadRequest = new DraridexAPIError(false, false, "A-NET2001", 400, new() { ["en"] = "There was an unexpected error adding the network" });
        addSavedNetworkInformationIncorrect = new DraridexAPIError(false, false, "A-NET2002", 422, new() { ["en"] = "There was an error adding a network. Please ensure the network information is correct." });
        addSavedNetworkInternalServerError = new DraridexAPIError(true, false, "A-NET2003", 500, new() { ["en"] = "There was an unexpected error adding the network" });
        addSavedNetworkBadGateway = new DraridexAPIError(true, false, "A-NET2004", 502, new() { ["en"] = "There was an unexpected error adding the network" });
        addSavedNetworkServiceUnavailable = new DraridexAPIError(true, false, "A-NET2005", 503, new() { ["en"] = "There was an unexpected error adding the network" });

        // Here 404 reports that the requested network does not exist. The getSavedNetwork 5xx
        // texts match those of getAllSavedNetworks, so only the code (A-NET3xxx versus A-NET1xxx)
        // shows which action failed.
        getSavedNetworkNotFound = new DraridexAPIError(false, false, "A-NET3001", 404, new() { ["en"] = "The requested network does not exist" });
        getSavedNetworkInternalServerError = new DraridexAPIError(true, false, "A-NET3002", 500, new() { ["en"] = "An unexpected error occurred while retrieving saved networks" });
        getSavedNetworkBadGateway = new DraridexAPIError(true, false, "A-NET3003", 502, new() { ["en"] = "An unexpected error occurred while retrieving saved networks" });
        getSavedNetworkServiceUnavailable = new DraridexAPIError(true, false, "A-NET3004", 503, new() { ["en"] = "An unexpected error occurred while retrieving saved networks" });

        // deleteSavedNetwork has its own 401 text about not being authorized to forget a network.
        // The 404 text says the network to forget does not exist.
        deleteSavedNetworkUnauthorized = new DraridexAPIError(false, false, "A-NET4001", 401, new() { ["en"] = "You are not authorized to forget a network" });
        deleteSavedNetworkNotFound = new DraridexAPIError(false, false, "A-NET4002", 404, new() { ["en"] = "The network requested to be forgotten does not exist" });
        deleteSavedNetworkInternalServerError = new DraridexAPIError(true, false, "A-NET4003", 500, new() { ["en"] = "An unexpected error occurred while forgetting the saved network" });
        deleteSavedNetworkBadGateway = new DraridexAPIError(true, false, "A-NET4004", 502, new() { ["en"] = "An unexpected error occurred while forgetting the saved network" });
        deleteSavedNetworkServiceUnavailable = new DraridexAPIError(true, false, "A-NET4005", 503, new() { ["en"] = "An unexpected error occurred while forgetting the saved network" });

        // getConnection's 409 and endConnection's 409 are both ignorable and not critical. They
        // stay separate because dict looks up the action first. Both report a state with no
        // network connected rather than a failure.
        getConnectionDisconnected = new DraridexAPIError(false, true, "A-CON1001", 409, new() { ["en"] = "There is no network connected." });
        getConnectionInternalServerError = new DraridexAPIError(true, false, "A-CON1002", 500, new() { ["en"] = "There was an error retrieving connection information" });
        getConnectionBadGateway = new DraridexAPIError(true, false, "A-CON1003", 502, new() { ["en"] = "There was an error retrieving connection information" });
        getConnectionServiceUnavailable = new DraridexAPIError(true, false, "A-CON1004", 503, new() { ["en"] = "There was an error retrieving connection information" });

        // In initiateConnection, 502 is named ConnectionFailed and tells the user to try later; it
        // is critical. The 400 entry is named IncorrectPassword, is not critical, and has the last
        // code, A-CON2006, even though its status is the lowest.
        initiateConnectionDeniedByPolicy = new DraridexAPIError(false, false, "A-CON2001", 403, new() { ["en"] = "The connection attempt was denied by a policy." });
        initiateConnectionInvalidInformation = new DraridexAPIError(false, false, "A-CON2002", 422, new() { ["en"] = "There was an error encountered during connection. Try forgetting the network and re-connecting to it." });
        initiateConnectionInternalServerError = new DraridexAPIError(true, false, "A-CON2003", 500, new() { ["en"] = "There was an error connecting to the network." });
        initiateConnectionConnectionFailed = new DraridexAPIError(true, false, "A-CON2004", 502, new() { ["en"] = "There was an error connecting to the network. Please try again later." });
        initiateConnectionServiceUnavailable = new DraridexAPIError(true, false, "A-CON2005", 503, new() { ["en"] = "There was an error connecting to the network." });
        initiateConnectionIncorrectPassword = new DraridexAPIError(false, false, "A-CON2006", 400, new() { ["en"] = "Could not connect to the network. The password is incorrect." });

        // endConnection mirrors getConnection: 409 is ignorable and the three 5xx entries are
        // critical. This gives codes A-CON3001 to A-CON3004.
        endConnectionAlreadyDisconnected = new DraridexAPIError(false, true, "A-CON3001", 409, new() { ["en"] = "The network is already disconnected." });
        endConnectionInternalServerError = new DraridexAPIError(true, false, "A-CON3002", 500, new() { ["en"] = "There was an error disconnecting from the network." });
        endConnectionBadGateway = new DraridexAPIError(true, false, "A-CON3003", 502, new() { ["en"] = "There was an error disconnecting from the network." });
        endConnectionServiceUnavailable = new DraridexAPIError(true, false, "A-CON3004", 503, new() { ["en"] = "There was an error disconnecting from the network." });

        // initiateScan's 400 and 401 entries are ignorable, 422 has neither flag, and 500 and 502
        // are critical. Its 503 entry below differs from every other 503 in the catalogue.
        initiateScanNotSupported = new DraridexAPIError(false, true, "A-SCN1001", 400, new() { ["en"] = "There was an error requesting a network scan." });
        initiateScanUnauthorized = new DraridexAPIError(false, true, "A-SCN1002", 401, new() { ["en"] = "Not authorized to perform a network scan." });
        initiateScanUnprocessableEntity = new DraridexAPIError(false, false, "A-SCN1003", 422, new() { ["en"] = "There was an error requesting a network scan." });
        initiateScanInternalServerError = new DraridexAPIError(true, false, "A-SCN1004", 500, new() { ["en"] = "There was an error requesting a network scan." });
        initiateScanBadGateway = new DraridexAPIError(true, false, "A-SCN1005", 502, new() { ["en"] = "There was an error requesting a network scan." });
        // This is the only 503 entry in the catalogue that is not critical. It is ignorable
        // instead, and its text reports a scan in progress rather than an error.
        initiateScanServiceUnavailable = new DraridexAPIError(false, true, "A-SCN1006", 503, new() { ["en"] = "Network scan in progress..." });

        // getLicense lists 401 and the three 5xx statuses. Its 503 entry uses code A-LCN1006, not
        // the next number after A-LCN1003, so codes here do not run consecutively.
        getLicenseUnauthorized = new DraridexAPIError(false, false, "A-LCN1001", 401, new() { ["en"] = "You must be signed in to view license information." });
        getLicenseScanInternalServerError = new DraridexAPIError(true, false, "A-LCN1002", 500, new() { ["en"] = "There was an unexpected error retrieving license information." });
        getLicenseBadGateway = new DraridexAPIError(true, false, "A-LCN1003", 502, new() { ["en"] = "There was an unexpected error retrieving license information" });
        getLicenseServiceUnavailable = new DraridexAPIError(true, false, "A-LCN1006", 503, new() { ["en"] = "There was an unexpected error retrieving license information." });

        // activateLicense covers seven statuses: 400, 409, 422, the three 5xx and 504. 409 reports
        // that the device is already licensed and 422 points at special characters in the device
        // name. The 502 text asks the user to check the activation code.
        activateLicenseBadRequest = new DraridexAPIError(false, false, "A-LCN2001", 400, new() { ["en"] = "There was an error activating this device." });
        activateLicenseAlreadyLicensed = new DraridexAPIError(false, false, "A-LCN2002", 409, new() { ["en"] = "There was an error activating this device: This device is already licensed." });
        activateLicenseInvalidInfo = new DraridexAPIError(false, false, "A-LCN2003", 422, new() { ["en"] = "There was an error activating this device. Please make sure the device name doesn't contain any special characters." });
        activateLicenseInternalServerError = new DraridexAPIError(true, false, "A-LCN2004", 500, new() { ["en"] = "There was an error activating this device." });
        activateLicenseBadGateway = new DraridexAPIError(true, false, "A-LCN2005", 502, new() { ["en"] = "There was an error activating this device. Please ensure your activation code is entered correctly." });
        activateLicenseServiceUnavailable = new DraridexAPIError(true, false, "A-LCN2006", 503, new() { ["en"] = "There was an error activating this device." });
        activateLicenseGatewayTimeout = new DraridexAPIError(true, false, "A-LCN2007", 504, new() { ["en"] = "The request to activate this device timed out." });

        // requestLicenseToken has nine statuses, the most of any action in dict. They take codes
        // A-TKN1001 to A-TKN1009 in the order declared, with 408 last. Only 401 and 404 mention
        // why the request was denied.
        requestLicenseTokenDeniedByCloud = new DraridexAPIError(false, false, "A-TKN1001", 401, new() { ["en"] = "There was an error sending an activation token: Request Denied." });
        requestLicenseToken = new DraridexAPIError(false, false, "A-TKN1002", 404, new() { ["en"] = "There was an error sending an activation token. This device was not found in a Draridex database." });
        requestLicenseTokenAlreadyLicensed = new DraridexAPIError(false, false, "A-TKN1003", 409, new() { ["en"] = "There was an error sending an activation token: This device is already licensed." });
        requestLicenseTokenInvalidEmail = new DraridexAPIError(false, false, "A-TKN1004", 422, new() { ["en"] = "There was an error sending an activation token. Please ensure your email is correct." });
        requestLicenseTokenInternalServerError = new DraridexAPIError(true, false, "A-TKN1005", 500, new() { ["en"] = "There was an error sending an activation token." });
        requestLicenseTokenBadGateway = new DraridexAPIError(true, false, "A-TKN1006", 502, new() { ["en"] = "There was an error sending an activation token." });
        requestLicenseTokenServiceUnavailable = new DraridexAPIError(true, false, "A-TKN1007", 503, new() { ["en"] = "There was an error sending an activation token." });
        requestLicenseTokenGatewayTimeout = new DraridexAPIError(true, false, "A-TKN1008", 504, new() { ["en"] = "There was an error sending an activation token. This may indicate an issue with your internet connection." });
        requestLicenseTokenConnectionTimeout = new DraridexAPIError(false, false, "A-TKN1009", 408, new() { ["en"] = "There was an error sending an activation token. This may indicate an issue with your internet connection." });

        // The three getHealth entries share one text about connecting to the device and are all
        // critical.
        getHealthInternalServerError = new DraridexAPIError(true, false, "A-HEA1001", 500, new() { ["en"] = "There was an error connecting to your device." });
        getHealthBadGateway = new DraridexAPIError(true, false, "A-HEA1002", 502, new() { ["en"] = "There was an error connecting to your device." });
        getHealthServiceUnavailable = new DraridexAPIError(true, false, "A-HEA1003", 503, new() { ["en"] = "There was an error connecting to your device." });

        // In automaticReset, 401 and 403 are not critical. The 403 text speaks of factory erasing,
        // while the rest of the group says erasing.
        automaticResetUnauthorized = new DraridexAPIError(false, false, "A-RST1001", 401, new() { ["en"] = "There was an error erasing this device." });
        automaticResetRequestDenied = new DraridexAPIError(false, false, "A-RST1002", 403, new() { ["en"] = "There was an error factory erasing this device." });
        automaticResetInternalServerError = new DraridexAPIError(true, false, "A-RST1003", 500, new() { ["en"] = "There was an error erasing this device." });
        automaticResetBadGateway = new DraridexAPIError(true, false, "A-RST1004", 502, new() { ["en"] = "There was an error erasing this device." });
        automaticResetServiceUnavailable = new DraridexAPIError(true, false, "A-RST1005", 503, new() { ["en"] = "There was an error erasing this device." });

        // manualReset's 400 and 422 entries both point at the reset token and are not critical.
        // Its 5xx entries share the factory-resetting text.
        manualResetIncorrectToken = new DraridexAPIError(false, false, "A-RST2001", 400, new() { ["en"] = "There was an error factory resetting this device. Please ensure your reset token is correct." });
        manualResetRequestDenied = new DraridexAPIError(false, false, "A-RST2002", 422, new() { ["en"] = "There was an error factory resetting this device. Please ensure your reset token is entered correctly." });
        manualResetInternalServerError = new DraridexAPIError(true, false, "A-RST2003", 500, new() { ["en"] = "There was an error factory resetting this device." });
        manualResetBadGateway = new DraridexAPIError(true, false, "A-RST2004", 502, new() { ["en"] = "There was an error factory resetting this device." });
        manualResetServiceUnavailable = new DraridexAPIError(true, false, "A-RST2005", 503, new() { ["en"] = "There was an error factory resetting this device." });

        // getPolicies pairs 401 with the three 5xx statuses. All four share one text, so only the
        // code and the critical flag differ.
        getPoliciesUnauthorized = new DraridexAPIError(false, false, "A-POL1001", 401, new() { ["en"] = "There was an error retrieving policy information." });
        getPoliciesInternalServerError = new DraridexAPIError(true, false, "A-POL1002", 500, new() { ["en"] = "There was an error retrieving policy information." });
        getPoliciesBadGateway = new DraridexAPIError(true, false, "A-POL1003", 502, new() { ["en"] = "There was an error retrieving policy information." });
        getPoliciesServiceUnavailable = new DraridexAPIError(true, false, "A-POL1004", 503, new() { ["en"] = "There was an error retrieving policy information." });

        // requestLogUpload has no 4xx entry besides 422. Its 504 entry is not critical, unlike the
        // 504 entries for requestUserToken, activateLicense and requestLicenseToken, which are.
        requestLogUploadInternalServerError = new DraridexAPIError(true, false, "A-SUP1001", 500, new() { ["en"] = "There was an error collecting and uploading device logs." });
        requestLogUploadBadGateway = new DraridexAPIError(true, false, "A-SUP1002", 502, new() { ["en"] = "There was an error collecting and uploading device logs." });
        requestLogUploadServiceUnavailable = new DraridexAPIError(true, false, "A-SUP1003", 503, new() { ["en"] = "There was an error collecting and uploading device logs." });
        requestLogUploadGatewayTimeout = new DraridexAPIError(false, false, "A-SUP1004", 504, new() { ["en"] = "The request to upload logs timed out. Please check your internet connection." });
        requestLogUploadUnprocessableEntity = new DraridexAPIError(false, false, "A-SUP1005", 422, new() { ["en"] = "There was an error collecting and uploading device logs. Validation failed on the request." });

        // performReboot follows the four-entry pattern of 401 plus the three 5xx statuses. All
        // four share one text, and only the 5xx entries are critical.
        performRebootUnauthorized = new DraridexAPIError(false, false, "A-RBT1001", 401, new() { ["en"] = "There was an error rebooting your device." });
        performRebootInternalServerError = new DraridexAPIError(true, false, "A-RBT1002", 500, new() { ["en"] = "There was an error rebooting your device." });
        performRebootBadGateway = new DraridexAPIError(true, false, "A-RBT1003", 502, new() { ["en"] = "There was an error rebooting your device." });
        performRebootServiceUnavailable = new DraridexAPIError(true, false, "A-RBT1004", 503, new() { ["en"] = "There was an error rebooting your device." });

        // In getAlerts, only the 401 text asks the user to sign in. The 422 and 5xx entries share
        // a plain text, and the flags separate 422 from the critical 5xx entries.
        getAlertsUnauthorized = new DraridexAPIError(false, false, "A-ALT1001", 401, new() { ["en"] = "There was an error retrieving notifications. Please sign in and try again." });
        getAlertsUnprocessableEntity = new DraridexAPIError(false, false, "A-ALT1002", 422, new() { ["en"] = "There was an error retrieving notifications." });
        getAlertsInternalServerError = new DraridexAPIError(true, false, "A-ALT1003", 500, new() { ["en"] = "There was an error retrieving notifications." });
        getAlertsBadGateway = new DraridexAPIError(true, false, "A-ALT1004", 502, new() { ["en"] = "There was an error retrieving notifications." });
        getAlertsServiceUnavailable = new DraridexAPIError(true, false, "A-ALT1005", 503, new() { ["en"] = "There was an error retrieving notifications." });

        // The inner maps use indexer initializers, which assign, so a status repeated within one
        // action would silently keep the later entry. Listing order does not matter, only the key.
        // For example, dict[DraridexAPIAction.initiateConnection][400] returns
        // initiateConnectionIncorrectPassword even though 400 appears last in its map. A
        // DraridexAPIAction value not listed here has no inner map.
        dict = new Dictionary<DraridexAPIAction, Dictionary<int, DraridexAPIError>> {
            [DraridexAPIAction.getSession] = new() {
                [401] = getSessionNotAuthorized,
                [500] = getSessionInternalServerError,
                [502] = getSessionBadGateway,
                [503] = getSessionServiceUnavailable,
            },
            [DraridexAPIAction.createSession] = new() {
                [400] = createSessionBadRequest,
                [404] = createSessionUserNotFound,
                [422] = createSessionUnprocessableEntity,
                [500] = createSessionInternalServerError,
                [502] = createSessionBadGateway,
                [503] = createSessionServiceUnavailable,
            },
            [DraridexAPIAction.deleteSession] = new() {
                [400] = deleteSessionBadRequest,
                [401] = deleteSessionUnauthorized,
                [500] = deleteSessionInternalServerError,
                [502] = deleteSessionBadGateway,
                [503] = deleteSessionServiceUnavailable,
            },
            [DraridexAPIAction.getAllUsers] = new() {
                [401] = getAllUsersUnauthorized,
                [500] = getAllUsersInternalServerError,
                [502] = getAllUsersBadGateway,
                [503] = getAllUsersServiceUnavailable,
            },
            [DraridexAPIAction.createUser] = new() {
                [403] = createUserAlreadyAuthenticated,
                [404] = createUserTokenExpired,
                [409] = createUserTokenIncorrect,
                [422] = createUserInvalidFormatting,
                [429] = createUserTooManyAttempts,
                [500] = createUserInternalServerError,
                [502] = createUserBadGateway,
                [503] = createUserServiceUnavailable,
            },
            [DraridexAPIAction.deleteAllOtherUsers] = new() {
                [401] = deleteAllOtherUsersUnauthorized,
                [500] = deleteAllOtherUsersInternalServerError,
                [502] = deleteAllOtherUsersBadGateway,
                [503] = deleteAllOtherUsersServiceUnavailable,
            },
            [DraridexAPIAction.getUser] = new() {
                [401] = getUserUnauthorized,
                [404] = getUserNotFound,
                [500] = getUserInternalServerError,
                [502] = getUserBadGateway,
                [503] = getUserServiceUnavailable,
            },
            [DraridexAPIAction.deleteSpecificUser] = new() {
                [400] = deleteSpecificUserBadRequest,
                [401] = deleteSpecificUserUnauthorized,
                [404] = deleteSpecificUserNotFound,
                [500] = deleteSpecificUserInternalServerError,
                [502] = deleteSpecificUserBadGateway,
                [503] = deleteSpecificUserServiceUnavailable,
            },
            [DraridexAPIAction.requestUserToken] = new() {
                [400] = requestUserTokenBadRequest,
                [403] = requestUserTokenAlreadyAuthenticated,
                [422] = requestUserTokenInvalidEmail,
                [500] = requestUserTokenInternalServerError,
                [502] = requestUserTokenBadGateway,
                [503] = requestUserTokenServiceUnavailable,
                [504] = requestUserTokenGatewayTimeout,
                [408] = requestUserTokenConnectionTimeout,
            },
            [DraridexAPIAction.getVisibleAccessPoints] = new() {
                [500] = getVisibleAccessPointsInternalServerError,
                [502] = getVisibleAccessPointsBadGateway,
                [503] = getVisibleAccessPointsServiceUnavailable,
            },
            [DraridexAPIAction.getAllSavedNetworks] = new() {
                [500] = getAllSavedNetworksInternalServerError,
                [502] = getAllSavedNetworksBadGateway,
                [503] = getAllSavedNetworksServiceUnavailable,
            },
            [DraridexAPIAction.addSavedNetwork] = new() {
                [400] = addSavedNetworkBadRequest,
                [422] = addSavedNetworkInformationIncorrect,
                [500] = addSavedNetworkInternalServerError,
                [502] = addSavedNetworkBadGateway,
                [503] = addSavedNetworkServiceUnavailable,
            },
            [DraridexAPIAction.getSavedNetwork] = new() {
                [404] = getSavedNetworkNotFound,
                [500] = getSavedNetworkInternalServerError,
                [502] = getSavedNetworkBadGateway,
                [503] = getSavedNetworkServiceUnavailable,
            },
            [DraridexAPIAction.deleteSavedNetwork] = new() {
                [401] = deleteSavedNetworkUnauthorized,
                [404] = deleteSavedNetworkNotFound,
                [500] = deleteSavedNetworkInternalServerError,
                [502] = deleteSavedNetworkBadGateway,
                [503] = deleteSavedNetworkServiceUnavailable,
            },
            [DraridexAPIAction.getConnection] = new() {
                [409] = getConnectionDisconnected,
                [500] = getConnectionInternalServerError,
                [502] = getConnectionBadGateway,
                [503] = getConnectionServiceUnavailable,
            },
            [DraridexAPIAction.initiateConnection] = new() {
                [403] = initiateConnectionDeniedByPolicy,
                [422] = initiateConnectionInvalidInformation,
                [500] = initiateConnectionInternalServerError,
                [502] = initiateConnectionConnectionFailed,
                [503] = initiateConnectionServiceUnavailable,
                [400] = initiateConnectionIncorrectPassword,
            },
            [DraridexAPIAction.endConnection] = new() {
                [409] = endConnectionAlreadyDisconnected,
                [500] = endConnectionInternalServerError,
                [502] = endConnectionBadGateway,
                [503] = endConnectionServiceUnavailable,
            },
            [DraridexAPIAction.initiateScan] = new() {
                [400] = initiateScanNotSupported,
                [401] = initiateScanUnauthorized,
                [422] = initiateScanUnprocessableEntity,
                [500] = initiateScanInternalServerError,
                [502] = initiateScanBadGateway,
                [503] = initiateScanServiceUnavailable,
            },
            [DraridexAPIAction.getLicense] = new() {
                [401] = getLicenseUnauthorized,
                [500] = getLicenseScanInternalServerError,
                [502] = getLicenseBadGateway,
                [503] = getLicenseServiceUnavailable,
            },
            [DraridexAPIAction.activateLicense] = new() {
                [400] = activateLicenseBadRequest,
                [409] = activateLicenseAlreadyLicensed,
                [422] = activateLicenseInvalidInfo,
                [500] = activateLicenseInternalServerError,
                [502] = activateLicenseBadGateway,
                [503] = activateLicenseServiceUnavailable,
                [504] = activateLicenseGatewayTimeout,
            },
            [DraridexAPIAction.requestLicenseToken] = new() {
                [401] = requestLicenseTokenDeniedByCloud,
                [404] = requestLicenseToken,
                [409] = requestLicenseTokenAlreadyLicensed,
                [422] = requestLicenseTokenInvalidEmail,
                [500] = requestLicenseTokenInternalServerError,
                [502] = requestLicenseTokenBadGateway,
                [503] = requestLicenseTokenServiceUnavailable,
                [504] = requestLicenseTokenGatewayTimeout,
                [408] = requestLicenseTokenConnectionTimeout,
            },
            [DraridexAPIAction.getHealth] = new() {
                [500] = getHealthInternalServerError,
                [502] = getHealthBadGateway,
                [503] = getHealthServiceUnavailable,
            },
            [DraridexAPIAction.automaticReset] = new() {
                [401] = automaticResetUnauthorized,
                [403] = automaticResetRequestDenied,
                [500] = automaticResetInternalServerError,
                [502] = automaticResetBadGateway,
                [503] = automaticResetServiceUnavailable,
            },
            [DraridexAPIAction.manualReset] = new() {
                [400] = manualResetIncorrectToken,
                [422] = manualResetRequestDenied,
                [500] = manualResetInternalServerError,
                [502] = manualResetBadGateway,
                [503] = manualResetServiceUnavailable,
            },
            [DraridexAPIAction.getPolicies] = new() {
                [401] = getPoliciesUnauthorized,
                [500] = getPoliciesInternalServerError,
                [502] = getPoliciesBadGateway,
                [503] = getPoliciesServiceUnavailable,
            },
            [DraridexAPIAction.requestLogUpload] = new() {
                [500] = requestLogUploadInternalServerError,
                [502] = requestLogUploadBadGateway,
                [503] = requestLogUploadServiceUnavailable,
                [504] = requestLogUploadGatewayTimeout,
                [422] = requestLogUploadUnprocessableEntity,
            },
            [DraridexAPIAction.performReboot] = new() {
                [401] = performRebootUnauthorized,
                [500] = performRebootInternalServerError,
                [502] = performRebootBadGateway,
                [503] = performRebootServiceUnavailable,
            },
            [DraridexAPIAction.getAlerts] = new() {
                [401] = getAlertsUnauthorized,
                [422] = getAlertsUnprocessableEntity,
                [500] = getAlertsInternalServerError,
                [502] = getAlertsBadGateway,
                [503] = getAlertsServiceUnavailable,
            },
        };
    }
}
