namespace MelmeZo.Services
{
    /// <summary>
    /// A value read from the device, or the error message that took its place.
    /// </summary>
    public class Result<T>
    {
        public T? Data { get; set; }
        public string? Error { get; set; }
    }
}
