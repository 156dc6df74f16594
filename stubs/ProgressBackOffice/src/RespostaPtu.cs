// Stand-in for the back office ("Progress"), not the real one: builds the PTU reply of code "SCS" (apps 004 and
// 005) from the request it is sent, in the request's own namespace (V90_00 or V91_00). The beneficiaries it knows
// are in Beneficiarios.csv, the providers in Prestadores.csv. Its codes: indicaAutorizacao/idStatus 1 authorised, 2 denied; message 2001 beneficiary
// unknown, 2002 service without code or quantity. A1100 (respostaA1100WS) lists the authorizations it answered on the day
// asked (kept in memory, per process). A request it cannot read throws (a SOAP fault for the caller).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;

namespace ProgressBackOffice
{
    /// <summary>
    /// Responder parses the request, and the constructor takes the PTU namespace, the header and
    /// the body from its root. The body is the child named as the root without its "WS" ending, and
    /// a root without that ending, or a missing header or body, throws. The root's name then picks
    /// one builder, and Montar wraps that builder's elements in the reply. Every element goes
    /// through E and V, so a value that is absent or blank leaves its element out instead of
    /// writing it empty. The CSV files are read again from PastaDados on each lookup, and
    /// Autorizacao adds each answer under a lock to the static list that A1100 filters.
    /// </summary>
    public class RespostaPtu
    {
        private readonly XNamespace ns;
        private readonly XElement cabecalho;
        private readonly XElement corpo;

        // the authorizations this process answered, with the day they were answered on, for A1100 (lost on restart)
        private static readonly List<(DateTime Dia, XElement Item)> Respondidas = new List<(DateTime Dia, XElement Item)>();

        private RespostaPtu(XElement pedido)
        {
            ns = pedido.Name.Namespace;
            var nome = pedido.Name.LocalName;
            cabecalho = pedido.Element(ns + "cabecalhoTransacao") ?? pedido.Element(ns + "cabecalho");
            corpo = nome.EndsWith("WS") ? pedido.Element(ns + nome.Substring(0, nome.Length - 2)) : null;
            if (cabecalho == null || corpo == null)
                throw new ArgumentException("SCS: " + nome + " sem cabeçalho ou sem corpo");
        }

        public static string Responder(string xmlEntrada)
        {
            var pedido = XDocument.Parse(xmlEntrada).Root;
            var resposta = new RespostaPtu(pedido);
            switch (pedido.Name.LocalName)
            {
                case "pedidoAutorizacaoWS":
                case "pedidoComplementoAutorizacaoWS":
                    return resposta.Montar("respostaPedidoAutorizacaoWS", "respostaPedidoAutorizacao", resposta.Autorizacao());
                case "consultaDadosBeneficiarioWS":
                    return resposta.Montar("respostaConsultaDadosBeneficiarioWS", "respostaConsultaDadosBeneficiario", resposta.DadosBeneficiario());
                case "consultaDadosPrestadorWS":
                    return resposta.Montar("respostaConsultaDadosPrestadorWS", "respostaConsultaDadosPrestador", resposta.DadosPrestador());
                case "requisicaoContagemBeneficiariosWS":
                    return resposta.Montar("respostaRequisicaoContagemBeneficiariosWS", "respostaRequisicaoContagemBeneficiarios", resposta.Contagem());
                case "statusTransacaoWS":
                    return resposta.Montar("respostaStatusTransacaoWS", "respostaStatusTransacao", resposta.Transacao(), resposta.E("tpIdentificadorConfirmacao", "1"), resposta.Versao());
                case "ordemServicoWS":
                    return resposta.Montar("respostaOrdemServicoWS", "respostaOrdemServico", resposta.OrdemServico());
                case "pedidoInsistenciaWS":
                case "cancelamentoWS":
                case "comunicacaoDecursoPrazoWS":
                case "comunicacaoInternacaoAltaWS":
                case "respostaAuditoriaWS":
                case "autorizacaoOrdemServicoWS":
                    return resposta.Montar("confirmacaoWS", "confirmacao", resposta.Transacao(), resposta.E("identificador", "1"), resposta.Versao());
                case "consultaA1100WS":
                    return new XElement(resposta.ns + "respostaA1100WS", new XElement(resposta.ns + "cabecalho", resposta.E("codigoTransacao", "01101")), resposta.A1100()).ToString();
                default:
                    throw new ArgumentException("SCS: mensagem desconhecida " + pedido.Name.LocalName);
            }
        }

