// Stand-in for the back office ("Progress"), not the real one: the replies of the integration web service 003
// (beneficiary, company and provider data), built from the request 003 sends (a 002 view model). The reply's
// elements carry no namespace: 003 sets its own on them. What the back office knows is in the files beside the app:
// Beneficiarios.csv (cards, CPF), Empresas.csv (contractors), PrestadoresIntegracao.csv (providers), Guias.csv (guides).
// Its rules: a beneficiary's monthly fee goes by age (up to 18: 150.00, 19-38: 250.00, 39-58: 400.00, 59 on:
// 700.00), a company's is the sum of its beneficiaries'; titles fall due on day 10 (number yyyyMM and the card's last
// 6 digits, or the company code); a provider is paid on day 20 (title P, yyyyMM and its code), its paid guides less
// what was denied, IRRF 1.5% for a company, INSS 11% withheld for a person (CPF). A request naming a card, company,
// provider or title it does not know gets an Erro (codes: 1001 card, 1020 company, 1203 provider, 1307 title, 5001
// lot number missing).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;

namespace ProgressBackOffice
{
    public static class RespostaIntegracao
    {
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

        static readonly Dictionary<string, Func<XElement, XElement>> Operacoes = new Dictionary<string, Func<XElement, XElement>>
        {
            ["DemonstrativoIR"] = DemonstrativoIr,
            ["FinanceiroTitulo"] = FinanceiroTitulo,
            ["Boleto"] = Boleto,
            ["DadoBeneficiario"] = DadoBeneficiario,
            ["PesquisaBeneficiario"] = PesquisaBeneficiario,
            ["CancelamentoPlano"] = CancelamentoPlano,
            ["ListarGuia"] = ListarGuia,
            ["QUITACAO"] = Quitacao,
            ["FINANCEIRORECEBER"] = FinanceiroReceber,
            ["DEMONSTRATIVOCOBRANCA"] = DemonstrativoCobranca,
            ["FINANCEIROPAGAR"] = FinanceiroPagar,
            ["HOLERITEDETALHADO"] = HoleriteDetalhado,
            ["CANCELA_LOTE"] = CancelaLote,
            ["STATUS_LOTE"] = StatusLote,
        };

        public static bool Atende(string codigo) => codigo != null && Operacoes.ContainsKey(codigo);

        public static string Montar(string xml, string codigo) =>
            Operacoes[codigo](XElement.Parse(xml)).ToString(SaveOptions.DisableFormatting);

        static XElement DemonstrativoIr(XElement p)
        {
            var ano = int.Parse(V(p, "Ano"), Inv);
            var empresa = Empresa(V(p, "CnpjContratante"), null);
            var beneficiario = empresa == null ? Beneficiario(V(p, "NumeroCartao"), null) : null;
            if (empresa == null && beneficiario == null)
                return Resposta("RespostaIR", p, Erro("1001", "Beneficiário ou contratante não encontrado"));
            var beneficiarios = empresa != null ? DaEmpresa(empresa) : new[] { beneficiario };
            var mensal = beneficiarios.Sum(Mensalidade);
            var titulos = Enumerable.Range(1, 12).Select(mes => new DateTime(ano, mes, 10)).Select(venc => E("Titulo",
                E("NumeroDocumento", Titulo(venc, empresa?[0] ?? beneficiario[1])), E("DataVencimento", Data(venc)), E("ValorTitulo", Valor(mensal)),
                E("DataPagamento", Data(venc)), E("ValorPago", Valor(mensal)), E("ValorIR", Valor(mensal))));
            return Resposta("RespostaIR", p, E("DemonstrativoIR",
                E("ValorTotal", Valor(mensal * 12)),
                E("CodigoContrato", empresa?[0] ?? beneficiario[0]),
                beneficiarios.Select(b => E("Beneficiarios", E("Nome", b[3]), E("Parentesco", "Titular"), E("CPF", b[2]),
                    E("Valor", Valor(Mensalidade(b) * 12)), E("DataNascimento", b[4]))),
                E("TitulosIR", titulos)));
        }

