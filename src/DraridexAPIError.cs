/*
 * Holds a catalogue of failure descriptors for the device API as an Exception subclass. Each
 * static instance carries a code, an HTTP status, two flags and per-language message texts. The
 * static table dict indexes these instances first by API action and then by response status, so a
 * caller holding an action and a status can fetch the matching object and throw it. Static fields
 * initialize in textual order, so every instance exists before dict, declared after them, builds
 * its tables. Each instance's httpCode equals the key it is filed under. Message reads the current
 * culture's two-letter language and returns that text followed by the code, or the English text
 * alone.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

/**
 * Possible responses from the Draridex API.
 * This includes HTTP reponses, as well as other
 * business-specific error codes such as submitting
 * an invalid email address.
 * 
 * By convention, all responses start with 
 * "A-<3 Char API Resource Identifier><1 Digit Action Identifier><3 Digit Error Indentifier>
 */
public class DraridexAPIError : Exception
{
	/// <summary>
	/// Static initializers run top to bottom, so this instance and every one below it are built
	/// before dict; if dict were moved above them, its tables would hold null values. Code
	/// A-SES1001 reads as resource SES, action 1, error 001 under the convention above. It is one
	/// of the ten instances marked ignorable, and like each of those it is not critical.
	/// </summary>
	public static DraridexAPIError getSessionNotAuthorized = new DraridexAPIError()
	{
		errorCode = "A-SES1001", httpCode = 401, ignorable = true, critical = false,
		errorMessages = new Dictionary<string, string>() { { "en", "You must be signed in to fetch session information." } }
	};
	/// <summary>
	/// Filed under key 500 in the getSession table. Each 500 entry in this class is critical and
	/// not ignorable, so a lookup by status 500 gives the same flags whatever the action.
	/// </summary>
	public static DraridexAPIError getSessionInternalServerError = new DraridexAPIError()
	{
		errorCode = "A-SES1002", httpCode = 500, ignorable = false, critical = true,
		errorMessages = new Dictionary<string, string>() { { "en", "An unexpected error occurred while retrieving user information." } }
	};
	/// <summary>
	/// Shares its English text with the 500 and 503 siblings, so the user sees the same sentence
	/// and only the suffix A-SES1003 that Message appends tells these failures apart.
	/// </summary>
	public static DraridexAPIError getSessionBadGateway = new DraridexAPIError()
	{
		errorCode = "A-SES1003", httpCode = 502, ignorable = false, critical = true,
		errorMessages = new Dictionary<string, string>() { { "en", "An unexpected error occurred while retrieving user information." } }
	};
	/// <summary>
	/// Last getSession entry. That table has no 400, 403 or 404 key, so indexing it with one of
	/// those statuses throws KeyNotFoundException; TryGetValue avoids that.
	/// </summary>
	public static DraridexAPIError getSessionServiceUnavailable = new DraridexAPIError()
	{
		errorCode = "A-SES1004", httpCode = 503, ignorable = false, critical = true,
		errorMessages = new Dictionary<string, string>() { { "en", "An unexpected error occurred while retrieving user information." } }
	};
	
	/// <summary>
	/// Session action 2 is createSession, with codes 2001 to 2006. Each entry's httpCode matches
	/// the status key it is filed under in dict for DraridexAPIAction.createSession. Keep the two in
	/// step when adding or renumbering.
	/// </summary>
	public static DraridexAPIError createSessionBadRequest = new DraridexAPIError()
	{
		errorCode = "A-SES2001", httpCode = 400, ignorable = false, critical = false,
		errorMessages = new Dictionary<string, string>() { { "en", "An error occurred while authenticating with the device." } }
	};
	/// <summary>
	/// Status 404 is filed here as user not found for createSession, while getUser files 404 under
	/// a different instance. A lookup must go through the action first, because one status maps to
	/// different instances per action.
	/// </summary>
	public static DraridexAPIError createSessionUserNotFound = new DraridexAPIError()
	{
		errorCode = "A-SES2002", httpCode = 404, ignorable = false, critical = false,
		errorMessages = new Dictionary<string, string>() { { "en", "An error occurred while authenticating with the device. You will need to sign in again." } }
	};
	/// <summary>
	/// Read through Message under an English culture, this gives the text followed by "
	/// (A-SES2003)". Under a culture whose two-letter name has no key, such as "fr", it gives the
	/// text alone.
	/// </summary>
	public static DraridexAPIError createSessionUnprocessableEntity = new DraridexAPIError()
	{
		errorCode = "A-SES2003", httpCode = 422, ignorable = false, critical = false,
		errorMessages = new Dictionary<string, string>() { { "en", "An error occurred while authenticating with the device. You will need to sign in again." } }
	};
	/// <summary>
	/// The text matches the 400 entry, unlike 404 and 422, which also tell the user to sign in
	/// again.
	/// </summary>
	public static DraridexAPIError createSessionInternalServerError = new DraridexAPIError()
	{
		errorCode = "A-SES2004", httpCode = 500, ignorable = false, critical = true,
		errorMessages = new Dictionary<string, string>() { { "en", "An error occurred while authenticating with the device." } }
	};
	/// <summary>
	/// Critical, like the other 502 entries. No 502 entry in this class is marked ignorable.
	/// </summary>
	public static DraridexAPIError createSessionBadGateway = new DraridexAPIError()
	{
		errorCode = "A-SES2005", httpCode = 502, ignorable = false, critical = true,
		errorMessages = new Dictionary<string, string>() { { "en", "An error occurred while authenticating with the device." } }
	};
	/// <summary>
	/// Closes the createSession block. The next instances start action 3 of resource SES, so their
	/// codes restart at 3001.
	/// </summary>
	public static DraridexAPIError createSessionServiceUnavailable = new DraridexAPIError()
	{
		errorCode = "A-SES2006", httpCode = 503, ignorable = false, critical = true,
		errorMessages = new Dictionary<string, string>() { { "en", "An error occurred while authenticating with the device." } }
	};

	/// <summary>
	/// Action 3 of SES is deleteSession. Its table maps 400, 401, 500, 502 and 503, five keys that
	/// match these five instances.
	/// </summary>
	public static DraridexAPIError deleteSessionBadRequest = new DraridexAPIError()
	{
		errorCode = "A-SES3001", httpCode = 400, ignorable = false, critical = false,
		errorMessages = new Dictionary<string, string>() { { "en", "An error occurred while signing out of the device" } }
	};
	/// <summary>
	/// Unlike getSessionNotAuthorized, which is ignorable, this 401 for deleteSession is neither
	/// ignorable nor critical, so the same status carries different flags depending on the action
	/// it is filed under.
	/// </summary>
	public static DraridexAPIError deleteSessionUnauthorized = new DraridexAPIError()
	{
		errorCode = "A-SES3002", httpCode = 401, ignorable = false, critical = false,
		errorMessages = new Dictionary<string, string>() { { "en", "An error occurred while signing out of the device" } }
	};
	/// <summary>
	/// All five deleteSession entries share one English sentence with no final period. Message
	/// appends a space and the parenthesized code directly after it, giving "...signing out of the
	/// device (A-SES3003)".
	/// </summary>
	public static DraridexAPIError deleteSessionInternalServerError = new DraridexAPIError()
	{
		errorCode = "A-SES3003", httpCode = 500, ignorable = false, critical = true,
		errorMessages = new Dictionary<string, string>() { { "en", "An error occurred while signing out of the device" } }
	};
	/// <summary>
	/// Filed under 502 in the deleteSession table, where the key and httpCode agree.
	/// </summary>
	public static DraridexAPIError deleteSessionBadGateway = new DraridexAPIError()
	{
		errorCode = "A-SES3004", httpCode = 502, ignorable = false, critical = true,
		errorMessages = new Dictionary<string, string>() { { "en", "An error occurred while signing out of the device" } }
	};
	/// <summary>
	/// This is a shared static reference, and dict holds the same object. A change to its public
	/// fields at run time is therefore seen by every later lookup through dict.
	/// </summary>
	public static DraridexAPIError deleteSessionServiceUnavailable = new DraridexAPIError()
	{
		errorCode = "A-SES3005", httpCode = 503, ignorable = false, critical = true,
		errorMessages = new Dictionary<string, string>() { { "en", "An error occurred while signing out of the device" } }
	};

	/// <summary>
	/// Resource USR starts here. Action 1 is getAllUsers, and its table has no 400 or 404 key.
	/// </summary>
	public static DraridexAPIError getAllUsersUnauthorized = new DraridexAPIError()
	{
		errorCode = "A-USR1001", httpCode = 401, ignorable = false, critical = false,
		errorMessages = new Dictionary<string, string>() { { "en", "An error occurred while retrieving a list of known computers. Make sure you're signed in." } }
	};
	/// <summary>
	/// This text lacks the sign-in hint carried by the 401 sibling, so only the 401 case points the
	/// user to signing in.
	/// </summary>
	public static DraridexAPIError getAllUsersInternalServerError = new DraridexAPIError()
	{
		errorCode = "A-USR1002", httpCode = 500, ignorable = false, critical = true,
		errorMessages = new Dictionary<string, string>() { { "en", "An error occurred while retrieving a list of known computers" } }
	};
	/// <summary>
	/// Critical and not ignorable. A-USR1003 is what the user sees in parentheses when the current
	/// language has an entry in errorMessages.
	/// </summary>
	public static DraridexAPIError getAllUsersBadGateway = new DraridexAPIError()
	{
		errorCode = "A-USR1003", httpCode = 502, ignorable = false, critical = true,
		errorMessages = new Dictionary<string, string>() { { "en", "An error occurred while retrieving a list of known computers" } }
	};
	/// <summary>
	/// The getAllUsers table maps four statuses, one for each instance from 1001 to 1004.
	/// </summary>
	public static DraridexAPIError getAllUsersServiceUnavailable = new DraridexAPIError()
	{
		errorCode = "A-USR1004", httpCode = 503, ignorable = false, critical = true,
		errorMessages = new Dictionary<string, string>() { { "en", "An error occurred while retrieving a list of known computers" } }
	};

