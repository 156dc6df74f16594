// Stand-in for the municipal NFS-e server of the Rlz layout (urn:server.issqn, RPC/encoded), not the real one:
// gravaNota records the note it is sent (number from 1 up per cpfcnpj, value = sum of the services' totals, tax =
// value x aliquota / 100) and answers it as a urn:nota; listarNotas answers the notes of that cpfcnpj in ano/mes as
// an array of urn:nota. codigo 0 is success; 1 a missing cpfcnpj, chave or service (the reason in mensagem).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;

namespace NfseMunicipal
{
    public static class NfseRlz
    {
        static readonly XNamespace Urn = "urn:server.issqn";
        static readonly XNamespace Xsi = "http://www.w3.org/2001/XMLSchema-instance";
        static readonly XNamespace Soapenc = "http://schemas.xmlsoap.org/soap/encoding/";

        static readonly object Trava = new object();
        /// <summary>
        /// Recorded notes are held only in this static list, so they are gone after a restart and
        /// numbering per cpfcnpj begins again at 1, whereas a real municipal server keeps the notes
        /// it has recorded.
        /// </summary>
        static readonly List<XElement> Notas = new List<XElement>();

        public static XElement Responder(XElement operacao)
        {
            var parametros = operacao.Elements().First();
            lock (Trava)
            {
                switch (operacao.Name.LocalName)
                {
                    case "gravaNota":
                        return new XElement(Urn + "gravaNotaResponse", Namespaces(),
                            new XElement("return", new XAttribute(Xsi + "type", "urn:nota"), GravaNota(parametros).Elements()));
                    case "listarNotas":
                        var notas = ListarNotas(parametros);
                        return new XElement(Urn + "listarNotasResponse", Namespaces(),
                            new XElement("return",
                                new XAttribute(Xsi + "type", "soapenc:Array"),
                                new XAttribute(Soapenc + "arrayType", "urn:nota[" + notas.Count + "]"),
                                notas.Select(n => new XElement("item", new XAttribute(Xsi + "type", "urn:nota"), n.Elements()))));
                    default:
                        throw new InvalidOperationException("Operação desconhecida: " + operacao.Name.LocalName);
                }
            }
        }

        static object[] Namespaces()
        {
            return new object[]
            {
                new XAttribute(XNamespace.Xmlns + "urn", Urn), new XAttribute(XNamespace.Xmlns + "xsi", Xsi),
                new XAttribute(XNamespace.Xmlns + "soapenc", Soapenc)
            };
        }

        static XElement GravaNota(XElement p)
        {
            var cpfcnpj = Valor(p, "cpfcnpj");
            var servicos = p.Element("servicos")?.Elements().ToList() ?? new List<XElement>();
            var falta = cpfcnpj == null ? "cpfcnpj" : Valor(p, "chave") == null ? "chave" : servicos.Count == 0 ? "servicos" : null;
            if (falta != null)
                return new XElement("nota", new XElement("codigo", 1), new XElement("mensagem", "Campo obrigatório não informado: " + falta));

            var valor = servicos.Sum(s => Numero(s, "total") > 0 ? Numero(s, "total") : Numero(s, "quantidade") * Numero(s, "valor"));
            var deducao = servicos.Sum(s => Numero(s, "deducao"));
            var data = DateTime.TryParse(Valor(p, "data"), CultureInfo.InvariantCulture, DateTimeStyles.None, out var d) ? d : DateTime.Today;
            var numero = Notas.Count(n => Valor(n.Element("prestador"), "cpfcnpj") == cpfcnpj) + 1;

            var nota = new XElement("nota",
                new XElement("guia", data.ToString("yyyyMM") + numero.ToString("D6")),
                new XElement("numero", numero),
                new XElement("mes", data.Month),
                new XElement("exercicio", data.Year),
                new XElement("data", data.ToString("yyyy-MM-dd")),
                new XElement("modelo", Valor(p, "modelo")),
                new XElement("serie", Valor(p, "serie")),
                new XElement("valor", Texto(valor)),
                new XElement("valorimposto", Texto((valor - deducao) * Numero(p, "aliquota") / 100)),
                new XElement("situacao", Valor(p, "situacao")),
                new XElement("deducao", Texto(deducao)),
                new XElement("basecalculo", Texto(valor - deducao)),
                new XElement("servicos", servicos),
                new XElement("tomador", p.Element("tomador")?.Elements()),
                new XElement("prestador", new XElement("cpfcnpj", cpfcnpj), new XElement("inscricao", Valor(p, "inscricao"))),
                new XElement("codigo", 0),
                new XElement("mensagem", "Nota gravada"),
                new XElement("fatura", Valor(p, "fatura")));
            Notas.Add(nota);
            return nota;
        }

        static List<XElement> ListarNotas(XElement p)
        {
            var cpfcnpj = Valor(p, "cpfcnpj");
            return Notas.Where(n => Valor(n.Element("prestador"), "cpfcnpj") == cpfcnpj && Valor(n, "mes") == Valor(p, "mes")?.TrimStart('0')
                                    && Valor(n, "exercicio") == Valor(p, "ano")).ToList();
        }

        static string Valor(XElement pai, string nome)
        {
            var valor = pai.Element(nome)?.Value;
            return string.IsNullOrWhiteSpace(valor) ? null : valor.Trim();
        }

        static double Numero(XElement pai, string nome)
        {
            double numero;
            return double.TryParse(Valor(pai, nome), NumberStyles.Float, CultureInfo.InvariantCulture, out numero) ? numero : 0;
        }

        static string Texto(double valor)
        {
            return Math.Round(valor, 2).ToString("0.00", CultureInfo.InvariantCulture);
        }
    }
}
