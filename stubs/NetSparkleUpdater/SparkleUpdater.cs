// Stand-in for NetSparkleUpdater (not served here): a plain update service. It reads the appcast
// (Sparkle RSS) over HTTP, compares the newest item's version with the installed one, downloads
// the enclosure, verifies the download against the enclosure's sparkle:edSignature with the
// Ed25519 public key given to Ed25519Checker (BouncyCastle), and starts it. The appcast itself is
// not verified (OnlyVerifySoftwareDownloads). A download that fails, is cancelled or is not
// correctly signed is deleted and never started. Events are raised on the thread that created the
// updater (the UI thread).
using System.Diagnostics;
using System.IO;
using System.Net.Http;
using System.Reflection;
using System.Xml.Linq;
using NetSparkleUpdater.Enums;
using NetSparkleUpdater.Events;
using NetSparkleUpdater.SignatureVerifiers;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Crypto.Signers;

namespace NetSparkleUpdater
{
    public delegate void UpdateDetected(object sender, UpdateDetectedEventArgs e);
    public delegate void CloseApplication();
    public delegate void DownloadEvent(AppCastItem item, string path);

    public class AppCastItem
    {
        public string Version { get; set; } = string.Empty;
        public string DownloadLink { get; set; } = string.Empty;
        public string DownloadSignature { get; set; } = string.Empty;
    }

    public class UpdateInfo
    {
        public UpdateStatus Status { get; set; }
    }

    public class SparkleUpdater
    {
        private static readonly XNamespace SparkleXml = "http://www.andymatuschak.org/xml-namespaces/sparkle";
        private readonly string appcastUrl;
        private readonly Ed25519Checker signatureVerifier;
        private readonly SynchronizationContext? context = SynchronizationContext.Current;
        private readonly System.Net.Http.HttpClient http = new();
        private readonly Dictionary<string, string> downloads = new();
        private CancellationTokenSource? download;
        private AppCastItem? downloading;
        private readonly object checkLock = new();
        private Task<UpdateInfo>? check;

        public bool RelaunchAfterUpdate { get; set; }
        public string CustomInstallerArguments { get; set; } = string.Empty;

        public event UpdateDetected? UpdateDetected;
        public event CloseApplication? CloseApplication;
        public event DownloadEvent? DownloadStarted;
        public event DownloadEvent? DownloadFinished;

        public SparkleUpdater(string appcastUrl, Ed25519Checker signatureVerifier)
        {
            this.appcastUrl = appcastUrl;
            this.signatureVerifier = signatureVerifier;
        }

        private string InstalledVersion =>
            (Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly()).GetName().Version?.ToString() ?? "0.0.0.0";

        /// <summary>
        /// Checks once a day in the background, the first time at once when doInitialCheck is set;
        /// that first check is under way when this returns, so a check asked for right after shares it.
        /// </summary>
        public void StartLoop(bool doInitialCheck)
        {
            Task first = doInitialCheck ? CheckForUpdatesAtUserRequest() : Task.Delay(TimeSpan.FromDays(1));
            _ = Task.Run(async () =>
            {
                await first;
                while (true)
                {
                    await Task.Delay(TimeSpan.FromDays(1));
                    await CheckForUpdatesAtUserRequest();
                }
            });
        }

        /// <summary>
        /// Reads the appcast; a newer version than the installed one raises UpdateDetected. A call
        /// made while a check is running shares that check and its one event.
        /// </summary>
        public Task<UpdateInfo> CheckForUpdatesAtUserRequest()
        {
            lock (checkLock)
            {
                if (check == null || check.IsCompleted) check = Check();
                return check;
            }
        }

        private async Task<UpdateInfo> Check()
        {
            AppCastItem? latest;
            try
            {
                var feed = XDocument.Parse(await http.GetStringAsync(appcastUrl));
                latest = feed.Descendants("item").Select(item =>
                {
                    var enclosure = item.Element("enclosure");
                    return new AppCastItem
                    {
                        Version = (string?)enclosure?.Attribute(SparkleXml + "version") ?? (string?)item.Element(SparkleXml + "version") ?? "0",
                        DownloadLink = (string?)enclosure?.Attribute("url") ?? string.Empty,
                        DownloadSignature = (string?)enclosure?.Attribute(SparkleXml + "edSignature") ?? string.Empty
                    };
                }).MaxBy(item => Version.TryParse(item.Version, out var v) ? v : new Version());
            }
            catch (Exception)
            {
                return new UpdateInfo { Status = UpdateStatus.CouldNotDetermine };
            }

            if (latest == null || !Version.TryParse(latest.Version, out var newest) || newest <= Version.Parse(InstalledVersion))
            {
                return new UpdateInfo { Status = UpdateStatus.UpdateNotAvailable };
            }

            var args = new UpdateDetectedEventArgs(latest, new ApplicationConfig { InstalledVersion = InstalledVersion });
            Raise(() => UpdateDetected?.Invoke(this, args));
            return new UpdateInfo { Status = UpdateStatus.UpdateAvailable };
        }

