// Stand-in for the back office ("Progress"): builds the reply text for an operation code from the request XML it
// is sent. One entry per code in Operacoes (the request's root element and the function that answers it); TISS
// replies are the reply element in http://www.ans.gov.br/padroes/tiss/schemas: the request's cabecalho with
// origem/destino swapped and the reply's transaction type, a body built from the request's keys, and a hash.
// Authorizations are remembered in memory (per process), so a status request lists what was authorized.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Linq;

namespace ProgressBackOffice
{
    public static class Resposta
    {
        static readonly XNamespace Ans = "http://www.ans.gov.br/padroes/tiss/schemas";

        static readonly Dictionary<string, (string Pedido, Func<XElement, XElement> Montar)> Operacoes =
            new Dictionary<string, (string, Func<XElement, XElement>)>
        {
            ["CANCELA_GUIA"] = ("cancelaGuiaWS", Tiss("reciboCancelaGuiaWS", p => "CANCELAMENTO_GUIA_RECIBO", CancelaGuia)),
            ["ENVIO_ANEXO"] = ("loteAnexoWS", Tiss("protocoloRecebimentoAnexoWS", p => "PROTOCOLO_RECEBIMENTO_ANEXO", LoteAnexo)),
            ["ENVIO_LOTE_GUIAS"] = ("loteGuiasWS", Tiss("protocoloRecebimentoWS", p => "PROTOCOLO_RECEBIMENTO", LoteGuias)),
            ["SOLIC_DEMONSTRATIVO_RETORNO"] = ("solicitacaoDemonstrativoRetornoWS", Tiss("demonstrativoRetornoWS",
                p => Item(p, "demonstrativoAnalise") != null ? "DEMONSTRATIVO_ANALISE_CONTA" : "DEMONSTRATIVO_PAGAMENTO", Demonstrativo)),
            ["SOLICITACAO_PROCEDIMENTOS"] = ("solicitacaoProcedimentoWS", Tiss("autorizacaoProcedimentoWS", p => "RESPOSTA_SOLICITACAO", p => Autorizacao("autorizacaoProcedimento", p))),
            ["SOLICITA_STATUS_AUTORIZACAO"] = ("solicitacaoStatusAutorizacaoWS", Tiss("situacaoAutorizacaoWS", p => "STATUS_AUTORIZACAO", p => Autorizacao("situacaoAutorizacao", p))),
            ["SOLIC_STATUS_PROTOCOLO"] = ("solicitacaoStatusProtocoloWS", Tiss("situacaoProtocoloWS", p => "SITUACAO_PROTOCOLO", StatusProtocolo)),
            ["VERIFICA_ELEGIBILIDADE"] = ("pedidoElegibilidadeWS", Tiss("respostaElegibilidadeWS", p => "SITUACAO_ELEGIBILIDADE", Elegibilidade)),
            ["COMUNICACAO_BENEFICIARIO"] = ("comunicacaoBeneficiarioWS", Tiss("reciboComunicacaoWS", p => "RECIBO_COMUNICACAO", Comunicacao)),
            ["RECURSO_GLOSA"] = ("loteRecursoGlosaWS", Tiss("protocoloRecebimentoRecursoWS", p => "RECEBIMENTO_RECURSO_GLOSA", RecursoGlosa)),
            ["SOLIC_STATUS_RECURSO_GLOSA"] = ("solicitacaoStatusRecursoGlosaWS", Tiss("situacaoProtocoloRecursoWS", p => "RESPOSTA_RECURSO_GLOSA", StatusRecurso)),
            ["ENVIO_DOCUMENTO"] = ("envioDocumentoWS", Tiss("reciboDocumentosWS", p => "RECEBIMENTO_DOCUMENTO", Documento)),
        };

        public static string Montar(string xml, string codigo)
        {
            if (codigo == "SCS")
                return RespostaPtu.Responder(xml);
            if (RespostaIntegracao.Atende(codigo))
                return RespostaIntegracao.Montar(xml, codigo);
            if (codigo == null || !Operacoes.TryGetValue(codigo, out var operacao))
                throw new ArgumentException("Código de operação desconhecido: " + codigo);
            var pedido = XElement.Parse(xml);
            if (pedido.Name.LocalName != operacao.Pedido)
                throw new ArgumentException(codigo + " espera " + operacao.Pedido + ", recebeu " + pedido.Name.LocalName);
            return operacao.Montar(pedido).ToString(SaveOptions.DisableFormatting);
        }

