// Stand-in for the back office ("Progress") over folders: answers each <id>.xml in the request folder with
// <id>.xml in the reply folder, built by Resposta (operation taken from the request's root element).
// Usage: mono ProgressBackOffice.Watcher.exe <request folder> <reply folder>
using System;
using System.IO;
using System.Threading;

namespace ProgressBackOffice
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            Directory.CreateDirectory(args[0]);
            Directory.CreateDirectory(args[1]);
            while (true)
            {
                foreach (var pedido in Directory.GetFiles(args[0], "*.xml"))
                {
                    var nome = Path.GetFileName(pedido);
                    try
                    {
                        var temporario = Path.Combine(args[1], nome + ".tmp");
                        File.WriteAllText(temporario, Resposta.MontarPeloPedido(File.ReadAllText(pedido)));
                        File.Move(temporario, Path.Combine(args[1], nome));
                    }
                    catch (Exception ex)
                    {
                        // a file still being written is read again on the next pass
                        if (DateTime.Now - File.GetLastWriteTime(pedido) < TimeSpan.FromSeconds(2))
                            continue;
                        Console.Error.WriteLine(nome + ": " + ex.Message);
                    }
                    File.Delete(pedido);
                }
                Thread.Sleep(200);
            }
        }
    }
}