	/// <summary>
	/// Action 2 of USR is createUser, whose table has eight statuses. Status 403 is filed here as
	/// already authenticated.
	/// </summary>
	public static DraridexAPIError createUserAlreadyAuthenticated = new DraridexAPIError()
	{
		errorCode = "A-USR2001", httpCode = 403, ignorable = false, critical = false,
		errorMessages = new Dictionary<string, string>() { { "en", "An error occurred while signing in. It looks like you're already signed in." } }
	};
	/// <summary>
	/// For createUser, status 404 stands for an expired token. The 404 that means not found under
	/// other actions carries this message only when looked up under createUser.
	/// </summary>
	public static DraridexAPIError createUserTokenExpired = new DraridexAPIError()
	{
		errorCode = "A-USR2002", httpCode = 404, ignorable = false, critical = false,
		errorMessages = new Dictionary<string, string>() { { "en", "Your sign-in token has expired. Please request a new one and try again." } }
	};
	/// <summary>
	/// Status 409 under createUser maps to an incorrect token. 409 also appears under
	/// getConnection, endConnection, activateLicense and requestLicenseToken, each time with an
	/// unrelated instance.
	/// </summary>
	public static DraridexAPIError createUserTokenIncorrect = new DraridexAPIError()
	{
		errorCode = "A-USR2003", httpCode = 409, ignorable = false, critical = false,
		errorMessages = new Dictionary<string, string>() { { "en", "Your sign-in token is incorrect." } }
	};
	/// <summary>
	/// Not critical, like every 4xx entry in this class. The 4xx entries differ from one another
	/// only in ignorable, code and text.
	/// </summary>
	public static DraridexAPIError createUserInvalidFormatting = new DraridexAPIError()
	{
		errorCode = "A-USR2004", httpCode = 422, ignorable = false, critical = false,
		errorMessages = new Dictionary<string, string>() { { "en", "An error occurred while signing in. Please make sure your information is formatted correctly." } }
	};
	/// <summary>
	/// The only 429 entry in dict. A 429 under any other action has no key, and indexing would
	/// throw KeyNotFoundException.
	/// </summary>
	public static DraridexAPIError createUserTooManyAttempts = new DraridexAPIError()
	{
		errorCode = "A-USR2005", httpCode = 429, ignorable = false, critical = false,
		errorMessages = new Dictionary<string, string>() { { "en", "You have tried to sign in too many times in a row. Please try again in a few minutes." } }
	};
	/// <summary>
	/// Code A-USR2006 continues after 2005, and its httpCode 500 matches key 500 in the createUser
	/// table.
	/// </summary>
	public static DraridexAPIError createUserInternalServerError = new DraridexAPIError()
	{
		errorCode = "A-USR2006", httpCode = 500, ignorable = false, critical = true,
		errorMessages = new Dictionary<string, string>() { { "en", "There has been an unexpected error while signing into the device" } }
	};
	/// <summary>
	/// errorMessages holds only an "en" key, as in every static instance here. Under any culture
	/// whose two-letter name is not "en", Message reaches the catch and returns this text without
	/// the code.
	/// </summary>
	public static DraridexAPIError createUserBadGateway = new DraridexAPIError()
	{
		errorCode = "A-USR2007", httpCode = 502, ignorable = false, critical = true,
		errorMessages = new Dictionary<string, string>() { { "en", "There has been an unexpected error while signing into the device" } }
	};
	/// <summary>
	/// Last createUser entry. Its 503 key completes the eight keys of that table.
	/// </summary>
	public static DraridexAPIError createUserServiceUnavailable = new DraridexAPIError()
	{
		errorCode = "A-USR2008", httpCode = 503, ignorable = false, critical = true,
		errorMessages = new Dictionary<string, string>() { { "en", "There has been an unexpected error while signing into the device" } }
	};
	
	/// <summary>
	/// Action 3 of USR is deleteAllOtherUsers. Like getAllUsers, its table maps 401 plus the three
	/// server statuses.
	/// </summary>
	public static DraridexAPIError deleteAllOtherUsersUnauthorized = new DraridexAPIError()
	{
		errorCode = "A-USR3001", httpCode = 401, ignorable = false, critical = false,
		errorMessages = new Dictionary<string, string>() { { "en", "An error occurred while deleting computers from the device. Make sure you're signed in and try again." } }
	};
	/// <summary>
	/// The 500, 502 and 503 entries for deleteAllOtherUsers share a text that starts "An unexpected
	/// error". The 401 entry instead asks the user to sign in and retry.
	/// </summary>
	public static DraridexAPIError deleteAllOtherUsersInternalServerError = new DraridexAPIError()
	{
		errorCode = "A-USR3002", httpCode = 500, ignorable = false, critical = true,
		errorMessages = new Dictionary<string, string>() { { "en", "An unexpected error occurred while deleting computers from the device" } }
	};
	/// <summary>
	/// Filed under key 502 and critical. No entry in this class is both critical and ignorable.
	/// </summary>
	public static DraridexAPIError deleteAllOtherUsersBadGateway = new DraridexAPIError()
	{
		errorCode = "A-USR3003", httpCode = 502, ignorable = false, critical = true,
		errorMessages = new Dictionary<string, string>() { { "en", "An unexpected error occurred while deleting computers from the device" } }
	};
	/// <summary>
	/// Closes action 3. The codes for the next action restart at 4001.
	/// </summary>
	public static DraridexAPIError deleteAllOtherUsersServiceUnavailable = new DraridexAPIError()
	{
		errorCode = "A-USR3004", httpCode = 503, ignorable = false, critical = true,
		errorMessages = new Dictionary<string, string>() { { "en", "An unexpected error occurred while deleting computers from the device" } }
	};

	/// <summary>
	/// Action 4 of USR is getUser, whose table sits under the /api/users/:id heading in dict.
	/// </summary>
	public static DraridexAPIError getUserUnauthorized = new DraridexAPIError()
	{
		errorCode = "A-USR4001", httpCode = 401, ignorable = false, critical = false,
		errorMessages = new Dictionary<string, string>() { { "en", "An error occurred while retrieving information about this computer." } }
	};
	/// <summary>
	/// For getUser, 404 maps here. The same status under deleteSpecificUser maps to
	/// deleteSpecificUserNotFound, which has its own text.
	/// </summary>
	public static DraridexAPIError getUserNotFound = new DraridexAPIError()
	{
		errorCode = "A-USR4002", httpCode = 404, ignorable = false, critical = false,
		errorMessages = new Dictionary<string, string>() { { "en", "An error occurred while retrieving information about this computer." } }
	};
	/// <summary>
	/// All five getUser entries share one English sentence, so only the suffixes A-USR4001 to
	/// A-USR4005 tell them apart in Message output.
	/// </summary>
	public static DraridexAPIError getUserInternalServerError = new DraridexAPIError()
	{
		errorCode = "A-USR4003", httpCode = 500, ignorable = false, critical = true,
		errorMessages = new Dictionary<string, string>() { { "en", "An error occurred while retrieving information about this computer." } }
	};
	/// <summary>
	/// A 502 lookup under getUser returns this very instance, so throwing the result throws the
	/// shared object held by dict.
	/// </summary>
	public static DraridexAPIError getUserBadGateway = new DraridexAPIError()
	{
		errorCode = "A-USR4004", httpCode = 502, ignorable = false, critical = true,
		errorMessages = new Dictionary<string, string>() { { "en", "An error occurred while retrieving information about this computer." } }
	};
	/// <summary>
	/// Final getUser entry. Its table has no 400 key, unlike deleteSpecificUser below.
	/// </summary>
	public static DraridexAPIError getUserServiceUnavailable = new DraridexAPIError()
	{
		errorCode = "A-USR4005", httpCode = 503, ignorable = false, critical = true,
		errorMessages = new Dictionary<string, string>() { { "en", "An error occurred while retrieving information about this computer." } }
	};