        /// <summary>Para a troca por pastas: a operação vem do elemento raiz do pedido.</summary>
        public static string MontarPeloPedido(string xml)
        {
            var raiz = XElement.Parse(xml).Name.LocalName;
            return Montar(xml, Operacoes.FirstOrDefault(o => o.Value.Pedido == raiz).Key);
        }

        static Func<XElement, XElement> Tiss(string resposta, Func<XElement, string> transacao, Func<XElement, object> corpo) => pedido =>
        {
            var cabecalho = new XElement(pedido.Element(Ans + "cabecalho") ?? throw new ArgumentException("Pedido sem cabecalho"));
            cabecalho.Element(Ans + "identificacaoTransacao").SetElementValue(Ans + "tipoTransacao", transacao(pedido));
            var origem = cabecalho.Element(Ans + "origem");
            var destino = cabecalho.Element(Ans + "destino");
            var deOrigem = origem.Elements().ToList();
            origem.ReplaceNodes(destino.Elements());
            destino.ReplaceNodes(deOrigem);
            cabecalho.Elements(Ans + "loginSenhaPrestador").Remove();
            var xml = E(resposta, cabecalho, corpo(pedido));
            using (var md5 = MD5.Create())
            {
                var texto = string.Concat(xml.Descendants().Where(d => !d.HasElements).Select(d => d.Value));
                xml.Add(E("hash", string.Concat(md5.ComputeHash(Encoding.UTF8.GetBytes(texto)).Select(b => b.ToString("x2")))));
            }
            return xml;
        };

        static object CancelaGuia(XElement p)
        {
            object retorno;
            var lote = Item(p, "tipoCancelamentoLote");
            if (Item(p, "tipoCancelamento") == null)
                retorno = E("guiasCanceladas", p.Descendants(Ans + "guiasCancelamento").Select(g =>
                    E("dadosGuia", g.Element(Ans + "numeroGuiaPrestador"), Item(p, "tipoGuia"), E("statusCancelamento", "1"))));
            else if (lote != null)
                retorno = E("retornoStatus", E("loteCancelado", lote.Element(Ans + "numeroLote"),
                    E("numeroprotocolo", Valor(lote, "numeroProtocolo") ?? Protocolo(Valor(lote, "numeroLote"))), E("statusCancelamento", "1")));
            else
                retorno = E("retornoStatus", E("guiasCanceladas", p.Descendants(Ans + "tipoCancelamentoGuia").Select(g =>
                    E("dadosGuia", g.Elements(), E("statusCancelamento", "1")))));
            return E("reciboCancelaGuia", E("reciboCancelaGuia", E("registroANS", RegistroAns(p)), Prestador(p), retorno));
        }

        static object LoteAnexo(XElement p)
        {
            var lote = Valor(p, "numeroLote");
            return E("loteAnexo", E("protocoloRecebimentoAnexo", E("nrProtocoloRecebimento", Protocolo(lote)), E("dataEnvioAnexo", Hoje()),
                E("numeroLote", lote), E("registroANS", RegistroAns(p)), Prestador(p), E("qtAnexosClinicos", Item(p, "AnexosGuiasTISS")?.Elements().Count() ?? 0)));
        }

        static object LoteGuias(XElement p)
        {
            var lote = Valor(p, "numeroLote");
            var valor = p.Descendants(Ans + "valorTotalGeral").Sum(v => decimal.Parse(v.Value, CultureInfo.InvariantCulture));
            return E("recebimentoLote", E("protocoloRecebimento", E("registroANS", RegistroAns(p)), Prestador(p), E("numeroLote", lote),
                E("dataEnvioLote", Hoje()), E("detalheProtocolo", E("numeroProtocolo", Protocolo(lote)),
                    E("valorTotalProtocolo", valor.ToString("0.00", CultureInfo.InvariantCulture)))));
        }

