// Stand-in for the municipal NFS-e servers: the ABRASF 2.0x replies (http://www.abrasf.org.br/nfse.xsd) of 4rIss,
// Siap and Fiorilli, built from the request. Each RPS of an accepted lote gets an NFS-e (number from 1 up,
// verification code from the RPS), each lote a protocol; the NFS-e are kept in memory for the queries and the
// cancellation. A wrong or missing signature (where the caller signs) or a missing required element gets a
// ListaMensagemRetorno: E4 signature, E1 required element, E2 not found, E3 already cancelled.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Xml;
using System.Xml.Linq;

namespace NfseMunicipal
{
    public static class Abrasf
    {
        public static readonly XNamespace Ns = "http://www.abrasf.org.br/nfse.xsd";

        class Nota
        {
            public int Numero;
            public string CodigoVerificacao;
            public string Protocolo;
            public string Rps;
            public DateTime Emissao;
            public XElement Declaracao;
            public XElement PedidoCancelamento;
            public DateTime Cancelamento;
        }

        class Lote
        {
            public string NumeroLote;
            public DateTime Recebimento;
            public List<Nota> Notas;
        }

        static readonly object Trava = new object();
        /// <summary>
        /// Issued notes, lotes and protocol numbers live only in these static fields for the life
        /// of the process, so a restart forgets every NFS-e and protocol it gave out, whereas a
        /// real municipal server keeps them.
        /// </summary>
        static readonly List<Nota> Notas = new List<Nota>();
        static readonly Dictionary<string, Lote> Lotes = new Dictionary<string, Lote>();
        static int protocolos;

        static readonly Dictionary<string, string> Respostas = new Dictionary<string, string>
        {
            { "RecepcionarLoteRpsSincrono", "EnviarLoteRpsSincronoResposta" },
            { "RecepcionarLoteRps", "EnviarLoteRpsResposta" },
            { "CancelarNfse", "CancelarNfseResposta" },
            { "ConsultarNfsePorRps", "ConsultarNfseRpsResposta" },
            { "ConsultarNfsePorFaixa", "ConsultarNfseFaixaResposta" },
            { "ConsultarLoteRps", "ConsultarLoteRpsResposta" }
        };

        public static XmlDocument Carregar(string xml)
        {
            var documento = new XmlDocument { PreserveWhitespace = true };
            documento.LoadXml(xml);
            return documento;
        }

        /// <summary>
        /// The reply of operation (RecepcionarLoteRpsSincrono ... ConsultarLoteRps) to the message; assinado says
        /// whether this provider's caller signs the lote and the cancellation.
        /// </summary>
        public static XElement Responder(string operacao, XmlDocument documento, bool assinado)
        {
            if (!Respostas.ContainsKey(operacao))
                throw new InvalidOperationException("Operação desconhecida: " + operacao);

            if (assinado)
            {
                var tags = operacao.StartsWith("RecepcionarLoteRps") ? new[] { "InfDeclaracaoPrestacaoServico", "LoteRps" }
                    : operacao == "CancelarNfse" ? new[] { "InfPedidoCancelamento" } : new string[0];
                var erro = Assinatura.Verificar(documento, tags);
                if (erro != null)
                    return Erro(operacao, "E4", erro, "Assine o documento com o certificado do prestador.");
            }

            var pedido = XElement.Parse(documento.OuterXml);
            lock (Trava)
            {
                switch (operacao)
                {
                    case "RecepcionarLoteRpsSincrono":
                    case "RecepcionarLoteRps":
                        return RecepcionarLote(operacao, pedido);
                    case "CancelarNfse":
                        return Cancelar(pedido);
                    case "ConsultarNfsePorRps":
                        return ConsultarPorRps(pedido);
                    case "ConsultarNfsePorFaixa":
                        return ConsultarPorFaixa(pedido);
                    default:
                        return ConsultarLote(pedido);
                }
            }
        }

        public static XElement Erro(string operacao, string codigo, string mensagem, string correcao)
        {
            return new XElement(Ns + Respostas[operacao],
                new XElement(Ns + "ListaMensagemRetorno",
                    new XElement(Ns + "MensagemRetorno",
                        new XElement(Ns + "Codigo", codigo),
                        new XElement(Ns + "Mensagem", mensagem),
                        new XElement(Ns + "Correcao", correcao))));
        }