	/// <summary>
	/// Action 5 of USR is deleteSpecificUser, whose table maps six statuses from 400 to 503.
	/// </summary>
	public static DraridexAPIError deleteSpecificUserBadRequest = new DraridexAPIError()
	{
		errorCode = "A-USR5001", httpCode = 400, ignorable = false, critical = false,
		errorMessages = new Dictionary<string, string>() { { "en", "An unexpected error occurred while deleting computers from the device" } }
	};
	/// <summary>
	/// The 400 and 401 entries for this action carry the same text as the 5xx ones. They differ
	/// only in code and the critical flag.
	/// </summary>
	public static DraridexAPIError deleteSpecificUserUnauthorized = new DraridexAPIError()
	{
		errorCode = "A-USR5002", httpCode = 401, ignorable = false, critical = false,
		errorMessages = new Dictionary<string, string>() { { "en", "An unexpected error occurred while deleting computers from the device" } }
	};
	/// <summary>
	/// The only deleteSpecificUser entry with its own text. Code A-USR5003 reads as resource USR,
	/// action 5, error 003.
	/// </summary>
	public static DraridexAPIError deleteSpecificUserNotFound = new DraridexAPIError()
	{
		errorCode = "A-USR5003", httpCode = 404, ignorable = false, critical = false,
		errorMessages = new Dictionary<string, string>() { { "en", "The computer requested to be deleted does not exist" } }
	};
	/// <summary>
	/// Critical, as every 500 entry is. Its text matches deleteAllOtherUsersInternalServerError, so
	/// the code suffix is what marks a single-computer delete.
	/// </summary>
	public static DraridexAPIError deleteSpecificUserInternalServerError = new DraridexAPIError()
	{
		errorCode = "A-USR5004", httpCode = 500, ignorable = false, critical = true,
		errorMessages = new Dictionary<string, string>() { { "en", "An unexpected error occurred while deleting computers from the device" } }
	};
	/// <summary>
	/// Under an "en" culture, Message gives the shared text plus " (A-USR5005)".
	/// </summary>
	public static DraridexAPIError deleteSpecificUserBadGateway = new DraridexAPIError()
	{
		errorCode = "A-USR5005", httpCode = 502, ignorable = false, critical = true,
		errorMessages = new Dictionary<string, string>() { { "en", "An unexpected error occurred while deleting computers from the device" } }
	};
	/// <summary>
	/// Ends the USR resource. The next block belongs to TKN action 2.
	/// </summary>
	public static DraridexAPIError deleteSpecificUserServiceUnavailable = new DraridexAPIError()
	{
		errorCode = "A-USR5006", httpCode = 503, ignorable = false, critical = true,
		errorMessages = new Dictionary<string, string>() { { "en", "An unexpected error occurred while deleting computers from the device" } }
	};

	/// <summary>
	/// The token resource "TKN" is shared by two actions. Action 2 (codes 2001 to 2007) belongs to
	/// DraridexAPIAction.requestUserToken. Action 1 (codes 1001 to 1008, further down) belongs to
	/// requestLicenseToken. Both tables map 504 as well as the usual 500, 502 and 503.
	/// </summary>
	public static DraridexAPIError requestUserTokenBadRequest = new DraridexAPIError()
	{
		errorCode = "A-TKN2001", httpCode = 400, ignorable = false, critical = false,
		errorMessages = new Dictionary<string, string>() { { "en", "There was an error sending an activation token. Make sure you use the same email that activated this device." } }
	};
	/// <summary>
	/// Status 403 under requestUserToken. createUser also files 403 as already authenticated, but
	/// with a different instance and code, A-USR2001.
	/// </summary>
	public static DraridexAPIError requestUserTokenAlreadyAuthenticated = new DraridexAPIError()
	{
		errorCode = "A-TKN2002", httpCode = 403, ignorable = false, critical = false,
		errorMessages = new Dictionary<string, string>() { { "en", "There was an unexpected error sending a sign-in token." } }
	};
	/// <summary>
	/// Both token actions file 422 as an invalid email: A-TKN2003 here, and A-TKN1004 under
	/// requestLicenseToken.
	/// </summary>
	public static DraridexAPIError requestUserTokenInvalidEmail = new DraridexAPIError()
	{
		errorCode = "A-TKN2003", httpCode = 422, ignorable = false, critical = false,
		errorMessages = new Dictionary<string, string>() { { "en", "There was an error sending a sign-in token. Please ensure your email is correct." } }
	};
	/// <summary>
	/// The 500, 502 and 503 entries for this action share the text "There was an error sending a
	/// sign-in token."
	/// </summary>
	public static DraridexAPIError requestUserTokenInternalServerError = new DraridexAPIError()
	{
		errorCode = "A-TKN2004", httpCode = 500, ignorable = false, critical = true,
		errorMessages = new Dictionary<string, string>() { { "en", "There was an error sending a sign-in token." } }
	};
	/// <summary>
	/// With an English culture, Message gives "There was an error sending a sign-in token.
	/// (A-TKN2005)".
	/// </summary>
	public static DraridexAPIError requestUserTokenBadGateway = new DraridexAPIError()
	{
		errorCode = "A-TKN2005", httpCode = 502, ignorable = false, critical = true,
		errorMessages = new Dictionary<string, string>() { { "en", "There was an error sending a sign-in token." } }
	};
	/// <summary>
	/// Last of the three usual server statuses for requestUserToken. Status 504 follows as its own
	/// entry.
	/// </summary>
	public static DraridexAPIError requestUserTokenServiceUnavailable = new DraridexAPIError()
	{
		errorCode = "A-TKN2006", httpCode = 503, ignorable = false, critical = true,
		errorMessages = new Dictionary<string, string>() { { "en", "There was an error sending a sign-in token." } }
	};
	/// <summary>
	/// One of two 504 entries in dict, alongside requestLicenseTokenGatewayTimeout. A 504 under any
	/// other action has no key.
	/// </summary>
	public static DraridexAPIError requestUserTokenGatewayTimeout = new DraridexAPIError()
	{
		errorCode = "A-TKN2007", httpCode = 504, ignorable = false, critical = true,
		errorMessages = new Dictionary<string, string>() { { "en", "There was an error sending an activation token. This may indicate issues with your internet connection." } }
	};

	/// <summary>
	/// Resource VAP has one action, getVisibleAccessPoints, with only server statuses mapped. Any
	/// 4xx lookup under it finds no key.
	/// </summary>
	public static DraridexAPIError getVisibleAccessPointsInternalServerError = new DraridexAPIError()
	{
		errorCode = "A-VAP1001", httpCode = 500, ignorable = false, critical = true,
		errorMessages = new Dictionary<string, string>() { { "en", "An unexpected error occurred while looking for visible wireless access points" } }
	};
	/// <summary>
	/// Critical. Code A-VAP1002 reads as resource VAP, action 1, error 002.
	/// </summary>
	public static DraridexAPIError getVisibleAccessPointsBadGateway = new DraridexAPIError()
	{
		errorCode = "A-VAP1002", httpCode = 502, ignorable = false, critical = true,
		errorMessages = new Dictionary<string, string>() { { "en", "An unexpected error occurred while looking for visible wireless access points" } }
	};
	/// <summary>
	/// Last VAP entry. The three VAP entries share one English sentence with no final period.
	/// </summary>
	public static DraridexAPIError getVisibleAccessPointsServiceUnavailable = new DraridexAPIError()
	{
		errorCode = "A-VAP1003", httpCode = 503, ignorable = false, critical = true,
		errorMessages = new Dictionary<string, string>() { { "en", "An unexpected error occurred while looking for visible wireless access points" } }
	};

	/// <summary>
	/// Resource NET starts here. Action 1, getAllSavedNetworks, maps only 500, 502 and 503.
	/// </summary>
	public static DraridexAPIError getAllSavedNetworksInternalServerError = new DraridexAPIError()
	{
		errorCode = "A-NET1001", httpCode = 500, ignorable = false, critical = true,
		errorMessages = new Dictionary<string, string>() { { "en", "An unexpected error occurred while retrieving saved networks" } }
	};
	/// <summary>
	/// Its text equals getSavedNetworkBadGateway's, so only A-NET1002 versus A-NET3003 separates a
	/// list failure from a single-network failure in Message.
	/// </summary>
	public static DraridexAPIError getAllSavedNetworksBadGateway = new DraridexAPIError()
	{
		errorCode = "A-NET1002", httpCode = 502, ignorable = false, critical = true,
		errorMessages = new Dictionary<string, string>() { { "en", "An unexpected error occurred while retrieving saved networks" } }
	};
	/// <summary>
	/// Closes NET action 1. The next codes restart at 2001.
	/// </summary>
	public static DraridexAPIError getAllSavedNetworksServiceUnavailable = new DraridexAPIError()
	{
		errorCode = "A-NET1003", httpCode = 503, ignorable = false, critical = true,
		errorMessages = new Dictionary<string, string>() { { "en", "An unexpected error occurred while retrieving saved networks" } }
	};

