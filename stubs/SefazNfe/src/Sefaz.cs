// Stand-in for the SEFAZ NF-e 3.10 web services: the replies (http://www.portalfiscal.inf.br/nfe) built from the
// request, with the layout's status codes. NfeAutorizacao checks the signature of each infNFe (297 when wrong or
// missing, 225 when enviNFe lacks idLote or an NF-e) and answers a receipt (103), or the protocols at once when
// indSinc is 1 (104); NfeRetAutorizacao answers the receipt's lote (104, a protNFe 100 per NF-e; 106 unknown
// receipt); NfeConsulta2 the NF-e's situation (100 authorised, 101 cancelled, 217 unknown); RecepcaoEvento checks
// each infEvento's signature and records the cancellation (128 lote, 135 per event; 217 unknown NF-e, 222 other
// protocol, 573 repeated event, 297 signature). What it authorised stays in memory while the host runs.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Linq;

namespace SefazNfe
{
    public static class Sefaz
    {
        static readonly XNamespace Nfe = "http://www.portalfiscal.inf.br/nfe";
        const string VerAplic = "SefazNfe-1.0";

        class Nota
        {
            public string Chave;
            public string Protocolo;
            public string DigVal;
            public DateTime Autorizacao;
            public string ProtocoloCancelamento;
        }

        static readonly object Trava = new object();
        static readonly Dictionary<string, Nota> Notas = new Dictionary<string, Nota>();
        static readonly Dictionary<string, List<Nota>> Recibos = new Dictionary<string, List<Nota>>();
        static long sequencia;

        public static string ElementoResultado(string servico)
        {
            switch (servico)
            {
                case "NfeAutorizacao": return "nfeAutorizacaoLoteResult";
                case "NfeRetAutorizacao": return "nfeRetAutorizacaoLoteResult";
                case "NfeConsulta2": return "nfeConsultaNF2Result";
                case "RecepcaoEvento": return "nfeRecepcaoEventoResult";
                default: throw new InvalidOperationException("Serviço não atendido: " + servico);
            }
        }

        public static XElement Responder(string servico, XmlDocument documento)
        {
            var pedido = XElement.Parse(documento.OuterXml);
            lock (Trava)
            {
                switch (servico)
                {
                    case "NfeAutorizacao": return Autorizacao(pedido, documento);
                    case "NfeRetAutorizacao": return RetAutorizacao(pedido);
                    case "NfeConsulta2": return Consulta(pedido);
                    default: return Evento(pedido, documento);
                }
            }
        }

        static XElement Autorizacao(XElement pedido, XmlDocument documento)
        {
            var nfes = pedido.Elements(Nfe + "NFe").ToList();
            var cUF = Valor(nfes.FirstOrDefault()?.Element(Nfe + "infNFe")?.Element(Nfe + "ide"), "cUF") ?? "35";
            var tpAmb = Valor(nfes.FirstOrDefault()?.Element(Nfe + "infNFe")?.Element(Nfe + "ide"), "tpAmb") ?? "2";
            var retorno = Ret("retEnviNFe", tpAmb);

            if (Valor(pedido, "idLote") == null || nfes.Count == 0)
                return Status(retorno, 225, "Rejeição: Falha no Schema XML do lote de NFe", cUF);
            if (nfes.Any(n => n.Element(Nfe + "infNFe")?.Attribute("Id") == null))
                return Status(retorno, 225, "Rejeição: Falha no Schema XML da NFe (infNFe sem Id)", cUF);
            var erro = Assinatura.Verificar(documento, "infNFe");
            if (erro != null)
                return Status(retorno, 297, "Rejeição: Assinatura difere do calculado (" + erro + ")", cUF);

            var agora = DateTime.Now;
            var notas = nfes.Select(n => new Nota
            {
                Chave = n.Element(Nfe + "infNFe").Attribute("Id").Value.Replace("NFe", ""),
                Protocolo = Numero("1" + cUF),
                DigVal = n.Descendants().FirstOrDefault(e => e.Name.LocalName == "DigestValue")?.Value,
                Autorizacao = agora
            }).ToList();
            foreach (var nota in notas)
                Notas[nota.Chave] = nota;

            if (Valor(pedido, "indSinc") == "1")
            {
                Status(retorno, 104, "Lote processado", cUF);
                retorno.Add(notas.Select(n => ProtNFe(n, tpAmb)));
                return retorno;
            }

            var recibo = Numero(cUF + "1");
            Recibos[recibo] = notas;
            Status(retorno, 103, "Lote recebido com sucesso", cUF);
            retorno.Add(new XElement(Nfe + "infRec", new XElement(Nfe + "nRec", recibo), new XElement(Nfe + "tMed", 1)));
            return retorno;
        }

