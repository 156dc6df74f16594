// Stand-in for the Nordato card API (an outside server): entry point.
// Usage: NordatoCartaoVirtual.StandIn [url] [username] [password] [cards file], default
// http://127.0.0.1:5082/ nordato nordato Cartoes.csv (beside the program). Point the parameters
// CartaoVirtualUrl (ending in /), CartaoVirtualUsername and CartaoVirtualPassword at it.
using System;
using System.IO;
using System.Threading;

namespace NordatoCartaoVirtual.StandIn
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            var url = args.Length > 0 ? args[0] : "http://127.0.0.1:5082/";
            var arquivo = args.Length > 3 ? args[3] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Cartoes.csv");

            using (var server = new CartaoVirtualServer(args.Length > 1 ? args[1] : "nordato", args.Length > 2 ? args[2] : "nordato"))
            {
                server.LoadCards(arquivo);
                server.Start(url);
                Console.WriteLine("Nordato card API stand-in on " + url);

                var stop = new ManualResetEvent(false);
                Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
                AppDomain.CurrentDomain.ProcessExit += (s, e) => stop.Set();
                stop.WaitOne();
            }
        }
    }
}