        /// <summary>The payer's open titles: the current month's and the next one's.</summary>
        static XElement FinanceiroTitulo(XElement p)
        {
            var empresa = Empresa(V(p, "CnpjContratante"), V(p, "CodigoNaOperadora"));
            var beneficiario = empresa == null ? Beneficiario(V(p, "NumeroCartao") ?? V(p, "CodigoNaOperadora"), null) : null;
            if (empresa == null && beneficiario == null)
                return Resposta("RespostaFinanceiro", p, Erro("1001", "Pagador não encontrado"));
            var codigo = empresa?[0] ?? beneficiario[1];
            var valor = empresa != null ? DaEmpresa(empresa).Sum(Mensalidade) : Mensalidade(beneficiario);
            var hoje = DateTime.Today;
            return Resposta("RespostaFinanceiro", p, E("DadosPagador",
                E("NomePagador", empresa?[2] ?? beneficiario[3]), E("CodigoNaOperadora", codigo),
                E("RecalculaVencimento", "SIM"), E("QuantidadeDias", "5"),
                new[] { 0, 1 }.Select(m => new DateTime(hoje.Year, hoje.Month, 10).AddMonths(m)).Select(venc => E("Titulos",
                    E("NumeroTitulo", Titulo(venc, codigo)), E("DataVencimento", Data(venc)), E("ValorTitulo", Valor(valor)),
                    E("Situacao", venc < hoje ? "VENCIDO" : "ABERTO")))));
        }

        static XElement Boleto(XElement p)
        {
            var codigo = V(p, "CodigoNaOperadora");
            var empresa = Empresa(null, codigo);
            var beneficiario = empresa == null ? Beneficiario(codigo, null) : null;
            var numero = V(p, "NumeroTitulo") ?? "";
            if (empresa == null && beneficiario == null)
                return Resposta("RespostaBoleto", p, Erro("1001", "Pagador não encontrado"));
            if (!DateTime.TryParseExact(numero.Length > 6 ? numero.Substring(0, 6) : "", "yyyyMM", Inv, DateTimeStyles.None, out var mes)
                || Titulo(mes.AddDays(9), empresa?[0] ?? beneficiario[1]) != numero)
                return Resposta("RespostaBoleto", p, Erro("1307", "Título não encontrado: " + numero));
            var original = mes.AddDays(9);
            var vencimento = DateTime.TryParse(V(p, "VencimentoTitulo"), Inv, DateTimeStyles.None, out var novo) ? novo : original;
            var valor = empresa != null ? DaEmpresa(empresa).Sum(Mensalidade) : Mensalidade(beneficiario);
            var atraso = Math.Max(0, (vencimento - original).Days);
            var multa = atraso > 0 ? Math.Round(valor * 0.02m, 2) : 0m;
            var juros = Math.Round(valor * 0.00033m * atraso, 2);
            var nossoNumero = numero.PadLeft(17, '0');
            return Resposta("RespostaBoleto", p, E("Boleto",
                E("DadosCedente", E("Codigo", "123456"), E("Nome", "Operadora Exemplo"), E("Municipio", "Florianópolis"), E("UF", "SC")),
                E("DadosSacado", E("NumeroCartao", beneficiario?[1]), E("Nome", empresa?[2] ?? beneficiario[3]), E("CPFCNPJ", empresa?[1] ?? beneficiario[2])),
                E("DadosBoleto", E("CodigoFebraban", "001"), E("Agencia", "1234"), E("CodigoCedente", "123456"), E("LocalPagamento", "Pagável em qualquer banco"),
                    E("DataVencimentoOriginal", Data(original)), E("DataVencimento", Data(vencimento)), E("DataDocumento", Data(original.AddDays(-10))),
                    E("NumeroDocumento", numero), E("EspecieDocumento", "DM"), E("Aceite", "N"), E("DataProcessamento", Data(DateTime.Today)),
                    E("NossoNumero", nossoNumero), E("Carteira", "17"), E("ValorDocumento", Valor(valor)), E("Desconto", "0.00"), E("OutraDeducao", "0.00"),
                    E("Multa", Valor(multa)), E("Acrescimo", Valor(juros)), E("ValorCobrado", Valor(valor + multa + juros)),
                    E("Bloco1", "00190." + nossoNumero.Substring(0, 5)), E("Bloco2", nossoNumero.Substring(5, 6)), E("Bloco3", nossoNumero.Substring(11)),
                    E("Bloco4", "1"), E("Bloco5", Valor(valor + multa + juros).Replace(".", "").PadLeft(14, '0')),
                    E("RecalculaVencimento", "SIM"), E("QuantidadeDias", "5"))));
        }