        static XElement RecepcionarLote(string operacao, XElement pedido)
        {
            var lote = Item(pedido, "LoteRps");
            var numeroLote = Valor(lote, "NumeroLote");
            var rpss = lote == null ? new List<XElement>() : lote.Descendants().Where(e => e.Name.LocalName == "InfDeclaracaoPrestacaoServico").ToList();
            var faltando = lote == null ? "LoteRps" : numeroLote == null ? "NumeroLote" : Item(lote, "CpfCnpj") == null ? "CpfCnpj"
                : rpss.Count == 0 ? "Rps"
                : rpss.Any(r => Valor(Item(r, "IdentificacaoRps"), "Numero") == null) ? "IdentificacaoRps/Numero"
                : rpss.Any(r => Valor(r, "ValorServicos") == null) ? "ValorServicos" : null;
            if (faltando != null)
                return Erro(operacao, "E1", "Elemento obrigatório ausente: " + faltando, "Informe " + faltando + ".");

            var protocolo = DateTime.Now.ToString("yyyyMMdd") + (++protocolos).ToString("D8");
            var recebimento = DateTime.Now;
            var novas = rpss.Select(r =>
            {
                var identificacao = Item(r, "IdentificacaoRps");
                var rps = string.Join("/", Valor(identificacao, "Numero"), Valor(identificacao, "Serie"), Valor(identificacao, "Tipo"));
                var declaracao = new XElement(r);
                declaracao.Descendants().Where(e => e.Name.LocalName == "Signature").Remove();
                return new Nota
                {
                    Numero = Notas.Count + 1 + rpss.IndexOf(r),
                    CodigoVerificacao = Codigo(rps + protocolo),
                    Protocolo = protocolo,
                    Rps = rps,
                    Emissao = recebimento,
                    Declaracao = declaracao
                };
            }).ToList();
            Notas.AddRange(novas);
            Lotes[protocolo] = new Lote { NumeroLote = numeroLote, Recebimento = recebimento, Notas = novas };

            var resposta = new XElement(Ns + Respostas[operacao],
                new XElement(Ns + "NumeroLote", numeroLote),
                new XElement(Ns + "DataRecebimento", recebimento.ToString("s")),
                new XElement(Ns + "Protocolo", protocolo));
            if (operacao == "RecepcionarLoteRpsSincrono")
                resposta.Add(new XElement(Ns + "ListaNfse", novas.Select(CompNfse)));
            return resposta;
        }

        static XElement Cancelar(XElement pedido)
        {
            var inf = Item(pedido, "InfPedidoCancelamento");
            var numero = Valor(Item(inf, "IdentificacaoNfse"), "Numero");
            if (numero == null)
                return Erro("CancelarNfse", "E1", "Elemento obrigatório ausente: IdentificacaoNfse/Numero", "Informe o número da NFS-e.");

            var nota = Notas.FirstOrDefault(n => n.Numero.ToString() == numero.TrimStart('0'));
            if (nota == null)
                return Erro("CancelarNfse", "E2", "NFS-e " + numero + " não encontrada", "Informe o número de uma NFS-e emitida.");
            if (nota.PedidoCancelamento != null)
                return Erro("CancelarNfse", "E3", "NFS-e " + numero + " já cancelada", "Nenhuma.");

            var copia = new XElement(Item(pedido, "Pedido") ?? inf);
            copia.Descendants().Where(e => e.Name.LocalName == "Signature").Remove();
            nota.PedidoCancelamento = copia;
            nota.Cancelamento = DateTime.Now;
            return new XElement(Ns + "CancelarNfseResposta",
                new XElement(Ns + "RetCancelamento", Cancelamento(nota)));
        }

