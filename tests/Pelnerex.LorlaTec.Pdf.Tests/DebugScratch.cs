using System;
using System.Collections;
using System.Linq;
using System.Reflection;
namespace Pelnerex.LorlaTec.Pdf.Tests
{
    public static class DebugScratch
    {
        public static string Mensagens(object gerador)
        {
            var s = "";
            foreach (var f in gerador.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static))
                if (f.GetValue(gerador) is IEnumerable e && !(f.GetValue(gerador) is string))
                    foreach (var m in e) s += f.Name + ": " + (m is Fenbetec.Dominio.ViewModels.Retorno r ? r.Mensagem : m) + "\n";
            foreach (var p in gerador.GetType().GetProperties(BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance))
                if (p.GetValue(gerador) is IEnumerable e && !(p.GetValue(gerador) is string))
                    foreach (var m in e) s += p.Name + ": " + (m is Fenbetec.Dominio.ViewModels.Retorno r ? r.Mensagem : m) + "\n";
            return s;
        }
        static bool _ligado;
        public static void Ligar()
        {
            if (_ligado) return; _ligado = true;
            AppDomain.CurrentDomain.FirstChanceException += (o, a) => System.IO.File.AppendAllText("/tmp/i20exc.txt", a.Exception.GetType().Name + ": " + a.Exception.Message + "\n" + new System.Diagnostics.StackTrace(1, true).ToString().Split('\n').Where(l => l.Contains("Pdfs") || l.Contains("Tests.")).Aggregate("", (x, y) => x + y + "\n") + "\n");
        }
        public static object Gerador(string nome) => Activator.CreateInstance(typeof(Pelnerex.LorlaTec.Pdf.Lgpl.ServicoPdfLgpl).Assembly.GetType("Pelnerex.LorlaTec.Pdf.Lgpl.Pdfs." + nome), true);
    }
}
namespace Pelnerex.LorlaTec.Pdf.Tests
{
    public class DebugScratchTests
    {
        [Xunit.Fact]
        public void Scratch()
        {
            Pdf.PrepararParametros();
            var erros = "";
            void Chamar(string tipo, string metodo, params object[] args)
            {
                var g = DebugScratch.Gerador(tipo);
                var m = g.GetType().GetMethods(BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static).First(x => x.Name == metodo && x.GetParameters().Length == args.Length);
                try { m.Invoke(m.IsStatic ? null : g, args); }
                catch (TargetInvocationException e) { erros += tipo + ": " + e.InnerException + "\n\n"; }
            }
            var guia = Amostras.GuiaSpSadt();
            Chamar("AutorizacaoGuiaSpSadtPdf", "Report", guia, Enum.ToObject(DebugScratch.Gerador("AutorizacaoGuiaSpSadtPdf").GetType().GetNestedTypes(BindingFlags.NonPublic|BindingFlags.Public).First(t => t.IsEnum), 0));
            System.IO.File.WriteAllText("/tmp/i20exc.txt", erros);
        }
    }
}
