using System.IO;

namespace MelmeZo
{
    /// <summary>
    /// Documents shipped inside the program.
    /// </summary>
    internal static class AppResources
    {
        /// <summary>
        /// The terms of service, as an HTML document (Resources/TermsOfService.html).
        /// </summary>
        internal static string termsofservice
        {
            get
            {
                using var stream = typeof(AppResources).Assembly.GetManifestResourceStream("MelmeZo.Resources.TermsOfService.html")!;
                return new StreamReader(stream).ReadToEnd();
            }
        }
    }
}
