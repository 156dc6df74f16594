/*
 * Flattens one TISS guide into a fixed set of fields, which CsvHelper.ToCsv writes as one line in
 * declaration order, so moving a property moves its column. Each constructor fills only the fields
 * its guide carries and leaves the rest null, which ToCsv writes as empty. A missing nested part
 * also yields null through the ?. chains. Only the first cancelled guide and the first requested
 * procedure are kept.
 */
namespace Pelnerex.Ans.Tiss.WebService.Integration.Entities
{
    using System.Linq;
    using Pelnerex.Ans.Tiss.Domain.Model.Entities.V30500;

    // The request record of a guide cancellation or of an SP/SADT authorisation request: one CSV line
    // (CsvHelper.ToCsv), fields in the order declared here (README: the file exchange of TISS 3.05.00).
    public class RequisicaoSpSadt
    {
        /// <summary>
        /// Lets a subclass fill every field itself.
        /// </summary>
        protected RequisicaoSpSadt()
        {
        }

        public RequisicaoSpSadt(ct_guiaCancelamento guiaCancelamento)
        {
            var guia = guiaCancelamento.guiasCancelamento?.FirstOrDefault();
            TipoRegistro = "CANCELAMENTO";
            CodigoPrestador = guiaCancelamento.dadosPrestador?.Item;
            NumeroGuiaPrestador = guia?.numeroGuiaPrestador;
            NumeroGuiaOperadora = guia?.numeroGuiaOperadora;
        }

        public RequisicaoSpSadt(ctm_spsadtSolicitacaoGuia solicitacao)
        {
            var solicitado = solicitacao.procedimentosSolicitados?.FirstOrDefault();
            TipoRegistro = "SPSADT";
            CodigoPrestador = solicitacao.dadosSolicitante?.contratadoSolicitante?.Item;
            NumeroGuiaPrestador = solicitacao.cabecalhoSolicitacao?.numeroGuiaPrestador;
            NumeroCarteira = solicitacao.dadosBeneficiario?.numeroCarteira;
            CodigoTabela = solicitado?.procedimento?.codigoTabela;
            CodigoProcedimento = solicitado?.procedimento?.codigoProcedimento;
            // The quantity is copied as given, and it is null when no procedure was requested.
            Quantidade = solicitado?.quantidadeSolicitada;
        }

        public string TipoRegistro { get; protected set; }

        public string CodigoPrestador { get; protected set; }

        public string NumeroGuiaPrestador { get; protected set; }

        public string NumeroGuiaOperadora { get; protected set; }

        public string NumeroCarteira { get; protected set; }

        /// <summary>
        /// ToCsv writes this schema enum as its XmlEnum name, not as the C# member name.
        /// </summary>
        public dm_tabela? CodigoTabela { get; protected set; }

        public string CodigoProcedimento { get; protected set; }

        public string Quantidade { get; protected set; }
    }
}
