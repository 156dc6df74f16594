/*
 * Looks up the link between a contracted provider and an insurer, and passes financial-statement,
 * payment-statement, INSS-withholding and TISS return-statement requests to the integration
 * services. After each such call it takes over their Mensagens when any are present. The PDF
 * methods chain these steps: they resolve the link for the insurer that
 * Convenio.RetornaIdConvenioDaldaren picks, fetch the payment statement where needed, stop on
 * messages, and hand the data to the PDF service, which fills the out byte array. Failures found
 * here come back as null or false with a message, so callers must read Mensagens after each call.
 */
using Pelnerex.Dratarel.Integracao.ViewModels.Integracao.Prestador.Holerite;
using Pelnerex.LorlaTec.Dominio.Entidades;
using Pelnerex.LorlaTec.Dominio.Integracao;
using Pelnerex.LorlaTec.Dominio.Pdf;
using Fenbetec.Dominio.Extensoes;
using Fenbetec.Dominio.Repositorios;
using Fenbetec.Dominio.Servicos;
using Fenbetec.Dominio.ViewModels;
using System;
using System.Linq;
using System.Net;

namespace Pelnerex.LorlaTec.Dominio.Servicos
{
    public class ServicoContratadoConvenio : ServicoCrud<ContratadoConvenio>
    {
        /// <summary>
        /// Serves the financial, payment and INSS calls; its Mensagens are checked right after each
        /// one.
        /// </summary>
        private readonly IServicoIntegracao _servicoIntegracao;
        /// <summary>
        /// Used only for the TISS return-statement requests.
        /// </summary>
        private readonly IServicoIntegracaoTiss _servicoIntegracaoTiss;
        /// <summary>
        /// Builds the PDFs and fills the out byte array; its Mensagens are read only when it
        /// reports failure.
        /// </summary>
        private readonly IServicoPdf _servicoPdf;

        public ServicoContratadoConvenio(IRepositorioHelper repositorioHelper, IServicoIntegracao servicoIntegracao, IServicoIntegracaoTiss servicoIntegracaoTiss, IServicoPdf servicoPdf) : base(repositorioHelper)
        {
            _servicoIntegracao = servicoIntegracao;
            _servicoIntegracaoTiss = servicoIntegracaoTiss;
            _servicoPdf = servicoPdf;
        }

        public ContratadoConvenio RetornaContratadoConvenioDaldaren(long contratadoId)
        {
            // Shortcut for the insurer whose Id Convenio.RetornaIdConvenioDaldaren returns; the PDF
            // and TISS methods below use only this one.
            return RetornaContratadoConvenio(contratadoId, Convenio.RetornaIdConvenioDaldaren());
        }

        public ContratadoConvenio RetornaContratadoConvenio(long contratadoId, long convenioId)
        {
            // Consulta's result is null-checked before FirstOrDefault; when several rows match the
            // same pair, the first one returned wins.
            var retorno = Consulta(x => x.Contratado.Id == contratadoId && x.Convenio.Id == convenioId);

            if (retorno == null)
                return null;

            return retorno.FirstOrDefault();
        }

        public ContratadoConvenio Retorna(string codigoNaOperadora, long convenioId)
        {
            // Matches the operator-side code exactly together with the insurer, and gives null
            // when nothing matches.
            return Consulta(x => x.CodigoNaOperadora == codigoNaOperadora && x.Convenio.Id == convenioId).FirstOrDefault();
        }

        public DadosPrestador ExtratoFinanceiro(ContratadoConvenio contratadoConvenio, string anoMesPagamento)
        {
            // Only a non-empty message list is taken over, so messages already held here are kept
            // after a call that reports nothing.
            var dadosPrestador = _servicoIntegracao.ExtratoFinanceiro(contratadoConvenio, anoMesPagamento);
            if (_servicoIntegracao.Mensagens.Any())
                Mensagens = _servicoIntegracao.Mensagens;
            return dadosPrestador;
        }

        public ct_holerite ExtratoPagamento(ContratadoConvenio contratadoConvenio, string dataPagamento, string numeroTitulo)
        {
            var retorno = _servicoIntegracao.ExtratoPagamento(contratadoConvenio, dataPagamento, numeroTitulo);
            if (_servicoIntegracao.Mensagens.Any())
                Mensagens = _servicoIntegracao.Mensagens;
            return retorno;
        }

