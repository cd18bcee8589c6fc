/*
 * Two Socket.IO transport subclasses, one for HTTP and one for WebSocket, each passing its base
 * constructor the same certificate validation callback.
 */
namespace MelmeZo.Flask.WebSocket
{
    /// <summary>
    /// Socket.IO transports that accept the device's self-signed certificate.
    /// </summary>
    public class DraridexDefaultHttpClient : SocketIOClient.Transport.Http.DefaultHttpClient
    {
        public DraridexDefaultHttpClient() : base((sender, cert, chain, errors) => true) { }
    }

    public class DraridexDefaultClientWebSocket : SocketIOClient.Transport.WebSockets.DefaultClientWebSocket
    {
        public DraridexDefaultClientWebSocket() : base((sender, cert, chain, errors) => true) { }
    }
}