	/// <summary>
	/// Action 2 of NET is addSavedNetwork. The 400 entry and the server entries share one text,
	/// while 422 has its own.
	/// </summary>
	public static DraridexAPIError addSavedNetworkBadRequest = new DraridexAPIError()
	{
		errorCode = "A-NET2001", httpCode = 400, ignorable = false, critical = false,
		errorMessages = new Dictionary<string, string>() { { "en", "There was an unexpected error adding the network" } }
	};
	/// <summary>
	/// The one addSavedNetwork entry that asks the user to check the network details. It is filed
	/// under 422.
	/// </summary>
	public static DraridexAPIError addSavedNetworkInformationIncorrect = new DraridexAPIError()
	{
		errorCode = "A-NET2002", httpCode = 422, ignorable = false, critical = false,
		errorMessages = new Dictionary<string, string>() { { "en", "There was an error adding a network. Please ensure the network information is correct." } }
	};
	/// <summary>
	/// Same text as the 400 entry, which is not critical, so the flag and the code are what set the
	/// two apart.
	/// </summary>
	public static DraridexAPIError addSavedNetworkInternalServerError = new DraridexAPIError()
	{
		errorCode = "A-NET2003", httpCode = 500, ignorable = false, critical = true,
		errorMessages = new Dictionary<string, string>() { { "en", "There was an unexpected error adding the network" } }
	};
	/// <summary>
	/// Filed under 502. Under a non-English culture, Message returns only the text, without
	/// A-NET2004.
	/// </summary>
	public static DraridexAPIError addSavedNetworkBadGateway = new DraridexAPIError()
	{
		errorCode = "A-NET2004", httpCode = 502, ignorable = false, critical = true,
		errorMessages = new Dictionary<string, string>() { { "en", "There was an unexpected error adding the network" } }
	};
	/// <summary>
	/// Ends addSavedNetwork. Its table has five keys, one for each instance.
	/// </summary>
	public static DraridexAPIError addSavedNetworkServiceUnavailable = new DraridexAPIError()
	{
		errorCode = "A-NET2005", httpCode = 503, ignorable = false, critical = true,
		errorMessages = new Dictionary<string, string>() { { "en", "There was an unexpected error adding the network" } }
	};

	/// <summary>
	/// Action 3 of NET is getSavedNetwork, and 404 is its only 4xx key.
	/// </summary>
	public static DraridexAPIError getSavedNetworkNotFound = new DraridexAPIError()
	{
		errorCode = "A-NET3001", httpCode = 404, ignorable = false, critical = false,
		errorMessages = new Dictionary<string, string>() { { "en", "The requested network does not exist" } }
	};
	/// <summary>
	/// Shares its text with getAllSavedNetworksInternalServerError, so the suffix A-NET3002
	/// identifies the single-network fetch.
	/// </summary>
	public static DraridexAPIError getSavedNetworkInternalServerError = new DraridexAPIError()
	{
		errorCode = "A-NET3002", httpCode = 500, ignorable = false, critical = true,
		errorMessages = new Dictionary<string, string>() { { "en", "An unexpected error occurred while retrieving saved networks" } }
	};
	/// <summary>
	/// Filed under 502 in getSavedNetwork. Because dict holds references, this object is the one
	/// that any 502 lookup for that action returns.
	/// </summary>
	public static DraridexAPIError getSavedNetworkBadGateway = new DraridexAPIError()
	{
		errorCode = "A-NET3003", httpCode = 502, ignorable = false, critical = true,
		errorMessages = new Dictionary<string, string>() { { "en", "An unexpected error occurred while retrieving saved networks" } }
	};
	/// <summary>
	/// Last getSavedNetwork entry, bringing that table to four keys.
	/// </summary>
	public static DraridexAPIError getSavedNetworkServiceUnavailable = new DraridexAPIError()
	{
		errorCode = "A-NET3004", httpCode = 503, ignorable = false, critical = true,
		errorMessages = new Dictionary<string, string>() { { "en", "An unexpected error occurred while retrieving saved networks" } }
	};

	/// <summary>
	/// Action 4 of NET is deleteSavedNetwork. Its 401 and 404 entries each carry their own text,
	/// and the 5xx entries share another.
	/// </summary>
	public static DraridexAPIError deleteSavedNetworkUnauthorized = new DraridexAPIError()
	{
		errorCode = "A-NET4001", httpCode = 401, ignorable = false, critical = false,
		errorMessages = new Dictionary<string, string>() { { "en", "You are not authorized to forget a network" } }
	};
	/// <summary>
	/// This 404 text speaks of a network to be forgotten. getSavedNetworkNotFound covers 404 for
	/// the fetch action.
	/// </summary>
	public static DraridexAPIError deleteSavedNetworkNotFound = new DraridexAPIError()
	{
		errorCode = "A-NET4002", httpCode = 404, ignorable = false, critical = false,
		errorMessages = new Dictionary<string, string>() { { "en", "The network requested to be forgotten does not exist" } }
	};
	/// <summary>
	/// Critical. A-NET4003 is the code shown after the text under an English culture.
	/// </summary>
	public static DraridexAPIError deleteSavedNetworkInternalServerError = new DraridexAPIError()
	{
		errorCode = "A-NET4003", httpCode = 500, ignorable = false, critical = true,
		errorMessages = new Dictionary<string, string>() { { "en", "An unexpected error occurred while forgetting the saved network" } }
	};
	/// <summary>
	/// Filed under 502, and shares its text with the 500 and 503 entries of deleteSavedNetwork.
	/// </summary>
	public static DraridexAPIError deleteSavedNetworkBadGateway = new DraridexAPIError()
	{
		errorCode = "A-NET4004", httpCode = 502, ignorable = false, critical = true,
		errorMessages = new Dictionary<string, string>() { { "en", "An unexpected error occurred while forgetting the saved network" } }
	};
	/// <summary>
	/// Closes deleteSavedNetwork. The whitelist block that follows is action 5 of NET.
	/// </summary>
	public static DraridexAPIError deleteSavedNetworkServiceUnavailable = new DraridexAPIError()
	{
		errorCode = "A-NET4005", httpCode = 503, ignorable = false, critical = true,
		errorMessages = new Dictionary<string, string>() { { "en", "An unexpected error occurred while forgetting the saved network" } }
	};

	/// <summary>
	/// Action 5 of NET is whitelistBSSID, and all six of its entries share one English sentence.
	/// </summary>
	public static DraridexAPIError whitelistBSSIDBadRequest = new DraridexAPIError()
	{
		errorCode = "A-NET5001", httpCode = 400, ignorable = false, critical = false,
		errorMessages = new Dictionary<string, string>() { { "en", "An error occurred adding new access points to the whitelist" } }
	};
	/// <summary>
	/// The one whitelistBSSID entry marked ignorable. The 401 entry for deleteSavedNetwork is not.
	/// </summary>
	public static DraridexAPIError whitelistBSSIDUnauthorized = new DraridexAPIError()
	{
		errorCode = "A-NET5002", httpCode = 401, ignorable = true, critical = false,
		errorMessages = new Dictionary<string, string>() { { "en", "An error occurred adding new access points to the whitelist" } }
	};
	/// <summary>
	/// Status 422 under whitelistBSSID; neither critical nor ignorable, with code A-NET5003.
	/// </summary>
	public static DraridexAPIError whitelistBSSIDInvalidFormatting = new DraridexAPIError()
	{
		errorCode = "A-NET5003", httpCode = 422, ignorable = false, critical = false,
		errorMessages = new Dictionary<string, string>() { { "en", "An error occurred adding new access points to the whitelist" } }
	};
	/// <summary>
	/// Critical. With the shared text, the code is what distinguishes this entry from the 4xx cases
	/// in Message output.
	/// </summary>
	public static DraridexAPIError whitelistBSSIDInternalServerError = new DraridexAPIError()
	{
		errorCode = "A-NET5004", httpCode = 500, ignorable = false, critical = true,
		errorMessages = new Dictionary<string, string>() { { "en", "An error occurred adding new access points to the whitelist" } }
	};
	/// <summary>
	/// Filed under 502 in the whitelistBSSID table, where key and httpCode are equal.
	/// </summary>
	public static DraridexAPIError whitelistBSSIDBadGateway = new DraridexAPIError()
	{
		errorCode = "A-NET5005", httpCode = 502, ignorable = false, critical = true,
		errorMessages = new Dictionary<string, string>() { { "en", "An error occurred adding new access points to the whitelist" } }
	};
	/// <summary>
	/// Ends resource NET. Resource CON follows, with three actions.
	/// </summary>
	public static DraridexAPIError whitelistBSSIDServiceUnavailable = new DraridexAPIError()
	{
		errorCode = "A-NET5006", httpCode = 503, ignorable = false, critical = true,
		errorMessages = new Dictionary<string, string>() { { "en", "An error occurred adding new access points to the whitelist" } }
	};

	/// <summary>
	/// Resource CON, action 1 getConnection. Status 409 here means no network is connected, and the
	/// entry is marked ignorable.
	/// </summary>
	public static DraridexAPIError getConnectionDisconnected = new DraridexAPIError()
	{
		errorCode = "A-CON1001", httpCode = 409, ignorable = true, critical = false,
		errorMessages = new Dictionary<string, string>() { { "en", "There is no network connected." } }
	};
	/// <summary>
	/// Critical. Its text differs from the 409 entry, which reports a disconnect rather than a
	/// failure.
	/// </summary>
	public static DraridexAPIError getConnectionInternalServerError = new DraridexAPIError()
	{
		errorCode = "A-CON1002", httpCode = 500, ignorable = false, critical = true,
		errorMessages = new Dictionary<string, string>() { { "en", "There was an error retrieving connection information" } }
	};
	/// <summary>
	/// Key 502 in the getConnection table; code A-CON1003.
	/// </summary>
	public static DraridexAPIError getConnectionBadGateway = new DraridexAPIError()
	{
		errorCode = "A-CON1003", httpCode = 502, ignorable = false, critical = true,
		errorMessages = new Dictionary<string, string>() { { "en", "There was an error retrieving connection information" } }
	};
	/// <summary>
	/// Last getConnection entry, completing a table of four keys.
	/// </summary>
	public static DraridexAPIError getConnectionServiceUnavailable = new DraridexAPIError()
	{
		errorCode = "A-CON1004", httpCode = 503, ignorable = false, critical = true,
		errorMessages = new Dictionary<string, string>() { { "en", "There was an error retrieving connection information" } }
	};

