// Stand-in for the training platform's server, as a program: `dotnet run --project stubs/CloudPlatform -- <port>`.
using System;
using System.Threading;

public static class Program
{
    public static int Main(string[] args)
    {
        int port = args.Length > 0 ? int.Parse(args[0]) : 5080;
        Console.OutputEncoding = System.Text.Encoding.UTF8;
        using (new CloudPlatformServer(port))
        {
            Console.WriteLine("training platform stand-in on http://127.0.0.1:" + port);
            var stop = new ManualResetEventSlim();
            Console.CancelKeyPress += (sender, e) =>
            {
                e.Cancel = true;
                stop.Set();
            };
            stop.Wait();
        }
        return 0;
    }
}