        // cabecalho echoed with the two cooperatives swapped (A1100's solicitante is the origin)
        private string Montar(string raiz, string nomeCorpo, params object[] conteudo) =>
            new XElement(ns + raiz,
                new XElement(ns + "cabecalhoTransacao",
                    E("codigoTransacao", V(cabecalho, "codigoTransacao")),
                    E("codigoDaldarenPrestadora", V(cabecalho, "codigoDaldarenOrigemBeneficiario")),
                    E("codigoDaldarenOrigemBeneficiario", V(cabecalho, "codigoDaldarenPrestadora") ?? V(cabecalho, "codigoDaldarenSolicitante"))),
                new XElement(ns + nomeCorpo, conteudo)).ToString();

        // the back office numbers its side of a new transaction after the provider's number
        private object[] Transacao() => new object[]
        {
            E("numeroTransacaoPrestadora", V(corpo, "numeroTransacaoPrestadora")),
            E("numeroTransacaoOrigemBeneficiario", V(corpo, "numeroTransacaoOrigemBeneficiario") ?? V(corpo, "numeroTransacaoPrestadora")),
        };

        private XElement Versao() => E("numeroVersaoPTU", V(corpo, "numeroVersaoPTU"));

        private object[] Autorizacao()
        {
            var identificacao = corpo.Element(ns + "identificacaoBeneficiario");
            var beneficiario = Beneficiario(V(identificacao, "codigoIdentificacao"), null);
            var pedidos = Itens("blocoServicoPedido", "pedidoServico")
                .Select(pedido => (pedido, motivo: beneficiario == null ? "2001" : MotivoServico(pedido))).ToList();
            var servicos = pedidos.Select(p => new XElement(ns + "respostaPedidoServico",
                E("indicaAutorizacao", p.motivo == null ? "1" : "2"),
                new XElement(ns + "servico", E("descricaoServico", V(p.pedido, "descricaoServico")), Servico(p.pedido)),
                p.motivo == null ? E("quantidadeAutorizada", V(p.pedido, "quantidadeServico")) : null,
                p.motivo == null ? null : new XElement(ns + "mensagensEspecificas", E("mensagem", p.motivo), E("descricaoMensagemEspec", Descricao(p.motivo)))));
            lock (Respondidas)
                Respondidas.Add((DateTime.Today, new XElement(ns + "respostaA1100",
                    E("codigoDaldarenExecutora", V(cabecalho, "codigoDaldarenPrestadora")),
                    E("codigoDaldarenOrigem", V(cabecalho, "codigoDaldarenOrigemBeneficiario")),
                    Transacao(),
                    new XElement(ns + "identificacaoBeneficiario", E("codigoDaldaren", V(identificacao, "codigoDaldaren")), E("codigoIdentificacao", V(identificacao, "codigoIdentificacao"))),
                    E("dataRespWSD", DateTime.Now.ToString("s")),
                    E("IdStBenef", beneficiario == null ? "2" : "1"),
                    Versao(),
                    pedidos.Select(p => new XElement(ns + "blocoServicos", new XElement(ns + "servico", Servico(p.pedido)), E("quantidadeServico", V(p.pedido, "quantidadeServico")),
                        E("idRespostaWsd", p.motivo == null ? "1" : "2"), E("codigoMensagemEspecifica", p.motivo))))));
            return new object[]
            {
                Transacao(),
                new XElement(ns + "identificacaoBeneficiario",
                    E("nomeBeneficiario", beneficiario?[3]),
                    E("codigoDaldaren", V(identificacao, "codigoDaldaren")),
                    E("codigoIdentificacao", V(identificacao, "codigoIdentificacao"))),
                E("dataValidadeAutorizacao", DateTime.Today.AddDays(30).ToString("yyyy-MM-dd")),
                E("tpAutorizacao", "1"),
                E("tpAcomodacao", V(corpo, "tpAcomodacao")),
                Versao(),
                E("tpSexo", beneficiario?[5]),
                E("nrIdade", Idade(beneficiario)),
                new XElement(ns + "blocoServicoRespostaPedido", servicos),
            };
        }