        static object Demonstrativo(XElement p)
        {
            var analise = Item(p, "demonstrativoAnalise") != null;
            return E("demonstrativoRetorno", E("situacaoDemonstrativoRetorno", E("identificacaoOperadora", RegistroAns(p)), Prestador(p),
                E("numeroProtocolo", Valor(p, "numeroProtocolo") ?? Protocolo(Sequencial(p))), E("protocoloSolicitacaoDemonstrativo", Protocolo(Sequencial(p))),
                E("tipoDemonstrativo", analise ? "2" : Valor(p, "tipoDemonstrativo")), E("dataSituacaoDemonstrativo", Hoje()), E("situacaoDemonstrativo", "2")));
        }

        /// <summary>Os serviços (procedimento e quantidade) de cada guia autorizada, por prestador (origem) e numeroGuiaPrestador; em memória, por processo.</summary>
        static readonly ConcurrentDictionary<string, List<(XElement Procedimento, string Quantidade)>> Autorizadas =
            new ConcurrentDictionary<string, List<(XElement, string)>>();

        /// <summary>A solicitação autoriza cada procedimento pedido e guarda a guia; o status lista os serviços de uma guia guardada
        /// e nega com a glosa 1307 a que não foi autorizada aqui.</summary>
        static object Autorizacao(string nome, XElement p)
        {
            var guia = Valor(p, "numeroGuiaPrestador");
            var chave = p.Element(Ans + "cabecalho").Element(Ans + "origem").Value + "/" + guia;
            if (nome == "autorizacaoProcedimento")
                Autorizadas[chave] = p.Descendants(Ans + "procedimento").Where(d => d.Parent.Element(Ans + "quantidadeSolicitada") != null)
                    .Select(d => (new XElement(d), d.Parent.Element(Ans + "quantidadeSolicitada").Value)).ToList();
            var autorizada = Autorizadas.TryGetValue(chave, out var servicos);
            var v30500 = string.CompareOrdinal(Versao(p), "3.05.00") >= 0;
            return E(nome, E("autorizacaoServico",
                E("dadosAutorizacao", E("numeroGuiaPrestador", guia), autorizada ? new[] { E("numeroGuiaOperadora", Protocolo(guia)), E("dataAutorizacao", Hoje()),
                    E("senha", Protocolo(Sequencial(p))) } : null),
                v30500 ? E("tipoEtapaAutorizacao", "1") : null,
                Copia(p, "dadosBeneficiario"), E("statusSolicitacao", autorizada ? "1" : "3"),
                autorizada ? null : E("motivosNegativa", string.CompareOrdinal(Versao(p), "4") >= 0 ? E("codigoGlosa", "1307")
                    : E("motivoNegativa", E("codigoGlosa", "1307"), E("descricaoGlosa", "NUMERO DA GUIA INVALIDO"))),
                servicos?.Count > 0 ? E("servicosAutorizados", servicos.Select((s, i) => E("servicoAutorizado", v30500 ? E("sequencialItem", i + 1) : null,
                    new XElement(s.Procedimento), E("quantidadeSolicitada", s.Quantidade), E("quantidadeAutorizada", s.Quantidade)))) : null));
        }

        static object StatusProtocolo(XElement p)
        {
            var protocolo = Valor(p, "numeroProtocolo");
            return E("situacaoProtocolo", E("situacaoDoProtocolo", E("identificacaoOperadora", RegistroAns(p)), Prestador(p),
                E("lote", E("detalheLote", E("statusProtocolo", "1"), E("numeroProtocolo", protocolo), E("numeroLote", Lote(protocolo)), E("dataEnvioLote", Hoje())))));
        }

        static object Elegibilidade(XElement p)
        {
            var carteira = Valor(p, "numeroCarteira") ?? "";
            var elegivel = carteira.Length > 0 && carteira.Length <= 20 && carteira.All(char.IsDigit);
            return E("respostaElegibilidade", E("reciboElegibilidade", E("registroANS", RegistroAns(p)), E("numeroCarteira", carteira),
                Copia(p, "validadeCarteira"), Copia(p, "nomeBeneficiario"), E("respostaSolicitacao", elegivel ? "S" : "N"),
                elegivel ? null : E("motivosNegativa", E("motivoNegativa", E("codigoGlosa", "1001"), E("descricaoGlosa", "NUMERO DA CARTEIRA INVALIDO")))));
        }

