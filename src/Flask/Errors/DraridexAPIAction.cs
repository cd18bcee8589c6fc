/*
 * A fixed catalogue of named device operations, each pairing a short identifier with a readable
 * title. Each operation is one shared static instance, built with an object initializer through
 * the parameterless constructor. Code that needs an operation refers to the static field rather
 * than creating a new instance. The entries fall into groups: sessions and users, Wi-Fi networks
 * and connections, then licensing, health, resets, policies, logs, reboot and alerts.
 */
namespace MelmeZo.Flask.Errors
{
    public class DraridexAPIAction
    {
        /// <summary>
        /// In every catalogue entry, Id is the same text as the static field's name. An instance
        /// made with the bare constructor keeps empty strings for Id and Name.
        /// </summary>
        public string Id = "";
        public string Name = "";

        /// <summary>
        /// Neither these static fields nor Id and Name are readonly. Assigning to one replaces or
        /// changes the shared instance for all code that reads it later.
        /// </summary>
        public static DraridexAPIAction getSession = new DraridexAPIAction() { Id = "getSession", Name = "Retrieve Current User" };
        public static DraridexAPIAction createSession = new DraridexAPIAction() { Id = "createSession", Name = "Sign In" };
        public static DraridexAPIAction deleteSession = new DraridexAPIAction() { Id = "deleteSession", Name = "Delete Session" };
        public static DraridexAPIAction getAllUsers = new DraridexAPIAction() { Id = "getAllUsers", Name = "Get Users List" };
        public static DraridexAPIAction createUser = new DraridexAPIAction() { Id = "createUser", Name = "Create New User" };
        public static DraridexAPIAction deleteAllOtherUsers = new DraridexAPIAction() { Id = "deleteAllOtherUsers", Name = "Delete all other users" };
        public static DraridexAPIAction getUser = new DraridexAPIAction() { Id = "getUser", Name = "Get Specific User" };
        public static DraridexAPIAction deleteSpecificUser = new DraridexAPIAction() { Id = "deleteSpecificUser", Name = "Delete Specific User" };
        public static DraridexAPIAction requestUserToken = new DraridexAPIAction() { Id = "requestUserToken", Name = "Send Sign-In Token" };

        /// <summary>
        /// Wi-Fi entries: scanning, saved networks, and the state of the current connection.
        /// </summary>
        public static DraridexAPIAction getVisibleAccessPoints = new DraridexAPIAction() { Id = "getVisibleAccessPoints", Name = "Get Visible Access Points" };
        public static DraridexAPIAction getAllSavedNetworks = new DraridexAPIAction() { Id = "getAllSavedNetworks", Name = "Get All Saved Networks" };
        public static DraridexAPIAction addSavedNetwork = new DraridexAPIAction() { Id = "addSavedNetwork", Name = "Add Saved Network" };
        public static DraridexAPIAction getSavedNetwork = new DraridexAPIAction() { Id = "getSavedNetwork", Name = "Get Specific Saved Network" };
        public static DraridexAPIAction deleteSavedNetwork = new DraridexAPIAction() { Id = "deleteSavedNetwork", Name = "Delete (Forget) A Saved Network" };
        public static DraridexAPIAction getConnection = new DraridexAPIAction() { Id = "getConnection", Name = "Get Connection Status" };
        public static DraridexAPIAction initiateConnection = new DraridexAPIAction() { Id = "initiateConnection", Name = "Initiate Connection To Network" };
        public static DraridexAPIAction endConnection = new DraridexAPIAction() { Id = "endConnection", Name = "Disconnect From Network" };
        public static DraridexAPIAction initiateScan = new DraridexAPIAction() { Id = "initiateScan", Name = "Initiate Network Scan" };

        public static DraridexAPIAction getLicense = new DraridexAPIAction() { Id = "getLicense", Name = "Get License Information" };
        public static DraridexAPIAction activateLicense = new DraridexAPIAction() { Id = "activateLicense", Name = "Activate License" };
        public static DraridexAPIAction requestLicenseToken = new DraridexAPIAction() { Id = "requestLicenseToken", Name = "Send Activation Token" };
        public static DraridexAPIAction getHealth = new DraridexAPIAction() { Id = "getHealth", Name = "Get Device Status" };
        /// <summary>
        /// The two reset entries differ only in their identifiers and titles. Nothing in this class
        /// links either one to device behaviour.
        /// </summary>
        public static DraridexAPIAction automaticReset = new DraridexAPIAction() { Id = "automaticReset", Name = "Erase All Settings and Data" };
        public static DraridexAPIAction manualReset = new DraridexAPIAction() { Id = "manualReset", Name = "Manual Factory Reset" };
        public static DraridexAPIAction getPolicies = new DraridexAPIAction() { Id = "getPolicies", Name = "Get Policy Information" };
        public static DraridexAPIAction requestLogUpload = new DraridexAPIAction() { Id = "requestLogUpload", Name = "Request Log Upload" };
        public static DraridexAPIAction performReboot = new DraridexAPIAction() { Id = "performReboot", Name = "Perform Reboot" };
        public static DraridexAPIAction getAlerts = new DraridexAPIAction() { Id = "getAlerts", Name = "Get Alerts" };

        /// <summary>
        /// The initializers above use this constructor and then set Id and Name.
        /// </summary>
        public DraridexAPIAction()
        {

        }
    }
}