        public string SolicitacaoDemonstrativoRetorno(ContratadoConvenio contratadoConvenio, DateTime dataPagamento)
        {
            var retorno = _servicoIntegracaoTiss.SolicitacaoDemonstrativoRetorno(contratadoConvenio, dataPagamento);
            if (_servicoIntegracaoTiss.Mensagens.Any())
                Mensagens = _servicoIntegracaoTiss.Mensagens;
            return retorno;
        }

        public string SolicitacaoDemonstrativoRetorno(long contratadoId, string numeroTitulo)
        {
            // The link is sought only for that one insurer; a missing link is reported with status
            // InternalServerError and a null result.
            var contratadoConvenio = RetornaContratadoConvenioDaldaren(contratadoId);
            if (contratadoConvenio == null)
            {
                Mensagens.Add(new Exception("Contratado não encontrado!"), HttpStatusCode.InternalServerError);
                return null;
            }

            var retorno = _servicoIntegracaoTiss.SolicitacaoDemonstrativoRetorno(contratadoConvenio, numeroTitulo);
            if (_servicoIntegracaoTiss.Mensagens.Any())
                Mensagens = _servicoIntegracaoTiss.Mensagens;
            return retorno;
        }

        public holeriteRetornoDetalheWS ComprovanteRetencaoInss(ContratadoConvenio contratadoConvenio, string dataPagamento, string numeroTitulo)
        {
            var retorno = _servicoIntegracao.ComprovanteRetencaoInss(contratadoConvenio, dataPagamento, numeroTitulo);
            if (_servicoIntegracao.Mensagens.Any())
                Mensagens = _servicoIntegracao.Mensagens;
            return retorno;
        }

        public bool ContratadoTemConvenio(long contratadoId, long convenioId)
        {
            // A link that exists but has a blank code counts as no link, and a missing link
            // reaches the same false through the null-conditional.
            if (string.IsNullOrWhiteSpace(RetornaContratadoConvenio(contratadoId, convenioId)?.CodigoNaOperadora))
                return false;
            return true;
        }

        public bool GerarExtratoPagamentoPdf(long contratadoId, string dataPagamento, string numeroTitulo, bool detalhado, out byte[] pdfByteArray)
        {
            pdfByteArray = null;

            var contratadoConvenio = RetornaContratadoConvenioDaldaren(contratadoId);
            if (contratadoConvenio == null)
            {
                Mensagens.Add("Contratado não encontrado!");
                return false;
            }

            // ExtratoPagamento has already copied the integration messages; this second check
            // turns them into a false return before any PDF is built.
            var extratoPagto = ExtratoPagamento(contratadoConvenio, dataPagamento, numeroTitulo);
            if (_servicoIntegracao.Mensagens.Any())
            {
                Mensagens = _servicoIntegracao.Mensagens;
                return false;
            }

            return _servicoPdf.GerarExtratoPagamentoPdf(contratadoConvenio, extratoPagto, detalhado, out pdfByteArray);
        }

        public bool GerarAnalisePagamentoPdf(long contratadoId, string dataPagamento, string numeroTitulo, out byte[] pdfByteArray)
        {
            pdfByteArray = null;

            var contratadoConvenio = RetornaContratadoConvenioDaldaren(contratadoId);
            if (contratadoConvenio == null)
            {
                Mensagens.Add("Contratado não encontrado!");
                return false;
            }

            var extratoPagto = ExtratoPagamento(contratadoConvenio, dataPagamento, numeroTitulo);
            // This check reads this service's own Mensagens, so any message already held here, not
            // only one from ExtratoPagamento, stops the PDF.
            if (Mensagens.Any())
                return false;

            var sucesso = _servicoPdf.GerarAnalisePagamentoPdf(contratadoConvenio, extratoPagto, out pdfByteArray);
            // On failure the PDF service's messages are appended to the existing ones rather than
            // replacing them.
            if (!sucesso)
                Mensagens.AddRange(_servicoPdf.Mensagens);

            return sucesso;
        }

        public bool GerarComprovanteRetencoesPdf(long contratadoId, Convenio convenio, holeriteRetornoDetalheWS holerite, out byte[] pdfByteArray)
        {
            pdfByteArray = null;

            // The link is looked up only to confirm that it exists; the PDF itself is built from
            // the given convenio and holerite.
            var contratadoConvenio = RetornaContratadoConvenioDaldaren(contratadoId);
            if (contratadoConvenio == null)
            {
                Mensagens.Add("Contratado não encontrado!");
                return false;
            }

            var sucesso = _servicoPdf.GerarComprovanteRetencoesPdf(convenio, holerite, out pdfByteArray);
            if (!sucesso)
                Mensagens.AddRange(_servicoPdf.Mensagens);

            return sucesso;
        }
    }
}