        static XElement ConsultarPorRps(XElement pedido)
        {
            var identificacao = Item(pedido, "IdentificacaoRps");
            if (Valor(identificacao, "Numero") == null)
                return Erro("ConsultarNfsePorRps", "E1", "Elemento obrigatório ausente: IdentificacaoRps/Numero", "Informe o RPS.");

            var rps = string.Join("/", Valor(identificacao, "Numero"), Valor(identificacao, "Serie"), Valor(identificacao, "Tipo"));
            var nota = Notas.LastOrDefault(n => n.Rps == rps);
            if (nota == null)
                return Erro("ConsultarNfsePorRps", "E2", "RPS " + rps + " não encontrado", "Informe um RPS enviado.");
            return new XElement(Ns + "ConsultarNfseRpsResposta", CompNfse(nota));
        }

        static XElement ConsultarPorFaixa(XElement pedido)
        {
            var faixa = Item(pedido, "Faixa");
            int inicial, final;
            if (!int.TryParse(Valor(faixa, "NumeroNfseInicial"), out inicial))
                return Erro("ConsultarNfsePorFaixa", "E1", "Elemento obrigatório ausente: Faixa/NumeroNfseInicial", "Informe a faixa.");
            if (!int.TryParse(Valor(faixa, "NumeroNfseFinal"), out final))
                final = inicial;

            var notas = Notas.Where(n => n.Numero >= inicial && n.Numero <= final).ToList();
            if (notas.Count == 0)
                return Erro("ConsultarNfsePorFaixa", "E2", "Nenhuma NFS-e na faixa " + inicial + " a " + final, "Informe uma faixa de NFS-e emitidas.");
            return new XElement(Ns + "ConsultarNfseFaixaResposta",
                new XElement(Ns + "ListaNfse", notas.Select(CompNfse)));
        }

        static XElement ConsultarLote(XElement pedido)
        {
            var protocolo = Valor(pedido, "Protocolo");
            if (protocolo == null)
                return Erro("ConsultarLoteRps", "E1", "Elemento obrigatório ausente: Protocolo", "Informe o protocolo do lote.");

            Lote lote;
            if (!Lotes.TryGetValue(protocolo, out lote))
                return Erro("ConsultarLoteRps", "E2", "Lote de protocolo " + protocolo + " não encontrado", "Informe o protocolo recebido no envio.");
            // Situacao is a fixed value here because a lote is stored in full when it is received,
            // whereas a real server reports whatever state the lote has reached when it is
            // queried.
            return new XElement(Ns + "ConsultarLoteRpsResposta",
                new XElement(Ns + "Situacao", 4),
                new XElement(Ns + "ListaNfse", lote.Notas.Select(CompNfse)));
        }

        static XElement CompNfse(Nota nota)
        {
            var comp = new XElement(Ns + "CompNfse",
                new XElement(Ns + "Nfse", new XAttribute("versao", "2.02"),
                    new XElement(Ns + "InfNfse", new XAttribute("Id", "NFSe" + nota.Numero),
                        new XElement(Ns + "Numero", nota.Numero),
                        new XElement(Ns + "CodigoVerificacao", nota.CodigoVerificacao),
                        new XElement(Ns + "DataEmissao", nota.Emissao.ToString("s")),
                        new XElement(Ns + "DeclaracaoPrestacaoServico", nota.Declaracao))));
            if (nota.PedidoCancelamento != null)
                comp.Add(new XElement(Ns + "NfseCancelamento", Cancelamento(nota).Elements()));
            return comp;
        }

        static XElement Cancelamento(Nota nota)
        {
            return new XElement(Ns + "NfseCancelamento",
                new XElement(Ns + "Confirmacao",
                    new XElement(Ns + "Pedido", nota.PedidoCancelamento.Name.LocalName == "Pedido" ? nota.PedidoCancelamento.Elements() : (object)nota.PedidoCancelamento),
                    new XElement(Ns + "DataHora", nota.Cancelamento.ToString("s"))));
        }

        static string Codigo(string texto)
        {
            using (var sha = SHA1.Create())
                return BitConverter.ToString(sha.ComputeHash(Encoding.UTF8.GetBytes(texto))).Replace("-", "").Substring(0, 9);
        }

        static XElement Item(XElement pai, string nome)
        {
            return pai?.DescendantsAndSelf().FirstOrDefault(e => e.Name.LocalName == nome);
        }

        static string Valor(XElement pai, string nome)
        {
            var valor = Item(pai, nome)?.Value;
            return string.IsNullOrWhiteSpace(valor) ? null : valor.Trim();
        }
    }
}
