using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The app as a wearer uses it: the Player in-process, the platform stand-in on a free port, a fresh device storage.
public sealed class App : IDisposable
{
    public readonly CloudPlatformServer Platform;
    public readonly int Port;
    public readonly string Storage = Path.Combine(Path.GetTempPath(), "games-tests-" + Guid.NewGuid().ToString("N"));
    public readonly List<string> PlatformPrinted = new List<string>();
    public Player Player = new Player();
    public string Screen;

    public App(Action<string> prepareStorage = null)
    {
        var free = new TcpListener(IPAddress.Loopback, 0);
        free.Start();
        Port = ((IPEndPoint)free.LocalEndpoint).Port;
        free.Stop();
        Platform = new CloudPlatformServer(Port) { Print = PlatformPrinted.Add };
        Directory.CreateDirectory(Storage);
        // Runs before Boot so the files are already there when the Player starts.
        prepareStorage?.Invoke(Storage);
        // Set before Boot, so this Player talks to this test's platform and storage.
        Environment.SetEnvironmentVariable("CLOUD_PLATFORM_URL", "http://127.0.0.1:" + Port);
        Environment.SetEnvironmentVariable("DEVICE_STORAGE", Storage);
        Screen = Player.Boot();
    }

    // Runs the commands in turn; returns the last screen.
    public string Run(params string[] commands)
    {
        foreach (var command in commands) Screen = Player.Run(command);
        return Screen;
    }

    // A new start of the Player on the same device storage and platform.
    public string Restart()
    {
        // Storage and Platform are kept; only the Player is new.
        Player = new Player();
        return Screen = Player.Boot();
    }

    public string LogIn(string user = "student1", string password = "train2026")
    {
        return Run("type Login/Account " + user, "type Login/Password " + password, "press Login/Login");
    }

    // Logged in, the mode picked, and the module item pressed; the scene has loaded.
    public string Open(string mode, int module, int incident = -1)
    {
        LogIn();
        Run("press SelectModel/" + mode, "press SelectModule/SelectModuleItemList/Item" + module + "/Event");
        if (incident >= 0) Run("press SelectIncident/SelectIncidentItemList/Item" + incident + "/Event");
        // The scene shows as still loading until a second passes.
        return Run("wait 1");
    }

    public void Dispose()
    {
        Platform.Dispose();
        // Deletes recursively, taking along whatever the Player wrote.
        Directory.Delete(Storage, true);
    }
}
