/*
 * Domain service for contracting companies (EmpresaContratante). It finds companies by CNPJ or by
 * user role and fronts the integration, TISS and PDF services for tax statements, billing
 * statements and bank slips. Most operations resolve the agreement through
 * RetornaConvenioDaldaren, call an integration service, and pass the result to the PDF service,
 * which returns the bytes through an out parameter. Failures surface through Mensagens:
 * integration errors replace this service's collection with the callee's, while PDF errors are
 * appended to it. The PDF methods chain the query methods, so a failed query ends the PDF call
 * early.
 */
using Pelnerex.Dratarel.Integracao.ViewModels.Integracao.Boleto;
using Pelnerex.Dratarel.Integracao.ViewModels.Integracao.Empresa;
using Pelnerex.Dratarel.Integracao.ViewModels.Integracao.Ir;
using Pelnerex.LorlaTec.Dominio.Entidades;
using Pelnerex.LorlaTec.Dominio.Integracao;
using Pelnerex.LorlaTec.Dominio.Pdf;
using Fenbetec.Auth.Dominio.ViewModels;
using Fenbetec.Dominio.Extensoes;
using Fenbetec.Dominio.Repositorios;
using Fenbetec.Dominio.Servicos;
using Fenbetec.Dominio.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Pelnerex.LorlaTec.Dominio.Servicos
{
    public class ServicoEmpresaContratante : ServicoCrud<EmpresaContratante>
    {
        #region DataMembers...

        /// <summary>
        /// Collaborators injected through the constructor; each integration and PDF call reads its
        /// own Mensagens afterwards to report failures.
        /// </summary>
        private readonly IServicoIntegracao _servicoIntegracao;
        private readonly IServicoIntegracaoTiss _servicoIntegracaoTiss;
        private readonly ServicoConvenio _servicoConvenio;
        private readonly ServicoUsuarioMed _servicoUsuarioMed;
        private readonly ServicoUsuarioEmpresaContratante _servicoUsuarioEmpresaContratante;
        private readonly IServicoPdf _servicoPdf;

        #endregion


        #region Construtores...

        public ServicoEmpresaContratante(
            IRepositorioHelper repositorioHelper,
            IServicoIntegracao servicoIntegracao,
            IServicoIntegracaoTiss servicoIntegracaoTiss,
            ServicoConvenio servicoConvenio,
            ServicoUsuarioMed servicoUsuarioMed,
            ServicoUsuarioEmpresaContratante servicoUsuarioEmpresaContratante,
            IServicoPdf servicoPdf) : base(repositorioHelper)
        {
            _servicoIntegracao = servicoIntegracao;
            _servicoIntegracaoTiss = servicoIntegracaoTiss;
            _servicoConvenio = servicoConvenio;
            _servicoUsuarioMed = servicoUsuarioMed;
            _servicoUsuarioEmpresaContratante = servicoUsuarioEmpresaContratante;
            _servicoPdf = servicoPdf;
        }

        #endregion

        #region Metodos...

        /// <summary>
        /// Strips the mask from the CNPJ before comparing, so a formatted and a digits-only CNPJ
        /// find the same company; a blank result skips the query and returns null.
        /// </summary>
        public EmpresaContratante Retorna(string empresaCnpj)
        {
            empresaCnpj = empresaCnpj.RemoveMascara();

            if (!string.IsNullOrWhiteSpace(empresaCnpj))
            {
                return Consulta(
                    x => x.Cnpj == empresaCnpj)
                .FirstOrDefault();
            }
            return null;
        }

        #region Integração

        #region IR

        /// <summary>
        /// Passes null as the second argument of the integration call; when that service reports
        /// messages, this service's Mensagens is replaced by them, but the response is still
        /// returned.
        /// </summary>
        public RespostaIR ConsultaDemonstrativoIrWs(DateTime anoCalendario, string cnpj, Convenio convenio)
        {
            RespostaIR resposta = _servicoIntegracao.ConsultaDemonstrativoIr(anoCalendario, null, cnpj, convenio);

            if (_servicoIntegracao.Mensagens.Any())
            {
                Mensagens = _servicoIntegracao.Mensagens;
            }
            return resposta;
        }

        #endregion

        #region Empresa

        /// <summary>
        /// Picks the visible companies from the role of the UsuarioMed linked to usuarioId.
        /// </summary>
        public List<EmpresaContratante> ConsultaPorTipoUsuario(long usuarioId)
        {
            UsuarioMed usuarioMed = _servicoUsuarioMed
                .Consulta(x => x.UsuarioId == usuarioId)
                .FirstOrDefault();

            // A user with no UsuarioMed record is treated as "Administrador" and so falls into the
            // all-companies branch.
            if (usuarioMed == null)
            {
                usuarioMed = new UsuarioMed();
                usuarioMed.Tipo = "Administrador";
            }

            switch (usuarioMed.Tipo)
            {
                case "Administrador":
                case "UsuarioOperadora":
                    // Administrators and operator users get every company, through the Consulta
                    // overload that takes RazaoSocial.
                    return Consulta(x => x.RazaoSocial).ToList();

                case "UsuarioEmpresa":
                    // Company users see only the companies linked to their UsuarioMed Id, ordered
                    // by RazaoSocial.
                    var empresasContratantes = _servicoUsuarioEmpresaContratante
                        .Consulta(x => x.UsuarioEmpresa.Id == usuarioMed.Id)
                        .Select(x => x.EmpresaContratante)
                        .OrderBy(x => x.RazaoSocial);
                    return empresasContratantes.ToList();


                // Any other Tipo value gets an empty list, not an error.
                default:
                    return new List<EmpresaContratante>();
            }
        }


        #endregion

        #region Financeiro

        /// <summary>
        /// On failure the TISS service's Mensagens replaces this service's and false is returned;
        /// on success xml holds the statement returned by the TISS call.
        /// </summary>
        public bool SolicitacaoDemonstrativoCobranca(string codigoContratante, string numeroTitulo, out string xml)
        {
            xml = string.Empty;
            Convenio convenio = _servicoConvenio.RetornaConvenioDaldaren();

            if (!_servicoIntegracaoTiss.SolicitacaoDemonstrativoCobranca(convenio, codigoContratante, numeroTitulo, out xml))
            {
                Mensagens = _servicoIntegracaoTiss.Mensagens;
                return false;
            }
            return true;
        }

        /// <summary>
        /// The company is looked up by id first; a missing company yields a plain message and false
        /// without calling the integration.
        /// </summary>
        public bool FinanceiroCobranca(long empresaContratanteId, string anoMesPagamento, out RespostaFinanceiro respostaFinanceiro)
        {
            respostaFinanceiro = null;
            EmpresaContratante empresaContratante = Retorna(empresaContratanteId);

            if (empresaContratante == null)
            {
                Mensagens.Add("Empresa Contratante não encontrada!");
                return false;
            }

            Convenio convenio = _servicoConvenio.RetornaConvenioDaldaren();

            // respostaFinanceiro is filled by the integration call; on failure its Mensagens
            // replaces this service's collection.
            if (!_servicoIntegracao.FinanceiroCobranca(empresaContratante, convenio, anoMesPagamento, out respostaFinanceiro))
            {
                Mensagens = _servicoIntegracao.Mensagens;
                return false;
            }
            return true;
        }

        #endregion

        #endregion

        #region Pdf

        /// <summary>
        /// Requests the statement XML and renders it to PDF; on any failure pdfByteArray stays null
        /// and the reason is in Mensagens.
        /// </summary>
        public bool DemonstrativoCobrancaPdf(string codigoContratante, string numeroTitulo, out byte[] pdfByteArray)
        {
            pdfByteArray = null;

            // A failed request has already copied the TISS messages, so this just returns false.
            if (!SolicitacaoDemonstrativoCobranca(codigoContratante, numeroTitulo, out string xml))
            {
                return false;
            }

            try
            {
                Convenio convenio = _servicoConvenio.RetornaConvenioDaldaren();
                // The XML is deserialized here, and the "as" cast hands null to the PDF service
                // when Item is not a DadosCobranca.
                RespostaDemonstrativoCobranca respostaDemonstrativoCobranca = xml.XmlToObject<RespostaDemonstrativoCobranca>();

                pdfByteArray = _servicoPdf
                    .GerarDemonstrativoCobrancaPdf(
                        respostaDemonstrativoCobranca.Item as DadosCobranca,
                        convenio);


                return true;
            }
            catch (Exception e)
            {
                Mensagens.Add(e, System.Net.HttpStatusCode.InternalServerError);
                return false;
            }
        }

        /// <summary>
        /// Builds the income tax statement PDF for the company linked to the authenticated user.
        /// </summary>
        public bool GerarDemonstrativoIrPdf(string anoCalendario, Token auth, out byte[] pdfByteArray)
        {
            pdfByteArray = null;

            #region Paramentros

            // Double quotes are removed before parsing, so a JSON-quoted value such as
            // "\"<date>\"" parses like the bare value.
            DateTime anoCalend = DateTime.Parse(anoCalendario.Replace("\"", string.Empty));
            Convenio convenio = _servicoConvenio.RetornaConvenioDaldaren();
            UsuarioEmpresaContratante usuarioEmpresaContratante = _servicoUsuarioEmpresaContratante.Consulta(x => x.UsuarioEmpresa.UsuarioId == auth.UsuarioId).FirstOrDefault();

            #endregion

            string exceptionMessage = null;
            // A user without a company link does not abort: the PDF service receives a null link
            // and response plus this message.
            if (usuarioEmpresaContratante == null)
            {
                exceptionMessage = "CONTRATANTE NÃO ENCONTRADO!";
            }


            // The web service is queried only when a company link exists; its messages, if any,
            // replace this service's.
            RespostaIR respostaIR = usuarioEmpresaContratante == null
                ? null
                : ConsultaDemonstrativoIrWs(anoCalend, usuarioEmpresaContratante.EmpresaContratante.Cnpj, convenio);

            bool resultado = _servicoPdf.GerarDemonstrativoIrPdf(
                anoCalend,
                convenio,
                usuarioEmpresaContratante,
                respostaIR,
                exceptionMessage,
                out pdfByteArray);

            // Only on failure are the PDF service's messages appended to Mensagens.
            if (!resultado)
            {
                Mensagens.AddRange(_servicoPdf.Mensagens);
            }

            return resultado;
        }

        #endregion


        #region Boleto

        /// <summary>
        /// Lists open bank slips by the CNPJ of the user's linked company; an unlinked user gets a
        /// status 500 message and an empty list, not null.
        /// </summary>
        public IList<BoletoAberto> ConsultaBoletosAbertos(long usuarioId)
        {
            UsuarioEmpresaContratante usuarioEmpresaContratante = _servicoUsuarioEmpresaContratante.Consulta(x => x.UsuarioEmpresa.UsuarioId == usuarioId).FirstOrDefault();

            if (usuarioEmpresaContratante == null)
            {
                Mensagens.Add(new Exception("Usuário Inválido!"), System.Net.HttpStatusCode.InternalServerError);
                return new List<BoletoAberto>();
            }

            Convenio convenio = _servicoConvenio.RetornaConvenioDaldaren();

            // The first and third arguments are passed as null, so the query is made by CNPJ and
            // agreement.
            return _servicoIntegracao.ConsultaBoletosAbertos(null, usuarioEmpresaContratante.EmpresaContratante.Cnpj, null, convenio);
        }

        /// <summary>
        /// Returns whatever the integration returns, possibly null; any messages it reports replace
        /// this service's.
        /// </summary>
        public Boleto ConsultaDadosImpressaoBoleto(
            Convenio convenio,
            string numeroTitulo,
            string codigoPessoa,
            string dataVencimento)
        {
            Boleto boleto = _servicoIntegracao.ConsultaDadosImpressaoBoleto(
                convenio,
                numeroTitulo,
                codigoPessoa,
                dataVencimento);

            if (_servicoIntegracao.Mensagens.Any())
            {
                Mensagens = _servicoIntegracao.Mensagens;
            }

            return boleto;
        }

        /// <summary>
        /// Fetches the slip data, checks a requested due date, splits the slip messages by where
        /// they print, and renders the PDF.
        /// </summary>
        public bool GerarBoletoPdf(
            string numeroTitulo,
            string codigoNaOperadora,
            string dataVencimento,
            out byte[] pdfByteArray)
        {
            pdfByteArray = null;

            Convenio convenio = _servicoConvenio.RetornaConvenioDaldaren();
            Boleto boleto = ConsultaDadosImpressaoBoleto(convenio, numeroTitulo, codigoNaOperadora, dataVencimento);

            // A null slip adds a message on top of any integration messages already copied.
            if (boleto == null)
            {
                Mensagens.Add("Não foi possível obter dados do boleto!");
                return false;
            }

            DadosBoleto dadosBoleto = boleto.DadosBoleto;

            // The dates are compared as strings, so only a value textually identical to the
            // original skips the recalculation checks.
            if (dataVencimento != dadosBoleto.DataVencimentoOriginal)
            {
                // A slip whose DadosBoleto.PodeRecalculaVencimento returns false accepts no due
                // date other than the original.
                if (!dadosBoleto.PodeRecalculaVencimento())
                {
                    Mensagens.Add("Data de Vencimento Inválida!");
                    return false;
                }

                DateTime dateNewVecimento = DateTime.Parse(dataVencimento.Replace("\"", string.Empty));
                DateTime dateOldVecimento = DateTime.Parse(dadosBoleto.DataVencimentoOriginal.Replace("\"", string.Empty));

                // The window runs from the original date through QuantidadeDias days later, both
                // ends inclusive: with QuantidadeDias 5 and an original on day 10, days 10 to 15
                // pass, while day 9 or day 16 is rejected.
                DateTime dateVencimentoMax = dateOldVecimento.AddDays(Convert.ToDouble(dadosBoleto.QuantidadeDias));

                if (dateNewVecimento < dateOldVecimento || dateNewVecimento > dateVencimentoMax)
                {
                    Mensagens.Add("Data de Vencimento Inválida!");
                    return false;
                }
            }

            DadosCedente dadosCedente = boleto.DadosCedente;
            DadosSacado dadosSacado = boleto.DadosSacado;

            // Only messages whose LocalBoleto is "pagador" or "compensacao", in any letter case,
            // reach the PDF; other locations are dropped.
            IEnumerable<MensagensBoleto> mensagensPagador = boleto.MensagensBoleto?.Where(x => x.LocalBoleto.ToLower() == "pagador");

            IEnumerable<MensagensBoleto> mensagensCompensacao = boleto.MensagensBoleto?.Where(x => x.LocalBoleto.ToLower() == "compensacao");

            // A null MensagensBoleto gives two empty lists, so the PDF service always receives
            // list instances.
            bool resultado = _servicoPdf.GerarBoletoPdf(
                convenio,
                dadosCedente,
                dadosSacado,
                boleto.DadosBoleto,
                new List<MensagensBoleto>(mensagensPagador ?? Enumerable.Empty<MensagensBoleto>()),
                new List<MensagensBoleto>(mensagensCompensacao ?? Enumerable.Empty<MensagensBoleto>()),
                out pdfByteArray);


            if (!resultado)
            {
                Mensagens.AddRange(_servicoPdf.Mensagens);
            }
            return resultado;
        }

        #endregion

        #endregion

    }
}