        static XElement DadoBeneficiario(XElement p)
        {
            var b = Beneficiario(V(p, "NumeroCartao"), null);
            if (b == null)
                return Resposta("RespostaUtilizacao", p, Erro("1001", "Beneficiário não encontrado"));
            var empresa = Empresas().FirstOrDefault(e => e[3] == b[0]);
            var somenteCadastro = (V(p, "SomenteDadosCadastrais") ?? "").StartsWith("S", StringComparison.OrdinalIgnoreCase)
                || V(p, "SomenteDadosCadastrais") == "true";
            var ano = V(p, "Ano");
            var guias = somenteCadastro ? new List<string[]>()
                : Guias().Where(g => g[1] == b[1] && g[13] == "PAGA" && (ano == null || g[4].StartsWith(ano))).ToList();
            return Resposta("RespostaUtilizacao", p, E("Beneficiario",
                E("NomeBeneficiario", b[3]), E("DataNascimento", b[4]), E("NumeroCartao", b[1]), E("Sexo", b[5] == "1" ? "M" : "F"),
                E("Cpf", b[2]), E("NomeContratante", empresa?[2]), E("NumeroContrato", (empresa?[0] ?? b[0]).PadLeft(4, '0')),
                guias.GroupBy(g => g[3]).Select(tipo => E("Despesas", E("Descricao", tipo.Key), E("Quantidade", tipo.Count()),
                    E("ValorTotalPago", Valor(tipo.Sum(g => Dec(g[9]) - Dec(g[10])))),
                    tipo.Select(g => E("Procedimentos", E("Codigo", g[6]), E("Descricao", g[7]), E("DataInicio", g[4]), E("Quantidade", g[8]),
                        E("Prestador", Prestador(g[0])?[2]))))),
                E("BeneficiarioTitular", "true")));
        }

        static XElement PesquisaBeneficiario(XElement p)
        {
            var cartao = V(p, "NumeroCartaoBeneficiario");
            var cpf = V(p, "CpfBeneficiario");
            var nome = V(p, "Nome");
            var achados = Beneficiarios().Where(b => (cartao == null || b[1] == cartao) && (cpf == null || b[2] == cpf)
                && (nome == null || b[3].IndexOf(nome, StringComparison.OrdinalIgnoreCase) >= 0) && (cartao ?? cpf ?? nome) != null);
            return Resposta("RespostaPesquisaBeneficiario", p, E("Beneficiarios", achados.Select(b => E("Beneficiario",
                E("NumeroCartao", b[1]), E("Cpf", b[2]), E("Nome", b[3]), E("DataNascimento", b[4]), E("Situacao", "ATIVO")))));
        }

        /// <summary>Accepted when the card is known and every beneficiary to cancel is too.</summary>
        static XElement CancelamentoPlano(XElement p)
        {
            var cartoes = new[] { V(p, "NumeroCartaoBeneficiario") }
                .Concat(p.Descendants().Where(d => d.Name.LocalName == "BeneficiarioCancelamento" && V(d, "Cancelar") == "true").Select(d => V(d, "NumeroCartao")));
            return Resposta("RespostaCancelamentoPlano", p, E("Sucesso", cartoes.All(c => Beneficiario(c, null) != null) ? "true" : "false"));
        }

        static XElement ListarGuia(XElement p)
        {
            var cartao = V(p, "NumeroCartao");
            var b = Beneficiario(cartao, null);
            return Resposta("RespostaGuias", p, b == null ? null : E("autorizacaoServicos",
                Guias().Where(g => g[1] == cartao && g[13] == "AUTORIZADA").Select(g => E("autorizacaoServico",
                    E("dadosAutorizacao", E("numeroGuiaOperadora", g[2]), E("dataAutorizacao", g[4]), E("dataValidadeSenha", Data(DateTime.Parse(g[4], Inv).AddDays(30)))),
                    E("contratadoSolicitante", E("codigoPrestadorNaOperadora", g[0]), E("nomeContratado", Prestador(g[0])?[2])),
                    E("servicosAutorizados", E("servicoAutorizado", E("procedimento", E("codigoTabela", g[5]), E("codigoProcedimento", g[6]),
                        E("descricaoProcedimento", g[7])), E("quantidadeAutorizada", g[8]))),
                    E("dadosBeneficiario", E("numeroCarteira", cartao), E("atendimentoRN", "N"), E("nomeBeneficiario", b[3]))))));
        }