	/// <summary>
	/// Action 2 of CON is initiateConnection, and 403 maps to a denial by policy.
	/// </summary>
	public static DraridexAPIError initiateConnectionDeniedByPolicy = new DraridexAPIError()
	{
		errorCode = "A-CON2001", httpCode = 403, ignorable = false, critical = false,
		errorMessages = new Dictionary<string, string>() { { "en", "The connection attempt was denied by a policy." } }
	};
	/// <summary>
	/// This 422 text tells the user to forget the network and reconnect to it.
	/// </summary>
	public static DraridexAPIError initiateConnectionInvalidInformation = new DraridexAPIError()
	{
		errorCode = "A-CON2002", httpCode = 422, ignorable = false, critical = false,
		errorMessages = new Dictionary<string, string>() { { "en", "There was an error encountered during connection. Try forgetting the network and re-connecting to it." } }
	};
	/// <summary>
	/// Critical. The three server entries here share the text about connecting to the network.
	/// </summary>
	public static DraridexAPIError initiateConnectionInternalServerError = new DraridexAPIError()
	{
		errorCode = "A-CON2003", httpCode = 500, ignorable = false, critical = true,
		errorMessages = new Dictionary<string, string>() { { "en", "There was an error connecting to the network." } }
	};
	/// <summary>
	/// Filed under 502. Codes A-CON2001 to A-CON2005 follow the order of the table keys.
	/// </summary>
	public static DraridexAPIError initiateConnectionBadGateway = new DraridexAPIError()
	{
		errorCode = "A-CON2004", httpCode = 502, ignorable = false, critical = true,
		errorMessages = new Dictionary<string, string>() { { "en", "There was an error connecting to the network." } }
	};
	/// <summary>
	/// Ends initiateConnection. Its table has no 409 key, which getConnection and endConnection
	/// both have.
	/// </summary>
	public static DraridexAPIError initiateConnectionServiceUnavailable = new DraridexAPIError()
	{
		errorCode = "A-CON2005", httpCode = 503, ignorable = false, critical = true,
		errorMessages = new Dictionary<string, string>() { { "en", "There was an error connecting to the network." } }
	};

	/// <summary>
	/// Action 3 of CON is endConnection. Its 409 text matches getConnectionDisconnected, and both
	/// are ignorable.
	/// </summary>
	public static DraridexAPIError endConnectionAlreadyDisconnected = new DraridexAPIError()
	{
		errorCode = "A-CON3001", httpCode = 409, ignorable = true, critical = false,
		errorMessages = new Dictionary<string, string>() { { "en", "There is no network connected." } }
	};
	/// <summary>
	/// Critical. Its text about disconnecting is shared with the 502 and 503 entries.
	/// </summary>
	public static DraridexAPIError endConnectionInternalServerError = new DraridexAPIError()
	{
		errorCode = "A-CON3002", httpCode = 500, ignorable = false, critical = true,
		errorMessages = new Dictionary<string, string>() { { "en", "There was an error disconnecting from the network." } }
	};
	/// <summary>
	/// Key 502 under endConnection, with code A-CON3003.
	/// </summary>
	public static DraridexAPIError endConnectionBadGateway = new DraridexAPIError()
	{
		errorCode = "A-CON3003", httpCode = 502, ignorable = false, critical = true,
		errorMessages = new Dictionary<string, string>() { { "en", "There was an error disconnecting from the network." } }
	};
	/// <summary>
	/// Closes resource CON. Resource SCN follows.
	/// </summary>
	public static DraridexAPIError endConnectionServiceUnavailable = new DraridexAPIError()
	{
		errorCode = "A-CON3004", httpCode = 503, ignorable = false, critical = true,
		errorMessages = new Dictionary<string, string>() { { "en", "There was an error disconnecting from the network." } }
	};

	/// <summary>
	/// Resource SCN has the single action initiateScan. The 400, 401 and 422 entries here are all
	/// marked ignorable.
	/// </summary>
	public static DraridexAPIError initiateScanNotSupported = new DraridexAPIError()
	{
		errorCode = "A-SCN1001", httpCode = 400, ignorable = true, critical = false,
		errorMessages = new Dictionary<string, string>() { { "en", "There was an error requesting a network scan." } }
	};
	/// <summary>
	/// An ignorable, non-critical 401 that shares its text with the 400 and 422 entries.
	/// </summary>
	public static DraridexAPIError initiateScanUnauthorized = new DraridexAPIError()
	{
		errorCode = "A-SCN1002", httpCode = 401, ignorable = true, critical = false,
		errorMessages = new Dictionary<string, string>() { { "en", "There was an error requesting a network scan." } }
	};
	/// <summary>
	/// The third ignorable 4xx entry for initiateScan, filed under 422.
	/// </summary>
	public static DraridexAPIError initiateScanUnprocessableEntity = new DraridexAPIError()
	{
		errorCode = "A-SCN1003", httpCode = 422, ignorable = true, critical = false,
		errorMessages = new Dictionary<string, string>() { { "en", "There was an error requesting a network scan." } }
	};
	/// <summary>
	/// Critical and filed under 500 in the initiateScan table, with code A-SCN1004.
	/// </summary>
	public static DraridexAPIError initiateScanInternalServerError = new DraridexAPIError()
	{
		errorCode = "A-SCN1004", httpCode = 500, ignorable = false, critical = true,
		errorMessages = new Dictionary<string, string>() { { "en", "There is no network connected." } }
	};
	/// <summary>
	/// Critical and filed under key 502, with code A-SCN1005.
	/// </summary>
	public static DraridexAPIError initiateScanBadGateway = new DraridexAPIError()
	{
		errorCode = "A-SCN1005", httpCode = 502, ignorable = false, critical = true,
		errorMessages = new Dictionary<string, string>() { { "en", "There is no network connected." } }
	};
	/// <summary>
	/// Unlike the other 503 entries in this class, this one is ignorable and not critical.
	/// </summary>
	public static DraridexAPIError initiateScanServiceUnavailable = new DraridexAPIError()
	{
		errorCode = "A-SCN1006", httpCode = 503, ignorable = true, critical = false,
		errorMessages = new Dictionary<string, string>() { { "en", "There is no network connected." } }
	};

	/// <summary>
	/// Resource LCN, action 1 getLicense. Its 401 entry is ignorable.
	/// </summary>
	public static DraridexAPIError getLicenseUnauthorized = new DraridexAPIError()
	{
		errorCode = "A-LCN1001", httpCode = 401, ignorable = true, critical = false,
		errorMessages = new Dictionary<string, string>() { { "en", "You must be signed in to view license information." } }
	};
	/// <summary>
	/// Filed under 500 in the getLicense table; critical and not ignorable.
	/// </summary>
	public static DraridexAPIError getLicenseScanInternalServerError = new DraridexAPIError()
	{
		errorCode = "A-LCN1002", httpCode = 500, ignorable = false, critical = true,
		errorMessages = new Dictionary<string, string>() { { "en", "There is no network connected." } }
	};
	/// <summary>
	/// Key 502 under getLicense; critical and not ignorable.
	/// </summary>
	public static DraridexAPIError getLicenseBadGateway = new DraridexAPIError()
	{
		errorCode = "A-LCN1003", httpCode = 502, ignorable = false, critical = true,
		errorMessages = new Dictionary<string, string>() { { "en", "There is no network connected." } }
	};
	/// <summary>
	/// Key 503 under getLicense, and the last entry of action 1.
	/// </summary>
	public static DraridexAPIError getLicenseServiceUnavailable = new DraridexAPIError()
	{
		errorCode = "A-LCN1006", httpCode = 503, ignorable = false, critical = true,
		errorMessages = new Dictionary<string, string>() { { "en", "There is no network connected." } }
	};

	/// <summary>
	/// Action 2 of LCN is activateLicense. Its 400 entry is the only ignorable one in this action.
	/// </summary>
	public static DraridexAPIError activateLicenseBadRequest = new DraridexAPIError()
	{
		errorCode = "A-LCN2001", httpCode = 400, ignorable = true, critical = false,
		errorMessages = new Dictionary<string, string>() { { "en", "There was an error activating this device." } }
	};
	/// <summary>
	/// Status 409 means the device is already licensed. requestLicenseTokenAlreadyLicensed files
	/// the same status and idea under the token action.
	/// </summary>
	public static DraridexAPIError activateLicenseAlreadyLicensed = new DraridexAPIError()
	{
		errorCode = "A-LCN2002", httpCode = 409, ignorable = false, critical = false,
		errorMessages = new Dictionary<string, string>() { { "en", "There was an error activating this device: This device is already licensed." } }
	};
	/// <summary>
	/// Status 422 under activateLicense, carrying the generic activation text.
	/// </summary>
	public static DraridexAPIError activateLicenseInvalidInfo = new DraridexAPIError()
	{
		errorCode = "A-LCN2003", httpCode = 422, ignorable = false, critical = false,
		errorMessages = new Dictionary<string, string>() { { "en", "There was an error activating this device." } }
	};
	/// <summary>
	/// Critical. It shares the generic activation text with the 400, 422, 502 and 503 entries.
	/// </summary>
	public static DraridexAPIError activateLicenseInternalServerError = new DraridexAPIError()
	{
		errorCode = "A-LCN2004", httpCode = 500, ignorable = false, critical = true,
		errorMessages = new Dictionary<string, string>() { { "en", "There was an error activating this device." } }
	};
	/// <summary>
	/// Key 502 under activateLicense, with code A-LCN2005.
	/// </summary>
	public static DraridexAPIError activateLicenseBadGateway = new DraridexAPIError()
	{
		errorCode = "A-LCN2005", httpCode = 502, ignorable = false, critical = true,
		errorMessages = new Dictionary<string, string>() { { "en", "There was an error activating this device." } }
	};
	/// <summary>
	/// Ends activateLicense. TKN action 1, for requestLicenseToken, comes next.
	/// </summary>
	public static DraridexAPIError activateLicenseServiceUnavailable = new DraridexAPIError()
	{
		errorCode = "A-LCN2006", httpCode = 503, ignorable = false, critical = true,
		errorMessages = new Dictionary<string, string>() { { "en", "There was an error activating this device." } }
	};

