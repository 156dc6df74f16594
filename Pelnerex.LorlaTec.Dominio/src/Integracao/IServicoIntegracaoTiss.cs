/*
 * Contract for TISS guide operations: consultation, SP/SADT and hospitalization guides are
 * requested, checked, cancelled or batched through void methods taking the guide entity and
 * usuarioLogin, while view-model methods return bool with an out result. Mensagens, a settable
 * Retorno list, sits on the same object.
 */
using Pelnerex.LorlaTec.Dominio.Entidades;
using Pelnerex.LorlaTec.Dominio.ViewModels.Tiss.WS;
using Fenbetec.Dominio.ViewModels;
using System;
using System.Collections.Generic;

namespace Pelnerex.LorlaTec.Dominio.Integracao
{
    public interface IServicoIntegracaoTiss
    {
        List<Retorno> Mensagens { get; set; }
        void PedidoElegibilidade(XmlElegibilidade xmlElegibilidade, ContratadoConvenio contratadoConvenio, string usuarioLogin);
        void SolicitacaoConsulta(GuiaConsulta guiaConsulta, string usuarioLogin);
        void StatusAutorizacaoGuiaConsula(GuiaConsulta guiaConsulta, string usuarioLogin);
        void CancelaGuiaConsulta(GuiaConsulta guiaConsulta, string usuarioLogin);
        void LoteGuiaConsulta(GuiaConsulta guiaConsulta, string usuarioLogin);
        void SolicitacaoGuiaSpSadt(GuiaSpSadt guiaSpSadt, ContratadoConvenio contratadoConvenioExecutante
            , string usuarioLogin);
        /// <summary>
        /// guiasSpSadt is a single GuiaSpSadt here, and LoteGuiaSpSadt is the member that takes a
        /// list; team data comes back through the out IList&lt;EquipeSadt&gt;.
        /// </summary>
        void SolicitacaoGuiaSpSadtLote(GuiaSpSadt guiasSpSadt, ContratadoConvenio contratadoConvenioExecutante,
            Profissional profissionalExecutante, string sequencialTransacao, string numeroLote, string usuarioLogin,
            out IList<EquipeSadt> equipesSadt);
        void StatusAutorizacaoGuiaSpSadt(GuiaSpSadt guiaSpSadt, string usuarioLogin);
        void LoteGuiaSpSadt(ContratadoConvenio contratadoConvenioExecutante,
                string sequencialTransacao, string numeroLote, IList<GuiaSpSadt> guiasSpSadt, string usuarioLogin);
        /// <summary>
        /// Unlike the other cancellations it also needs procedimentoSolicitadoId.
        /// </summary>
        void CancelaGuiaSpSadt(GuiaSpSadt guiaSpSadt, long procedimentoSolicitadoId, string usuarioLogin);
        /// <summary>
        /// Overloaded: this one picks by payment DateTime, the next by numeroTitulo string; both
        /// return string and take no usuarioLogin.
        /// </summary>
        string SolicitacaoDemonstrativoRetorno(ContratadoConvenio contratadoConvenio, DateTime dataPagamento);
        string SolicitacaoDemonstrativoRetorno(ContratadoConvenio contratadoConvenio, string numeroTitulo);
        void SolicitacaoGuiaInternacao(GuiaInternacao guiaInternacao, string usuarioLogin);
        void CancelaGuiaInternacao(GuiaInternacao guiaInternacao, string usuarioLogin);
        void StatusAutorizacaoGuiaInternacao(GuiaInternacao guiaInternacao, string usuarioLogin);
        /// <summary>
        /// First of four bool methods whose out parameter must be assigned on every normal return,
        /// whatever the bool.
        /// </summary>
        bool SolicitacaoProcedimento(SolicitacaoProcedimentoVm solicitacaoProcedimentoVm,
            out AutorizacaoProcedimentoVm atAutorizacaoProcedimento);
        bool SolicitacaoStatusAutorizacao(SolicitacaoStatusAutorizacaoVm solicitacaoStatusAutorizazacao,
          out SituacaoAutorizacaoVm situacaoAutorizacaoVm);
        bool CancelaGuia(CancelaGuiaVm cancelaGuia, out ReciboCancelaGuiaVm reciboCancelaGuiaVm);
        /// <summary>
        /// Hands the payload back as raw XML text in the out string rather than as a view model.
        /// </summary>
        bool SolicitacaoDemonstrativoCobranca(Convenio convenio, string codigoContratante, string numeroTitulo, out string xml);
        void SolicitacaoProrrogacaoGuiaInternacao(GuiaInternacao guiaInternacao, string usuarioLogin);
    }
}