        static XElement Quitacao(XElement p)
        {
            var b = Beneficiario(V(p, "NumeroCartao"), null);
            return Resposta("RespostaQuitacao", p, b == null ? Erro("1001", "Beneficiário não encontrado")
                : E("Quitacao", E("CnpjOperadora", "12345678000195"), E("NomeBeneficiario", b[3]), E("CpfBeneficiario", b[2]), E("Ano", V(p, "Ano"))));
        }

        static XElement FinanceiroReceber(XElement p)
        {
            var empresa = Empresa(V(p, "CpfCnpjContratante"), null);
            if (empresa == null)
                return Resposta("RespostaFinanceiroCobranca", p, Erro("1020", "Contratante não encontrado"));
            var mes = Mes(V(p, "MesAnoPagamento"));
            var venc = new DateTime(mes.Year, mes.Month, 10);
            return Resposta("RespostaFinanceiroCobranca", p, E("RespostaFinanceiro",
                E("CpfCnpjContratante", empresa[1]), E("NomeContratante", empresa[2]), E("MesAnoPagamento", V(p, "MesAnoPagamento")),
                E("Titulos", E("NumeroTitulo", Titulo(venc, empresa[0])), E("DataVencimento", Data(venc)),
                    E("ValorTitulo", Valor(DaEmpresa(empresa).Sum(Mensalidade))), E("Situacao", venc < DateTime.Today ? "VENCIDO" : "ABERTO"))));
        }

        static XElement DemonstrativoCobranca(XElement p)
        {
            var empresa = Empresa(null, V(p, "CodigoContratante"));
            var numero = V(p, "NumeroTitulo") ?? "";
            if (empresa == null)
                return Resposta("RespostaDemonstrativoCobranca", p, Erro("1020", "Contratante não encontrado"));
            if (!DateTime.TryParseExact(numero.Length > 6 ? numero.Substring(0, 6) : "", "yyyyMM", Inv, DateTimeStyles.None, out var mes)
                || Titulo(mes.AddDays(9), empresa[0]) != numero)
                return Resposta("RespostaDemonstrativoCobranca", p, Erro("1307", "Título não encontrado: " + numero));
            var beneficiarios = DaEmpresa(empresa).ToList();
            var total = beneficiarios.Sum(Mensalidade);
            return Resposta("RespostaDemonstrativoCobranca", p, E("DadosCobranca",
                E("NomeContratante", empresa[2]), E("CpfCnpj", empresa[1]),
                E("Faturas", E("Numero", numero), E("DataVencimento", Data(mes.AddDays(9))), E("ValorTotal", Valor(total))),
                E("TotaisContratante", E("Tipo", "MENSALIDADE"), E("Valor", Valor(total))),
                beneficiarios.Select(b => E("Beneficiarios", E("NumeroCartao", b[1]), E("NomeBeneficiario", b[3]), E("Tipo", "TITULAR"),
                    E("DataNascimento", b[4]), E("NomePlano", "PLANO EMPRESARIAL"), E("Acomodacao", "APARTAMENTO"),
                    Guias().Where(g => g[1] == b[1] && g[13] == "PAGA").Select(g => E("Guias", E("NumeroGuia", g[2]), E("DataEvento", g[4]),
                        E("Codigo", g[6]), E("Descricao", g[7]), E("Tipo", g[3]), E("Prestador", Prestador(g[0])?[2]), E("Valor", g[9])))))));
        }

        static XElement FinanceiroPagar(XElement p)
        {
            var prestador = Prestador(V(p, "CodigoPrestadorNaOperadora"));
            if (prestador == null)
                return Resposta("RespostaFinanceiroHolerite", p, E("respostaFinanceiro", Erro("1203", "Código prestador inválido")));
            var pagamento = Mes(V(p, "MesAnoPagamento")).AddDays(19);
            return Resposta("RespostaFinanceiroHolerite", p, E("respostaFinanceiro", E("DadosPrestador",
                E("CodigoPrestadorNaOperadora", prestador[0]), E("NomePrestador", prestador[2]), E("MesAnoPagamento", V(p, "MesAnoPagamento")),
                E("Titulos", E("NumeroTitulo", TituloPrestador(pagamento, prestador[0])), E("DataPagamento", Data(pagamento)),
                    E("Valor", Valor(Holerite(prestador, pagamento).Liquido))))));
        }