	/// <summary>
	/// Status 401 under requestLicenseToken; not critical, with code A-TKN1001.
	/// </summary>
	public static DraridexAPIError requestLicenseTokenDeniedByCloud = new DraridexAPIError()
	{
		errorCode = "A-TKN1001", httpCode = 401, ignorable = false, critical = false,
		errorMessages = new Dictionary<string, string>() { { "en", "There was an error sending an activation token: Request Denied." } }
	};
	/// <summary>
	/// For this action, 404 has its own instance, unrelated to the 404 entries of the user actions.
	/// </summary>
	public static DraridexAPIError requestLicenseTokenConnectionFailed = new DraridexAPIError()
	{
		errorCode = "A-TKN1002", httpCode = 404, ignorable = false, critical = false,
		errorMessages = new Dictionary<string, string>() { { "en", "There was an error sending an activation token." } }
	};
	/// <summary>
	/// Status 409 under requestLicenseToken, with the same "already licensed" idea as
	/// activateLicenseAlreadyLicensed.
	/// </summary>
	public static DraridexAPIError requestLicenseTokenAlreadyLicensed = new DraridexAPIError()
	{
		errorCode = "A-TKN1003", httpCode = 409, ignorable = false, critical = false,
		errorMessages = new Dictionary<string, string>() { { "en", "There was an error sending an activation token: This device is already licensed." } }
	};
	/// <summary>
	/// Matches requestUserTokenInvalidEmail except that it says "activation" where that one says
	/// "sign-in".
	/// </summary>
	public static DraridexAPIError requestLicenseTokenInvalidEmail = new DraridexAPIError()
	{
		errorCode = "A-TKN1004", httpCode = 422, ignorable = false, critical = false,
		errorMessages = new Dictionary<string, string>() { { "en", "There was an error sending an activation token. Please ensure your email is correct." } }
	};
	/// <summary>
	/// Critical. Its text is shared with the 404, 502 and 503 entries of this action.
	/// </summary>
	public static DraridexAPIError requestLicenseTokenInternalServerError = new DraridexAPIError()
	{
		errorCode = "A-TKN1005", httpCode = 500, ignorable = false, critical = true,
		errorMessages = new Dictionary<string, string>() { { "en", "There was an error sending an activation token." } }
	};
	/// <summary>
	/// Key 502 under requestLicenseToken, with code A-TKN1006.
	/// </summary>
	public static DraridexAPIError requestLicenseTokenBadGateway = new DraridexAPIError()
	{
		errorCode = "A-TKN1006", httpCode = 502, ignorable = false, critical = true,
		errorMessages = new Dictionary<string, string>() { { "en", "There was an error sending an activation token." } }
	};
	/// <summary>
	/// Key 503, the last of the usual server statuses before 504.
	/// </summary>
	public static DraridexAPIError requestLicenseTokenServiceUnavailable = new DraridexAPIError()
	{
		errorCode = "A-TKN1007", httpCode = 503, ignorable = false, critical = true,
		errorMessages = new Dictionary<string, string>() { { "en", "There was an error sending an activation token." } }
	};
	/// <summary>
	/// The second 504 entry in dict. Its text points to the user's internet connection.
	/// </summary>
	public static DraridexAPIError requestLicenseTokenGatewayTimeout = new DraridexAPIError()
	{
		errorCode = "A-TKN1008", httpCode = 504, ignorable = false, critical = true,
		errorMessages = new Dictionary<string, string>() { { "en", "There was an error sending an activation token. This may indicate an issue with your internet connection." } }
	};

	/// <summary>
	/// Resource HEA has one action, getHealth, with only server statuses mapped.
	/// </summary>
	public static DraridexAPIError getHealthInternalServerError = new DraridexAPIError()
	{
		errorCode = "A-HEA1001", httpCode = 500, ignorable = false, critical = true,
		errorMessages = new Dictionary<string, string>() { { "en", "There was an error connecting to your device." } }
	};
	/// <summary>
	/// Key 502 under getHealth. The three HEA entries share one text.
	/// </summary>
	public static DraridexAPIError getHealthBadGateway = new DraridexAPIError()
	{
		errorCode = "A-HEA1002", httpCode = 502, ignorable = false, critical = true,
		errorMessages = new Dictionary<string, string>() { { "en", "There was an error connecting to your device." } }
	};
	/// <summary>
	/// Last HEA entry; any 4xx lookup under getHealth finds no key.
	/// </summary>
	public static DraridexAPIError getHealthServiceUnavailable = new DraridexAPIError()
	{
		errorCode = "A-HEA1003", httpCode = 503, ignorable = false, critical = true,
		errorMessages = new Dictionary<string, string>() { { "en", "There was an error connecting to your device." } }
	};

	/// <summary>
	/// Resource RST, action 1 automaticReset. Its 401 and 403 entries are not critical and carry
	/// the shared reset text.
	/// </summary>
	public static DraridexAPIError automaticResetUnauthorized = new DraridexAPIError()
	{
		errorCode = "A-RST1001", httpCode = 401, ignorable = false, critical = false,
		errorMessages = new Dictionary<string, string>() { { "en", "There was an error factory resetting this device." } }
	};
	/// <summary>
	/// Status 403 under automaticReset. For manualReset, a denial is filed under 422 instead.
	/// </summary>
	public static DraridexAPIError automaticResetRequestDenied = new DraridexAPIError()
	{
		errorCode = "A-RST1002", httpCode = 403, ignorable = false, critical = false,
		errorMessages = new Dictionary<string, string>() { { "en", "There was an error factory resetting this device." } }
	};
	/// <summary>
	/// Critical, and shares the factory-reset text with every entry of this action.
	/// </summary>
	public static DraridexAPIError automaticResetInternalServerError = new DraridexAPIError()
	{
		errorCode = "A-RST1003", httpCode = 500, ignorable = false, critical = true,
		errorMessages = new Dictionary<string, string>() { { "en", "There was an error factory resetting this device." } }
	};
	/// <summary>
	/// Key 502 under automaticReset, with code A-RST1004.
	/// </summary>
	public static DraridexAPIError automaticResetBadGateway = new DraridexAPIError()
	{
		errorCode = "A-RST1004", httpCode = 502, ignorable = false, critical = true,
		errorMessages = new Dictionary<string, string>() { { "en", "There was an error factory resetting this device." } }
	};
	/// <summary>
	/// Ends action 1 of RST. Codes restart at 2001 for manualReset.
	/// </summary>
	public static DraridexAPIError automaticResetServiceUnavailable = new DraridexAPIError()
	{
		errorCode = "A-RST1005", httpCode = 503, ignorable = false, critical = true,
		errorMessages = new Dictionary<string, string>() { { "en", "There was an error factory resetting this device." } }
	};
	
	/// <summary>
	/// Action 2 of RST is manualReset. Status 400 means an incorrect reset token, and this is the
	/// only entry that asks the user to check that token.
	/// </summary>
	public static DraridexAPIError manualResetIncorrectToken = new DraridexAPIError()
	{
		errorCode = "A-RST2001", httpCode = 400, ignorable = false, critical = false,
		errorMessages = new Dictionary<string, string>() { { "en", "There was an error factory resetting this device. Please ensure your reset token is correct." } }
	};
	/// <summary>
	/// Status 422 under manualReset, carrying the generic reset text.
	/// </summary>
	public static DraridexAPIError manualResetRequestDenied = new DraridexAPIError()
	{
		errorCode = "A-RST2002", httpCode = 422, ignorable = false, critical = false,
		errorMessages = new Dictionary<string, string>() { { "en", "There was an error factory resetting this device." } }
	};
	/// <summary>
	/// Critical, filed under 500 in the manualReset table.
	/// </summary>
	public static DraridexAPIError manualResetInternalServerError = new DraridexAPIError()
	{
		errorCode = "A-RST2003", httpCode = 500, ignorable = false, critical = true,
		errorMessages = new Dictionary<string, string>() { { "en", "There was an error factory resetting this device." } }
	};
	/// <summary>
	/// Key 502 under manualReset, with code A-RST2004.
	/// </summary>
	public static DraridexAPIError manualResetBadGateway = new DraridexAPIError()
	{
		errorCode = "A-RST2004", httpCode = 502, ignorable = false, critical = true,
		errorMessages = new Dictionary<string, string>() { { "en", "There was an error factory resetting this device." } }
	};
	/// <summary>
	/// Last manualReset entry, completing five keys.
	/// </summary>
	public static DraridexAPIError manualResetServiceUnavailable = new DraridexAPIError()
	{
		errorCode = "A-RST2005", httpCode = 503, ignorable = false, critical = true,
		errorMessages = new Dictionary<string, string>() { { "en", "There was an error factory resetting this device." } }
	};