        // A1100: the authorizations answered on the day asked, in this version, where the solicitante is one of the two cooperatives
        private List<XElement> A1100()
        {
            var dia = DateTime.Parse(V(corpo, "dataDiaSolicitado") ?? "", CultureInfo.InvariantCulture);
            var solicitante = V(cabecalho, "codigoDaldarenSolicitante");
            lock (Respondidas)
                return Respondidas.Where(r => r.Dia == dia && r.Item.Name.Namespace == ns
                    && (V(r.Item, "codigoDaldarenExecutora") == solicitante || V(r.Item, "codigoDaldarenOrigem") == solicitante)).Select(r => r.Item).ToList();
        }

        private object[] DadosBeneficiario()
        {
            var beneficiario = Beneficiario(V(corpo, "codigoIdentificacao"), V(corpo, "numeroCPF"));
            return new object[]
            {
                E("identificaSolicitacaoConfirmada", beneficiario == null ? "N" : "S"),
                E("codigoMensagemErro", beneficiario == null ? "2001" : null),
                Transacao(),
                Versao(),
                beneficiario == null ? null : new XElement(ns + "blocoNomes",
                    new XElement(ns + "identificacaoBeneficiario",
                        E("nomeCompleto", beneficiario[3]),
                        E("dataNascimento", beneficiario[4]),
                        E("sexoBeneficiario", beneficiario[5]),
                        E("codigoDaldaren", beneficiario[0]),
                        E("codigoIdentificacao", beneficiario[1])),
                    E("nrIdade", Idade(beneficiario)),
                    E("tpAcomodacao", beneficiario[6]),
                    E("tipoAbrangencia", beneficiario[7]),
                    E("dataInclusaoDaldaren", beneficiario[9]),
                    E("idPlano", beneficiario[8]),
                    E("dataValidadeCarteira", beneficiario[10])),
            };
        }

        // the provider asked by CNPJ/CPF, else by name, among those of Prestadores.csv
        private object[] DadosPrestador()
        {
            var cnpjCpf = V(corpo, "cnpjCpfPrestador");
            var nome = V(corpo, "nomePrestador");
            var prestador = Linhas("Prestadores.csv").FirstOrDefault(p =>
                cnpjCpf != null ? p[0] == cnpjCpf : nome != null && string.Equals(p[1], nome, StringComparison.OrdinalIgnoreCase));
            return new object[]
            {
                Transacao(),
                E("identificaSolicitacaoConfirmada", prestador == null ? "N" : "S"),
                Versao(),
                prestador == null ? null : new XElement(ns + "blocoNomes",
                    new XElement(ns + "identificacaoPrestador",
                        E("codigoDaldaren", V(cabecalho, "codigoDaldarenOrigemBeneficiario")),
                        E("nomePrestador", prestador[1]),
                        E("tpRedeMIN", prestador[2]))),
            };
        }

        // the beneficiaries of the cooperative asked (the request's destination), all counted as not passed on
        private object[] Contagem()
        {
            var cooperativa = V(cabecalho, "codigoDaldarenOrigemBeneficiario");
            var ativos = Beneficiarios().Count(b => b[0].TrimStart('0') == cooperativa?.TrimStart('0'));
            return new object[]
            {
                E("statusResposta", "1"),
                new XElement(ns + "numeroBeneficiariosAtivos",
                    new XElement(ns + "prePagamento",
                        new XElement(ns + "pessoaFisica",
                            new XElement(ns + "situacao",
                                E("naoRepassado", ativos.ToString()), E("repassadoOutraDaldaren", "0"), E("recebidoOutraDaldaren", "0"))))),
                Versao(),
            };
        }