        static XElement HoleriteDetalhado(XElement p)
        {
            var prestador = Prestador(V(p, "codigoPrestadorNaOperadora"));
            if (prestador == null)
                return new XElement("holeriteRetornoDetalheWS", E("mensagemErro", "1203 - Código prestador inválido"));
            var pagamento = DateTime.ParseExact(V(p, "DataPagamento"), "yyyy-MM-dd", Inv);
            if (V(p, "NumeroTitulo") != TituloPrestador(pagamento, prestador[0]))
                return new XElement("holeriteRetornoDetalheWS", E("mensagemErro", "1307 - Título não encontrado: " + V(p, "NumeroTitulo")));
            var h = Holerite(prestador, pagamento);
            var pessoa = prestador[1].Length == 11;
            return new XElement("holeriteRetornoDetalheWS",
                E("holerite", E("cnpjCpf", prestador[1]), E("banco", prestador[3]), E("agencia", prestador[4]), E("conta", prestador[5]),
                    E("dataPagamento", Data(pagamento)),
                    E("dadosProducao", h.Guias.Select(g => E("guias", E("numeroGuia", g[2]), E("carteiraBeneficiario", g[1]),
                        E("nomeBeneficiario", Beneficiario(g[1], null)?[3]), E("tipoGuia", g[3]),
                        E("servicos", E("dataServico", g[4]), E("codigo", g[6]), E("descricao", g[7]), E("quantidade", g[8]),
                            E("totalCobrado", g[9]), E("totalGlosado", g[10]), E("totalCredito", "0.00"), E("totalLiberado", Valor(Dec(g[9]) - Dec(g[10]))),
                            g[11] == "" ? null : E("glosas", E("codigoGlosa", g[11]), E("descricaoGlosa", g[12])))))),
                    E("dadosImpostos", E("descricao", pessoa ? "INSS" : "IRRF"), E("base", Valor(h.Producao)), E("valor", Valor(h.Imposto))),
                    E("dadosTotais", E("descricao", "PRODUCAO"), E("valor", Valor(h.Producao))),
                    E("dadosTotais", E("descricao", "IMPOSTOS"), E("valor", Valor(h.Imposto))),
                    E("dadosTotais", E("descricao", "LIQUIDO"), E("valor", Valor(h.Liquido))),
                    E("dadosProtocolos", E("nroProtocolo", "9" + pagamento.ToString("yyyyMM") + prestador[0].Substring(1).PadLeft(5, '0')),
                        E("nroLote", pagamento.ToString("yyyyMM")), E("dataRecebimento", Data(pagamento.AddDays(-19))), E("dataPagamento", Data(pagamento)),
                        E("valorApresentado", Valor(h.Guias.Sum(g => Dec(g[9])))), E("valorGlosado", Valor(h.Guias.Sum(g => Dec(g[10])))),
                        E("valorCredito", "0.00"), E("valorLiberado", Valor(h.Producao)))),
                pessoa ? E("retencao", E("prestador", E("nomePrestador", prestador[2]), E("cnpjCpf", prestador[1]), E("inscricaoInss", prestador[6])),
                    E("dadosRetencao", E("dataInforme", Data(pagamento)), E("valorRemuneracao", Valor(h.Producao)), E("valorRetencao", Valor(h.Imposto)))) : null);
        }

        static XElement CancelaLote(XElement p) =>
            new XElement("RespostaCancelaLoteWS", E("RetornoCancelaLote", E("numeroLote", V(p, "numeroLote")), ErrosLote(p)));

        static XElement StatusLote(XElement p)
        {
            var erros = ErrosLote(p);
            var lote = V(p, "numeroLote")?.PadLeft(11, '0');
            return new XElement("RespostaStatusLote", E("numeroLote", V(p, "numeroLote")),
                erros == null ? E("numeroProtocolo", "9" + lote.Substring(lote.Length - 11)) : null, erros);
        }

        static XElement ErrosLote(XElement p)
        {
            var motivos = new List<XElement>();
            if (Prestador(V(p, "codigoPrestadorNaOperadora")) == null)
                motivos.Add(E("motivoGlosa", E("codigoGlosa", "1203"), E("descricaoGlosa", "Código prestador inválido")));
            if (V(p, "numeroLote") == null)
                motivos.Add(E("motivoGlosa", E("codigoGlosa", "5001"), E("descricaoGlosa", "Número do lote não informado")));
            return motivos.Count == 0 ? null : E("erros", motivos);
        }