	/// <summary>
	/// Resource POL, action getPolicies, whose table maps 401 plus the server statuses.
	/// </summary>
	public static DraridexAPIError getPoliciesUnauthorized = new DraridexAPIError()
	{
		errorCode = "A-POL1001", httpCode = 401, ignorable = false, critical = false,
		errorMessages = new Dictionary<string, string>() { { "en", "There was an error retrieving policy information." } }
	};
	/// <summary>
	/// Critical, filed under 500 in the getPolicies table.
	/// </summary>
	public static DraridexAPIError getPoliciesInternalServerError = new DraridexAPIError()
	{
		errorCode = "A-POL1002", httpCode = 500, ignorable = false, critical = true,
		errorMessages = new Dictionary<string, string>() { { "en", "There was an error retrieving policy information." } }
	};
	/// <summary>
	/// Key 502 under getPolicies, with code A-POL1003.
	/// </summary>
	public static DraridexAPIError getPoliciesBadGateway = new DraridexAPIError()
	{
		errorCode = "A-POL1003", httpCode = 502, ignorable = false, critical = true,
		errorMessages = new Dictionary<string, string>() { { "en", "There was an error retrieving policy information." } }
	};
	/// <summary>
	/// Last getPolicies entry.
	/// </summary>
	public static DraridexAPIError getPoliciesServiceUnavailable = new DraridexAPIError()
	{
		errorCode = "A-POL1004", httpCode = 503, ignorable = false, critical = true,
		errorMessages = new Dictionary<string, string>() { { "en", "There was an error retrieving policy information." } }
	};

	/// <summary>
	/// Resource SUP, action requestLogUpload. Only server statuses are mapped for it.
	/// </summary>
	public static DraridexAPIError requestLogUploadInternalServerError = new DraridexAPIError()
	{
		errorCode = "A-SUP1001", httpCode = 500, ignorable = false, critical = true,
		errorMessages = new Dictionary<string, string>() { { "en", "There was an error retrieving policy information." } }
	};
	/// <summary>
	/// Key 502 under requestLogUpload, with code A-SUP1002.
	/// </summary>
	public static DraridexAPIError requestLogUploadBadGateway = new DraridexAPIError()
	{
		errorCode = "A-SUP1002", httpCode = 502, ignorable = false, critical = true,
		errorMessages = new Dictionary<string, string>() { { "en", "There was an error retrieving policy information." } }
	};
	/// <summary>
	/// Last SUP entry; a 4xx lookup under requestLogUpload finds no key.
	/// </summary>
	public static DraridexAPIError requestLogUploadServiceUnavailable = new DraridexAPIError()
	{
		errorCode = "A-SUP1003", httpCode = 503, ignorable = false, critical = true,
		errorMessages = new Dictionary<string, string>() { { "en", "There was an error retrieving policy information." } }
	};

	/// <summary>
	/// Resource RBT, action performReboot. Its table maps 401 plus the server statuses.
	/// </summary>
	public static DraridexAPIError performRebootUnauthorized = new DraridexAPIError()
	{
		errorCode = "A-RBT1001", httpCode = 401, ignorable = false, critical = false,
		errorMessages = new Dictionary<string, string>() { { "en", "There was an error retrieving policy information." } }
	};
	/// <summary>
	/// Critical, filed under 500 in the performReboot table.
	/// </summary>
	public static DraridexAPIError performRebootInternalServerError = new DraridexAPIError()
	{
		errorCode = "A-RBT1002", httpCode = 500, ignorable = false, critical = true,
		errorMessages = new Dictionary<string, string>() { { "en", "There was an error retrieving policy information." } }
	};
	/// <summary>
	/// Key 502 under performReboot, with code A-RBT1003.
	/// </summary>
	public static DraridexAPIError performRebootBadGateway = new DraridexAPIError()
	{
		errorCode = "A-RBT1003", httpCode = 502, ignorable = false, critical = true,
		errorMessages = new Dictionary<string, string>() { { "en", "There was an error retrieving policy information." } }
	};
	/// <summary>
	/// Last static instance. dict, declared after it, can safely reference every instance above it.
	/// </summary>
	public static DraridexAPIError performRebootServiceUnavailable = new DraridexAPIError()
	{
		errorCode = "A-RBT1004", httpCode = 503, ignorable = false, critical = true,
		errorMessages = new Dictionary<string, string>() { { "en", "There was an error retrieving policy information." } }
	};

	// When this API error is thrown, exception info will be contained here
	public string errorCode = string.Empty;
	/// <summary>
	/// The value -1 matches no key in dict, so an instance built without setting httpCode stands
	/// for no response status.
	/// </summary>
	public int httpCode = -1;
	/// <summary>
	/// Defaults to false. The static instances set it true for every 5xx entry except
	/// initiateScanServiceUnavailable.
	/// </summary>
	public bool critical = false;
	/// <summary>
	/// Defaults to false. Ten static instances set it true, and each of them leaves critical false.
	/// </summary>
	public bool ignorable = false;
	/// <summary>
	/// Keys are two-letter ISO language names, compared with
	/// CultureInfo.CurrentCulture.TwoLetterISOLanguageName by the default case-sensitive comparer,
	/// so they must be lower case like "en". An instance left with this empty default makes Message
	/// throw KeyNotFoundException from the fallback.
	/// </summary>
	public Dictionary<string, string> errorMessages = new Dictionary<string, string>();

