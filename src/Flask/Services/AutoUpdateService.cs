/*
 * Wraps a NetSparkle updater that reads a remote appcast and checks Ed25519 signatures on
 * downloaded installers only. The constructor wires two updater events: a detected update opens an
 * UpdateAvailableWindow with the latest and installed versions, and the updater's close request
 * shuts the WPF application down. Start begins the background check loop and then runs one
 * immediate check. CheckForUpdate runs a single check and turns its status into a boolean.
 */
using System.Threading.Tasks;
using NetSparkleUpdater;
using NetSparkleUpdater.Enums;
using NetSparkleUpdater.Events;
using MelmeZo.Flask.Services.Interfaces;
using System.Windows;
using System;
using MelmeZo.UI.Updates;

namespace MelmeZo.Flask.Services
{
    public class AutoUpdateService : IAutoUpdateService
    {
        private SparkleUpdater sparkle;

        public AutoUpdateService() {
            sparkle = new SparkleUpdater(
                "https://appupdate.vendor.example/apps/win/stable/updates/appcast.xml",
                new NetSparkleUpdater.SignatureVerifiers.Ed25519Checker(SecurityMode.OnlyVerifySoftwareDownloads, "ujUxn+9pIkEV4V6oTKHyMNTnH0yMvZ/6d9TMKP8NJHY=")
            ) {
                RelaunchAfterUpdate = false,
                CustomInstallerArguments = ""
            };

            sparkle.UpdateDetected += sparkle_UpdateDetected;
            sparkle.CloseApplication += sparkle_CloseApplication;
        }

        public async void Start()
        {
            sparkle.StartLoop(true);
            await sparkle.CheckForUpdatesAtUserRequest();
        }

        public async Task<bool> CheckForUpdate()
        {
            UpdateInfo result = await sparkle.CheckForUpdatesAtUserRequest();

            switch (result.Status)
            {
                case UpdateStatus.UpdateAvailable:
                    return true;
                case UpdateStatus.UpdateNotAvailable:
                    return false;
                default:
                    // Every status other than the two above ends here, so callers of
                    // CheckForUpdate must handle this exception.
                    throw new Exception("Unable to check for an update. Please ensure you are connected to the internet, then try again.");
            }
        }

        private void sparkle_CloseApplication()
        {
            Application.Current.Shutdown();
        }

        private void sparkle_UpdateDetected(object sender, UpdateDetectedEventArgs e)
        {
            UpdateAvailableWindow updateWindow = new UpdateAvailableWindow(sparkle, e.LatestVersion, e.ApplicationConfig.InstalledVersion);

            updateWindow.Show();
        }
    }
}