        /// <summary>The provider's paid guides served before the payment date, less what was denied, and its tax.</summary>
        static (List<string[]> Guias, decimal Producao, decimal Imposto, decimal Liquido) Holerite(string[] prestador, DateTime pagamento)
        {
            var guias = Guias().Where(g => g[0] == prestador[0] && g[13] == "PAGA" && DateTime.Parse(g[4], Inv) < pagamento).ToList();
            var producao = guias.Sum(g => Dec(g[9]) - Dec(g[10]));
            var imposto = Math.Round(producao * (prestador[1].Length == 11 ? 0.11m : 0.015m), 2);
            return (guias, producao, imposto, producao - imposto);
        }

        static XElement Resposta(string raiz, XElement pedido, params object[] conteudo) =>
            new XElement(raiz, pedido.Elements().FirstOrDefault(e => e.Name.LocalName == "Cabecalho") is XElement c ? Sem(c) : null, conteudo);

        static XElement Sem(XElement e) => new XElement(e.Name.LocalName, e.Elements().Select(Sem), e.HasElements ? null : e.Value);

        static XElement Erro(string codigo, string descricao) => E("Erro", E("Codigo", codigo), E("Descricao", descricao));

        static XElement E(string nome, params object[] conteudo) => new XElement(nome, conteudo);

        static string V(XElement e, string nome)
        {
            var valor = e.Descendants().FirstOrDefault(d => d.Name.LocalName == nome)?.Value.Trim();
            return string.IsNullOrEmpty(valor) ? null : valor;
        }

        static string Data(DateTime d) => d.ToString("yyyy-MM-dd", Inv);

        static string Valor(decimal v) => v.ToString("0.00", Inv);

        static decimal Dec(string v) => string.IsNullOrEmpty(v) ? 0m : decimal.Parse(v, Inv);

        static string Titulo(DateTime vencimento, string codigo) =>
            vencimento.ToString("yyyyMM") + (codigo.Length > 6 ? codigo.Substring(codigo.Length - 6) : codigo);

        static string TituloPrestador(DateTime pagamento, string codigo) => "P" + pagamento.ToString("yyyyMM") + codigo;

        /// <summary>The first day of a month written MM/yyyy, MMyyyy, yyyyMM or yyyy-MM.</summary>
        static DateTime Mes(string texto)
        {
            var d = new string((texto ?? "").Where(char.IsDigit).ToArray());
            if (d.Length != 6) throw new ArgumentException("MesAnoPagamento inválido: " + texto);
            return int.Parse(d.Substring(0, 4), Inv) > 1900
                ? new DateTime(int.Parse(d.Substring(0, 4), Inv), int.Parse(d.Substring(4), Inv), 1)
                : new DateTime(int.Parse(d.Substring(2), Inv), int.Parse(d.Substring(0, 2), Inv), 1);
        }

        static decimal Mensalidade(string[] b)
        {
            var nascimento = DateTime.ParseExact(b[4], "yyyy-MM-dd", Inv);
            var idade = DateTime.Today.Year - nascimento.Year - (nascimento.AddYears(DateTime.Today.Year - nascimento.Year) > DateTime.Today ? 1 : 0);
            return idade <= 18 ? 150m : idade <= 38 ? 250m : idade <= 58 ? 400m : 700m;
        }

        static string[] Beneficiario(string cartao, string cpf) => RespostaPtu.Beneficiario(cartao, cpf);

        static IEnumerable<string[]> DaEmpresa(string[] empresa) => Beneficiarios().Where(b => b[0] == empresa[3]);

        static string[] Empresa(string cnpj, string codigo) =>
            Empresas().FirstOrDefault(e => (cnpj != null && e[1] == new string(cnpj.Where(char.IsDigit).ToArray())) || (codigo != null && e[0] == codigo));

        static string[] Prestador(string codigo) => Arquivo("PrestadoresIntegracao.csv").FirstOrDefault(p => p[0] == codigo);

        static IEnumerable<string[]> Beneficiarios() => RespostaPtu.Beneficiarios();

        static IEnumerable<string[]> Empresas() => Arquivo("Empresas.csv");

        static IEnumerable<string[]> Guias() => Arquivo("Guias.csv");

        static IEnumerable<string[]> Arquivo(string nome) => RespostaPtu.Linhas(nome);
    }
}
