using System.Diagnostics;
using System.Net;
using System.Net.Sockets;

namespace MelmeZo.Tests;

/// <summary>
/// Starts the device stand-in (stubs/device) on a free loopback port and points the program's
/// device address at it.
/// </summary>
public sealed class DeviceFixture : IDisposable
{
    private readonly Process server;

    public DeviceFixture()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();

        string script = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../../../stubs/device/server.js"));
        server = Process.Start(new ProcessStartInfo("node", $"\"{script}\" {port}")
        {
            RedirectStandardOutput = true,
            RedirectStandardInput = true,
        })!;
        // The fixture stops here if the first line lacks "listening" or if there is no line at
        // all, which is what happens when node exits.
        if (server.StandardOutput.ReadLine()?.Contains("listening") != true)
            throw new InvalidOperationException("The device stand-in did not start.");

        Environment.SetEnvironmentVariable("DRARIDEX_DEVICE_IP", "127.0.0.1:" + port);
    }

    public void Dispose()
    {
        server.Kill();
        server.Dispose();
    }
}

[CollectionDefinition("device")]
public class DeviceCollection : ICollectionFixture<DeviceFixture>
{
}