        private object[] OrdemServico()
        {
            var identificacao = corpo.Element(ns + "identificacaoBeneficiario");
            var servicos = Itens("blocoServicoAutorizado", "servicoAutorizado").Select(pedido =>
            {
                var motivo = MotivoServico(pedido);
                return new XElement(ns + "servicoAceito",
                    new XElement(ns + "servico", Servico(pedido)),
                    motivo == null ? E("quantidadeAutorizada", V(pedido, "quantidadeServico")) : null,
                    E("idStatus", motivo == null ? "1" : "2"),
                    motivo == null ? null : new XElement(ns + "mensagensErro", E("codMensagemErro", motivo)),
                    motivo == null ? null : E("descricaoMensagemEspec", Descricao(motivo)));
            });
            return new object[]
            {
                E("numeroTransacaoDaldarenSolicitante", V(corpo, "numeroTransacaoDaldarenSolicitante")),
                E("codigoDaldarenSolicitante", V(corpo, "codigoDaldarenSolicitante")),
                E("numeroTransacaoPrestadora", V(corpo, "numeroTransacaoDaldarenSolicitante")),
                new XElement(ns + "identificacaoBeneficiario",
                    E("codigoDaldaren", V(identificacao, "codigoDaldaren")),
                    E("codigoIdentificacao", V(identificacao, "codigoIdentificacao"))),
                Versao(),
                new XElement(ns + "blocoServicoAceito", servicos),
            };
        }

        private IEnumerable<XElement> Itens(string bloco, string item) =>
            corpo.Element(ns + bloco)?.Elements(ns + item) ?? Enumerable.Empty<XElement>();

        private object[] Servico(XElement pedido)
        {
            var servico = pedido.Element(ns + "servico");
            return new object[] { E("sqitem", V(servico, "sqitem")), E("tipoTabela", V(servico, "tipoTabela")), E("codigoServico", V(servico, "codigoServico")) };
        }

        private string MotivoServico(XElement pedido) =>
            V(pedido.Element(ns + "servico"), "codigoServico") == null
            || !decimal.TryParse(V(pedido, "quantidadeServico"), NumberStyles.Number, CultureInfo.InvariantCulture, out var quantidade)
            || quantidade <= 0 ? "2002" : null;

        private static string Descricao(string motivo) =>
            motivo == "2001" ? "Beneficiário não encontrado" : "Serviço sem código ou sem quantidade";

        private XElement E(string nome, string valor) => valor == null ? null : new XElement(ns + nome, valor);

        private string V(XElement pai, string nome)
        {
            var valor = pai?.Element(ns + nome)?.Value.Trim();
            return string.IsNullOrEmpty(valor) ? null : valor;
        }

        internal static string[] Beneficiario(string cartao, string cpf) =>
            Beneficiarios().FirstOrDefault(b => (cartao != null && b[1] == cartao) || (cpf != null && b[2] == cpf));

        /// <summary>The folder of the csv files: the app's own (the PTU WSD stand-in points it at this one's).</summary>
        public static string PastaDados = AppDomain.CurrentDomain.BaseDirectory;

        internal static IEnumerable<string[]> Beneficiarios() => Linhas("Beneficiarios.csv");

        internal static IEnumerable<string[]> Linhas(string arquivo) =>
            File.ReadAllLines(Path.Combine(PastaDados, arquivo), Encoding.UTF8)
                .Where(l => l.Length > 0 && l[0] != '#')
                .Select(l => l.Split(';'));

        private static string Idade(string[] beneficiario)
        {
            if (beneficiario == null) return null;
            var nascimento = DateTime.ParseExact(beneficiario[4], "yyyy-MM-dd", CultureInfo.InvariantCulture);
            var idade = DateTime.Today.Year - nascimento.Year;
            return (nascimento.AddYears(idade) > DateTime.Today ? idade - 1 : idade).ToString();
        }
    }
}
