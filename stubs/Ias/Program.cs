// Stand-in for the IAS sign-in service (an outside server): entry point.
// Usage: Ias.StandIn [url] [data file], default http://127.0.0.1:5083/ and Ias.json beside the program.
using System;
using System.IO;
using System.Threading;

namespace Ias.StandIn
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            var url = args.Length > 0 ? args[0] : "http://127.0.0.1:5083/";
            var dados = args.Length > 1 ? args[1] : Path.Combine(AppContext.BaseDirectory, "Ias.json");
            using var server = new IasServer(Loja.Carrega(dados));
            server.Start(url);
            Console.WriteLine($"IAS stand-in on {url} ({dados})");

            var stop = new ManualResetEventSlim();
            Console.CancelKeyPress += (_, e) => { e.Cancel = true; stop.Set(); };
            AppDomain.CurrentDomain.ProcessExit += (_, _) => stop.Set();
            stop.Wait();
        }
    }
}