        static object Comunicacao(XElement p)
        {
            var comunicacao = Item(p, "comunicacaoBeneficiario");
            var recibo = string.CompareOrdinal(Versao(p), "4") >= 0
                ? E("beneficiarioComunicacaoRet", comunicacao.Elements().Where(e => e.Name != Ans + "dataEvento"))
                : E("beneficiarioComunicacao", comunicacao.Elements());
            return E("reciboComunicacao", E("reciboComunicacao", E("statusComunicacao", "S"), recibo));
        }

        static object RecursoGlosa(XElement p)
        {
            var lote = Valor(p, "numeroLote");
            var valor = p.Descendants(Ans + "valorRecursado").Sum(v => decimal.Parse(v.Value, CultureInfo.InvariantCulture));
            return E("recebimentoRecurso", E("protocoloRecebimento", E("nrProtocoloRecursoGlosa", Protocolo(lote)), E("dataEnvioRecurso", Hoje()),
                E("dataRecebimentoRecurso", Hoje()), E("numeroLote", lote), E("registroANS", RegistroAns(p)), Prestador(p),
                E("nrProtocoloRecursado", Valor(p, "numeroProtocolo")), E("valorTotalRecursado", valor.ToString("0.00", CultureInfo.InvariantCulture))));
        }

        static object StatusRecurso(XElement p)
        {
            var protocolo = Valor(p, "numeroProtocolo");
            return E("situacaoProtocoloRecurso", E("reciboGlosaStatus", E("nrProtocoloRecursoGlosa", protocolo), E("dataEnvioRecurso", Hoje()),
                E("dataRecebimentoRecurso", Hoje()), E("numeroLote", Lote(protocolo)), E("registroANS", RegistroAns(p)), Prestador(p),
                E("nrProtocoloSituacaoRecursoGlosa", protocolo), E("dataSituacao", Hoje()), E("situacaoProtocolo", "2")));
        }

        static object Documento(XElement p)
        {
            var documento = Item(p, "envioDOcumento");
            return E("recebimentoDocumento", E("reciboDocumentos",
                new[] { "numeroLote", "numeroProtocolo", "numeroGuiaPrestador", "numeroGuiaOperadora", "numeroDocumento" }.Select(n => documento.Element(Ans + n)),
                E("protocoloDoc", Protocolo(Valor(documento, "numeroDocumento")))));
        }

        static XElement E(string nome, params object[] conteudo) => new XElement(Ans + nome, conteudo);

        static XElement Item(XElement e, string nome) => e.Descendants(Ans + nome).FirstOrDefault();

        static string Valor(XElement e, string nome) => Item(e, nome)?.Value;

        static XElement Copia(XElement e, string nome) => Item(e, nome) is XElement item ? new XElement(item) : null;

        static string Hoje() => DateTime.Today.ToString("yyyy-MM-dd");

        static string RegistroAns(XElement p) => Valor(p.Element(Ans + "cabecalho").Element(Ans + "destino"), "registroANS");

        static string Sequencial(XElement p) => Valor(p.Element(Ans + "cabecalho"), "sequencialTransacao");

        static string Versao(XElement p) => (Item(p, "Padrao") ?? Item(p, "versaoPadrao"))?.Value ?? "";

        /// <summary>Os dados do prestador do pedido, ou os do cabecalho (origem) quando o corpo não os traz.</summary>
        static XElement Prestador(XElement p)
        {
            var dados = Item(p.Elements().Skip(1).FirstOrDefault() ?? p, "dadosPrestador");
            if (dados != null)
                return new XElement(dados);
            var id = p.Element(Ans + "cabecalho").Element(Ans + "origem").Element(Ans + "identificacaoPrestador")?.Elements().FirstOrDefault();
            var nome = id?.Name.LocalName == "CNPJ" ? "cnpjContratado" : id?.Name.LocalName == "CPF" ? "cpfContratado" : id?.Name.LocalName;
            return E("dadosPrestador", id == null ? null : E(nome, id.Value));
        }

        /// <summary>Protocolo derivado de um número do pedido (lote, guia, transação): 9 e o número em 11 dígitos.</summary>
        static string Protocolo(string numero)
        {
            var s = (numero ?? "").PadLeft(11, '0');
            return "9" + s.Substring(s.Length - 11);
        }

        static string Lote(string protocolo) =>
            protocolo != null && protocolo.Length == 12 && protocolo[0] == '9' ? protocolo.Substring(1).TrimStart('0') : protocolo;
    }
}