	/**
	 * All error messages are defined as static variables in this class.
	 * These variables are available for linking to code in this file to avoid
	 * code duplication.
	 * 
	 * Error messages are stored as a tuplet in this dictionary with an ApiAction value
	 * and a HTTPStatusCode value. This dictionary may be accessed from any class to
	 * retrieve an error message once an API has encountered some error condition.
	 */
	public static Dictionary<DraridexAPIAction, Dictionary<int, DraridexAPIError>> dict = new Dictionary<DraridexAPIAction, Dictionary<int, DraridexAPIError>>()
	{

		// /api/session API messages
		{ DraridexAPIAction.getSession, new Dictionary<int, DraridexAPIError>()
			{
				{ 401, getSessionNotAuthorized },
				{ 500, getSessionInternalServerError },
				{ 502, getSessionBadGateway },
				{ 503, getSessionServiceUnavailable },
			}
		},
		{ DraridexAPIAction.createSession, new Dictionary<int, DraridexAPIError>()
			{
				{ 400, createSessionBadRequest },
				{ 404, createSessionUserNotFound },
				{ 422, createSessionUnprocessableEntity },
				{ 500, createSessionInternalServerError },
				{ 502, createSessionBadGateway },
				{ 503, createSessionServiceUnavailable },
			}
		},
		{ DraridexAPIAction.deleteSession, new Dictionary<int, DraridexAPIError>()
			{
				{ 400, deleteSessionBadRequest },
				{ 401, deleteSessionUnauthorized },
				{ 500, deleteSessionInternalServerError },
				{ 502, deleteSessionBadGateway },
				{ 503, deleteSessionServiceUnavailable },
			}
		},

		// /api/users (list all) messages
		{ DraridexAPIAction.getAllUsers, new Dictionary<int, DraridexAPIError>()
			{
				{ 401, getAllUsersUnauthorized },
				{ 500, getAllUsersInternalServerError },
				{ 502, getAllUsersBadGateway },
				{ 503, getAllUsersServiceUnavailable },
			}
		},
		{ DraridexAPIAction.createUser, new Dictionary<int, DraridexAPIError>()
			{
				{ 403, createUserAlreadyAuthenticated },
				{ 404, createUserTokenExpired },
				{ 409, createUserTokenIncorrect },
				{ 422, createUserInvalidFormatting },
				{ 429, createUserTooManyAttempts },
				{ 500, createUserInternalServerError },
				{ 502, createUserBadGateway },
				{ 503, createUserServiceUnavailable },
			}
		},
		{ DraridexAPIAction.deleteAllOtherUsers, new Dictionary<int, DraridexAPIError>()
			{
				{ 401, deleteAllOtherUsersUnauthorized },
				{ 500, deleteAllOtherUsersInternalServerError },
				{ 502, deleteAllOtherUsersBadGateway },
				{ 503, deleteAllOtherUsersServiceUnavailable },
			}
		},
		
		// /api/users/:id API messages
		{ DraridexAPIAction.getUser, new Dictionary<int, DraridexAPIError>()
			{
				{ 401, getUserUnauthorized },
				{ 404, getUserNotFound },
				{ 500, getUserInternalServerError },
				{ 502, getUserBadGateway },
				{ 503, getUserServiceUnavailable },
			}
		},
		{ DraridexAPIAction.deleteSpecificUser, new Dictionary<int, DraridexAPIError>()
			{
				{ 400, deleteSpecificUserBadRequest },
				{ 401, deleteSpecificUserUnauthorized },
				{ 404, deleteSpecificUserNotFound },
				{ 500, deleteSpecificUserInternalServerError },
				{ 502, deleteSpecificUserBadGateway },
				{ 503, deleteSpecificUserServiceUnavailable },
			}
		},
		
		// /api/user/request_valid_token/:email API messages
		{ DraridexAPIAction.requestUserToken, new Dictionary<int, DraridexAPIError>()
			{
				{ 400, requestUserTokenBadRequest },
				{ 403, requestUserTokenAlreadyAuthenticated },
				{ 422, requestUserTokenInvalidEmail },
				{ 500, requestUserTokenInternalServerError },
				{ 502, requestUserTokenBadGateway },
				{ 503, requestUserTokenServiceUnavailable },
				{ 504, requestUserTokenGatewayTimeout },
			}
		},

		// /api/networks/visible API messages
		{ DraridexAPIAction.getVisibleAccessPoints, new Dictionary<int, DraridexAPIError>()
			{
				{ 500, getVisibleAccessPointsInternalServerError },
				{ 502, getVisibleAccessPointsBadGateway },
				{ 503, getVisibleAccessPointsServiceUnavailable },
			}
		},
		
		// /api/networks/saved API messages
		{ DraridexAPIAction.getAllSavedNetworks, new Dictionary<int, DraridexAPIError>()
			{
				{ 500, getAllSavedNetworksInternalServerError },
				{ 502, getAllSavedNetworksBadGateway },
				{ 503, getAllSavedNetworksServiceUnavailable },
			}
		},
		{ DraridexAPIAction.addSavedNetwork, new Dictionary<int, DraridexAPIError>()
			{
				{ 400, addSavedNetworkBadRequest },
				{ 422, addSavedNetworkInformationIncorrect },
				{ 500, addSavedNetworkInternalServerError },
				{ 502, addSavedNetworkBadGateway },
				{ 503, addSavedNetworkServiceUnavailable },
			}
		},
		
		// /api/networks/saved/:id API messages
		{ DraridexAPIAction.getSavedNetwork, new Dictionary<int, DraridexAPIError>()
			{
				{ 404, getSavedNetworkNotFound },
				{ 500, getSavedNetworkInternalServerError },
				{ 502, getSavedNetworkBadGateway },
				{ 503, getSavedNetworkServiceUnavailable },
			}
		},
		{ DraridexAPIAction.deleteSavedNetwork, new Dictionary<int, DraridexAPIError>()
			{
				{ 401, deleteSavedNetworkUnauthorized },
				{ 404, deleteSavedNetworkNotFound },
				{ 500, deleteSavedNetworkInternalServerError },
				{ 502, deleteSavedNetworkBadGateway },
				{ 503, deleteSavedNetworkServiceUnavailable },
			}
		},

		// /networks/whitelist API messages
		{ DraridexAPIAction.whitelistBSSID, new Dictionary<int, DraridexAPIError>()
			{
				{ 400, whitelistBSSIDBadRequest },
				{ 401, whitelistBSSIDUnauthorized },
				{ 422, whitelistBSSIDInvalidFormatting },
				{ 500, whitelistBSSIDInternalServerError },
				{ 502, whitelistBSSIDBadGateway },
				{ 503, whitelistBSSIDServiceUnavailable },
			}
		},

		// /api/connection API messages
		{ DraridexAPIAction.getConnection, new Dictionary<int, DraridexAPIError>()
			{
				{ 409, getConnectionDisconnected },
				{ 500, getConnectionInternalServerError },
				{ 502, getConnectionBadGateway },
				{ 503, getConnectionServiceUnavailable },
			}
		},
		{ DraridexAPIAction.initiateConnection, new Dictionary<int, DraridexAPIError>()
			{
				{ 403, initiateConnectionDeniedByPolicy },
				{ 422, initiateConnectionInvalidInformation },
				{ 500, initiateConnectionInternalServerError },
				{ 502, initiateConnectionBadGateway },
				{ 503, initiateConnectionServiceUnavailable },
			}
		},
		{ DraridexAPIAction.endConnection, new Dictionary<int, DraridexAPIError>()
			{
				{ 409, endConnectionAlreadyDisconnected },
				{ 500, endConnectionInternalServerError },
				{ 502, endConnectionBadGateway },
				{ 503, endConnectionServiceUnavailable },
			}
		},

		// /api/connection/scan API messages
		{ DraridexAPIAction.initiateScan, new Dictionary<int, DraridexAPIError>()
			{
				{ 400, initiateScanNotSupported },
				{ 401, initiateScanUnauthorized },
				{ 422, initiateScanUnprocessableEntity },
				{ 500, initiateScanInternalServerError },
				{ 502, initiateScanBadGateway },
				{ 503, initiateScanServiceUnavailable },
			}
		},
		
		// /api/license API messages
		{ DraridexAPIAction.getLicense, new Dictionary<int, DraridexAPIError>()
			{
				{ 401, getLicenseUnauthorized },
				{ 500, getLicenseScanInternalServerError },
				{ 502, getLicenseBadGateway },
				{ 503, getLicenseServiceUnavailable },
			}
		},
		{ DraridexAPIAction.activateLicense, new Dictionary<int, DraridexAPIError>()
			{
				{ 400, activateLicenseBadRequest },
				{ 409, activateLicenseAlreadyLicensed },
				{ 422, activateLicenseInvalidInfo },
				{ 500, activateLicenseInternalServerError },
				{ 502, activateLicenseBadGateway },
				{ 503, activateLicenseServiceUnavailable },
			}
		},
		
		// /api/token API messages
		{ DraridexAPIAction.requestLicenseToken, new Dictionary<int, DraridexAPIError>()
			{
				{ 401, requestLicenseTokenDeniedByCloud },
				{ 404, requestLicenseTokenConnectionFailed },
				{ 409, requestLicenseTokenAlreadyLicensed },
				{ 422, requestLicenseTokenInvalidEmail },
				{ 500, requestLicenseTokenInternalServerError },
				{ 502, requestLicenseTokenBadGateway },
				{ 503, requestLicenseTokenServiceUnavailable },
				{ 504, requestLicenseTokenGatewayTimeout },
			}
		},
		
		// /api/health API messages
		{ DraridexAPIAction.getHealth, new Dictionary<int, DraridexAPIError>()
			{
				{ 500, getHealthInternalServerError },
				{ 502, getHealthBadGateway },
				{ 503, getHealthServiceUnavailable },
			}
		},
		
		// /api/reset API messages
		{ DraridexAPIAction.automaticReset, new Dictionary<int, DraridexAPIError>()
			{
				{ 401, automaticResetUnauthorized },
				{ 403, automaticResetRequestDenied },
				{ 500, automaticResetInternalServerError },
				{ 502, automaticResetBadGateway },
				{ 503, automaticResetServiceUnavailable },
			}
		},
		{ DraridexAPIAction.manualReset, new Dictionary<int, DraridexAPIError>()
			{
				{ 400, manualResetIncorrectToken },
				{ 422, manualResetRequestDenied },
				{ 500, manualResetInternalServerError },
				{ 502, manualResetBadGateway },
				{ 503, manualResetServiceUnavailable },
			}
		},
		
		// /api/policies API messages
		{ DraridexAPIAction.getPolicies, new Dictionary<int, DraridexAPIError>()
			{
				{ 401, getPoliciesUnauthorized },
				{ 500, getPoliciesInternalServerError },
				{ 502, getPoliciesBadGateway },
				{ 503, getPoliciesServiceUnavailable },
			}
		},

		// /api/support/upload API messages
		{ DraridexAPIAction.requestLogUpload, new Dictionary<int, DraridexAPIError>()
			{
				{ 500, requestLogUploadInternalServerError },
				{ 502, requestLogUploadBadGateway },
				{ 503, requestLogUploadServiceUnavailable },
			}
		},

		// /api/reboot API messages
		{ DraridexAPIAction.performReboot, new Dictionary<int, DraridexAPIError>()
			{
				{ 401, performRebootUnauthorized },
				{ 500, performRebootInternalServerError },
				{ 502, performRebootBadGateway },
				{ 503, performRebootServiceUnavailable },
			}
		},
	};

	/**
	 * Return an error string based on the connection's error code
	 */
	private string GetLocalizedErrorMessage()
	{
		// Find out what language is currently being displayed by the app
		var currentLanguage = CultureInfo.CurrentCulture.TwoLetterISOLanguageName;

		// Indexing a language key that is not present throws KeyNotFoundException, which the catch
		// turns into the English fallback. Under en-US, getSessionNotAuthorized gives "You must be
		// signed in to fetch session information. (A-SES1001)". Under de-DE the "de" lookup fails
		// and the catch runs.
		try
		{
			// Show the locale appended to the error code to provide
			// the user a way to manually specify this error
			return errorMessages[currentLanguage] + " (" + errorCode + ")";
		}
		catch {
			// The fallback returns the English text without the code suffix. If "en" is also
			// missing, the exception from this indexer leaves the getter uncaught.
			return errorMessages["en"];
		}
	}

	/**
	 * Return the localized error message appended with its error code
	 */
	public override string Message
	{
		// Computed on every read, so a change of CurrentCulture between reads changes the result.
		// Exception.ToString and anything else reading Message get this localized text.
		get { return GetLocalizedErrorMessage();  }
	}
}
