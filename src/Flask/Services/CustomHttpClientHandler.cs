namespace MelmeZo.Flask.Services
{
    /// <summary>
    /// Accepts the device's self-signed certificate.
    /// </summary>
    public class CustomHttpClientHandler : System.Net.Http.HttpClientHandler
    {
        public CustomHttpClientHandler()
        {
            ServerCertificateCustomValidationCallback = (message, cert, chain, errors) => true;
        }
    }
}