        static XElement RetAutorizacao(XElement pedido)
        {
            var tpAmb = Valor(pedido, "tpAmb") ?? "2";
            var recibo = Valor(pedido, "nRec");
            var retorno = Ret("retConsReciNFe", tpAmb);
            retorno.Add(new XElement(Nfe + "nRec", recibo));
            List<Nota> notas;
            if (recibo == null || !Recibos.TryGetValue(recibo, out notas))
                return Status(retorno, 106, "Rejeição: Lote não localizado", recibo?.Substring(0, 2) ?? "35");

            Status(retorno, 104, "Lote processado", recibo.Substring(0, 2));
            retorno.Add(notas.Select(n => ProtNFe(n, tpAmb)));
            return retorno;
        }

        static XElement Consulta(XElement pedido)
        {
            var tpAmb = Valor(pedido, "tpAmb") ?? "2";
            var chave = Valor(pedido, "chNFe");
            var retorno = Ret("retConsSitNFe", tpAmb);
            var cUF = chave != null && chave.Length >= 2 ? chave.Substring(0, 2) : "35";
            Nota nota;
            if (chave == null || !Notas.TryGetValue(chave, out nota))
            {
                Status(retorno, 217, "Rejeição: NF-e não consta na base de dados da SEFAZ", cUF);
                retorno.Add(new XElement(Nfe + "chNFe", chave));
                return retorno;
            }

            if (nota.ProtocoloCancelamento != null)
                Status(retorno, 101, "Cancelamento de NF-e homologado", cUF);
            else
                Status(retorno, 100, "Autorizado o uso da NF-e", cUF);
            retorno.Add(new XElement(Nfe + "chNFe", chave), ProtNFe(nota, tpAmb));
            return retorno;
        }