        public async Task InitAndBeginDownload(AppCastItem item)
        {
            string path = await GetDownloadPathForAppCastItem(item);
            download = new CancellationTokenSource();
            downloading = item;
            Raise(() => DownloadStarted?.Invoke(item, path));
            try
            {
                using (var source = await http.GetStreamAsync(item.DownloadLink, download.Token))
                using (var target = File.Create(path))
                {
                    await source.CopyToAsync(target, download.Token);
                }
                if (!signatureVerifier.Verify(item.DownloadSignature, await File.ReadAllBytesAsync(path)))
                    throw new InvalidDataException("The update's signature is missing or wrong.");
                downloading = null;
                Raise(() => DownloadFinished?.Invoke(item, path));
            }
            catch (Exception)
            {
                // Cancelled, failed or not correctly signed: the file is removed and not started.
                downloading = null;
                File.Delete(path);
            }
        }

        public Task<string> GetDownloadPathForAppCastItem(AppCastItem item)
        {
            if (!downloads.TryGetValue(item.Version, out var path))
            {
                string name = Path.GetFileName(new Uri(item.DownloadLink).LocalPath);
                path = Path.Combine(Path.GetTempPath(), string.IsNullOrEmpty(name) ? "update-" + item.Version + ".exe" : name);
                downloads[item.Version] = path;
            }
            return Task.FromResult(path);
        }

        /// <summary>
        /// Starts the downloaded installer, then asks the application to close.
        /// </summary>
        public void InstallUpdate(AppCastItem item, string installPath)
        {
            Process.Start(new ProcessStartInfo(installPath, CustomInstallerArguments) { UseShellExecute = true });
            Raise(() => CloseApplication?.Invoke());
        }

        public bool IsDownloadingItem(AppCastItem item) => downloading == item;

        public void CancelFileDownload() => download?.Cancel();

        private void Raise(Action raise)
        {
            if (context != null) context.Post(_ => raise(), null);
            else raise();
        }
    }
}

namespace NetSparkleUpdater.Enums
{
    public enum UpdateStatus
    {
        UpdateAvailable,
        UpdateNotAvailable,
        CouldNotDetermine
    }

    public enum SecurityMode
    {
        OnlyVerifySoftwareDownloads = 4
    }
}

namespace NetSparkleUpdater.Events
{
    public class ApplicationConfig
    {
        public string InstalledVersion { get; set; } = string.Empty;
    }

    public class UpdateDetectedEventArgs : EventArgs
    {
        public AppCastItem LatestVersion { get; }
        public ApplicationConfig ApplicationConfig { get; }

        public UpdateDetectedEventArgs(AppCastItem latestVersion, ApplicationConfig applicationConfig)
        {
            LatestVersion = latestVersion;
            ApplicationConfig = applicationConfig;
        }
    }
}

namespace NetSparkleUpdater.SignatureVerifiers
{
    /// <summary>
    /// Checks downloads against an Ed25519 public key (base64); the mode is always
    /// OnlyVerifySoftwareDownloads here, so only downloads are checked.
    /// </summary>
    public class Ed25519Checker
    {
        private readonly Ed25519PublicKeyParameters publicKey;

        public Ed25519Checker(SecurityMode mode, string publicKey)
        {
            this.publicKey = new Ed25519PublicKeyParameters(Convert.FromBase64String(publicKey));
        }

        /// <summary>
        /// True only when the base64 signature is an Ed25519 signature of data by the public key.
        /// </summary>
        internal bool Verify(string signature, byte[] data)
        {
            byte[] signatureBytes;
            try
            {
                signatureBytes = Convert.FromBase64String(signature);
            }
            catch (FormatException)
            {
                return false;
            }
            var signer = new Ed25519Signer();
            signer.Init(false, publicKey);
            signer.BlockUpdate(data, 0, data.Length);
            return signer.VerifySignature(signatureBytes);
        }
    }
}
