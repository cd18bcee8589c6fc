namespace DRARIDEXFlaskClient.API
{
    /// <summary>
    /// The device answered with a status outside 2xx, or with a body that is not the value expected.
    /// </summary>
    public class ApiException : Exception
    {
        public int StatusCode { get; }

        public ApiException(string message, int statusCode, Exception? innerException = null)
            : base(message, innerException)
        {
            StatusCode = statusCode;
        }
    }
}