        static XElement Evento(XElement pedido, XmlDocument documento)
        {
            var eventos = pedido.Elements(Nfe + "evento").Select(e => e.Element(Nfe + "infEvento")).ToList();
            var tpAmb = Valor(eventos.FirstOrDefault(), "tpAmb") ?? "2";
            var cOrgao = Valor(eventos.FirstOrDefault(), "cOrgao") ?? "35";
            var retorno = new XElement(Nfe + "retEnvEvento", new XAttribute("versao", "1.00"),
                new XElement(Nfe + "idLote", Valor(pedido, "idLote")),
                new XElement(Nfe + "tpAmb", tpAmb),
                new XElement(Nfe + "verAplic", VerAplic),
                new XElement(Nfe + "cOrgao", cOrgao));

            if (Valor(pedido, "idLote") == null || eventos.Count == 0 || eventos.Any(e => e == null))
            {
                retorno.Add(new XElement(Nfe + "cStat", 215), new XElement(Nfe + "xMotivo", "Rejeição: Falha no schema XML"));
                return retorno;
            }
            var erro = Assinatura.Verificar(documento, "infEvento");
            if (erro != null)
            {
                retorno.Add(new XElement(Nfe + "cStat", 297), new XElement(Nfe + "xMotivo", "Rejeição: Assinatura difere do calculado (" + erro + ")"));
                return retorno;
            }

            retorno.Add(new XElement(Nfe + "cStat", 128), new XElement(Nfe + "xMotivo", "Lote de Evento Processado"));
            foreach (var evento in eventos)
            {
                var chave = Valor(evento, "chNFe");
                var protocolo = Valor(evento.Element(Nfe + "detEvento"), "nProt");
                Nota nota;
                int cStat;
                string xMotivo;
                string nProt = null;
                if (chave == null || !Notas.TryGetValue(chave, out nota))
                {
                    cStat = 217; xMotivo = "Rejeição: NF-e não consta na base de dados da SEFAZ";
                }
                else if (Valor(evento, "tpEvento") != "110111")
                {
                    cStat = 490; xMotivo = "Rejeição: Evento não atendido (só cancelamento, 110111)";
                }
                else if (nota.ProtocoloCancelamento != null)
                {
                    cStat = 573; xMotivo = "Rejeição: Duplicidade de Evento";
                }
                else if (protocolo != nota.Protocolo)
                {
                    cStat = 222; xMotivo = "Rejeição: Protocolo de Autorização de Uso difere do cadastrado";
                }
                else
                {
                    nota.ProtocoloCancelamento = nProt = Numero("1" + cOrgao);
                    cStat = 135; xMotivo = "Evento registrado e vinculado a NF-e";
                }

                retorno.Add(new XElement(Nfe + "retEvento", new XAttribute("versao", "1.00"),
                    new XElement(Nfe + "infEvento",
                        new XElement(Nfe + "tpAmb", tpAmb),
                        new XElement(Nfe + "verAplic", VerAplic),
                        new XElement(Nfe + "cOrgao", Valor(evento, "cOrgao")),
                        new XElement(Nfe + "cStat", cStat),
                        new XElement(Nfe + "xMotivo", xMotivo),
                        new XElement(Nfe + "chNFe", chave),
                        new XElement(Nfe + "tpEvento", Valor(evento, "tpEvento")),
                        new XElement(Nfe + "xEvento", cStat == 135 ? "Cancelamento registrado" : null),
                        new XElement(Nfe + "nSeqEvento", Valor(evento, "nSeqEvento")),
                        new XElement(Nfe + "dhRegEvento", DateTimeOffset.Now.ToString("yyyy-MM-ddTHH:mm:sszzz")),
                        nProt == null ? null : new XElement(Nfe + "nProt", nProt))));
            }
            return retorno;
        }

        static XElement ProtNFe(Nota nota, string tpAmb)
        {
            return new XElement(Nfe + "protNFe", new XAttribute("versao", "3.10"),
                new XElement(Nfe + "infProt", new XAttribute("Id", "ID" + nota.Protocolo),
                    new XElement(Nfe + "tpAmb", tpAmb),
                    new XElement(Nfe + "verAplic", VerAplic),
                    new XElement(Nfe + "chNFe", nota.Chave),
                    new XElement(Nfe + "dhRecbto", new DateTimeOffset(nota.Autorizacao).ToString("yyyy-MM-ddTHH:mm:sszzz")),
                    new XElement(Nfe + "nProt", nota.Protocolo),
                    new XElement(Nfe + "digVal", nota.DigVal),
                    new XElement(Nfe + "cStat", 100),
                    new XElement(Nfe + "xMotivo", "Autorizado o uso da NF-e")));
        }

        static XElement Ret(string nome, string tpAmb)
        {
            return new XElement(Nfe + nome, new XAttribute("versao", "3.10"),
                new XElement(Nfe + "tpAmb", tpAmb),
                new XElement(Nfe + "verAplic", VerAplic));
        }

        static XElement Status(XElement retorno, int cStat, string xMotivo, string cUF)
        {
            retorno.Add(new XElement(Nfe + "cStat", cStat), new XElement(Nfe + "xMotivo", xMotivo),
                new XElement(Nfe + "cUF", cUF), new XElement(Nfe + "dhRecbto", DateTimeOffset.Now.ToString("yyyy-MM-ddTHH:mm:sszzz")));
            return retorno;
        }

        // 15 digits: the prefix, then a sequence
        static string Numero(string prefixo)
        {
            return prefixo + (++sequencia).ToString().PadLeft(15 - prefixo.Length, '0');
        }

        static string Valor(XElement pai, string nome)
        {
            var valor = pai?.Element(Nfe + nome)?.Value;
            return string.IsNullOrWhiteSpace(valor) ? null : valor.Trim();
        }
    }
}
