// Stand-in for the Memed prescription API (an outside server): entry point.
// Usage: Memed.StandIn [url] [api-key] [secret-key], e.g. http://127.0.0.1:5081/ key secret
using System;
using System.Threading;

namespace Memed.StandIn
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            var url = args.Length > 0 ? args[0] : "http://127.0.0.1:5081/";
            using var server = new MemedServer(args.Length > 1 ? args[1] : "api-key", args.Length > 2 ? args[2] : "secret-key");
            server.Start(url);
            Console.WriteLine($"Memed stand-in on {url}");

            var stop = new ManualResetEventSlim();
            Console.CancelKeyPress += (_, e) => { e.Cancel = true; stop.Set(); };
            AppDomain.CurrentDomain.ProcessExit += (_, _) => stop.Set();
            stop.Wait();
        }
    }
}
