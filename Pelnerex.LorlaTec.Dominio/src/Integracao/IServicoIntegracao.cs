/*
 * Contract for an integration service covering beneficiary, billing, tax and provider-payment
 * queries plus plan cancellation; most calls take a Convenio, the provider ones a
 * ContratadoConvenio instead. Results come back three ways: a direct return value, a bool with an
 * out payload, or a void with an out status. Mensagens, a settable list of Retorno, sits on the
 * same object.
 */
using Pelnerex.Dratarel.Integracao.ObjetosValor;
using Pelnerex.Dratarel.Integracao.ViewModels.Integracao.Beneficiario.CancelamentoPlano;
using Pelnerex.Dratarel.Integracao.ViewModels.Integracao.Beneficiario.ProcedimentoSemExecucao;
using Pelnerex.Dratarel.Integracao.ViewModels.Integracao.Beneficiario.QuitacaoDebito;
using Pelnerex.Dratarel.Integracao.ViewModels.Integracao.Beneficiario.Utilizacao;
using Pelnerex.Dratarel.Integracao.ViewModels.Integracao.Boleto;
using Pelnerex.Dratarel.Integracao.ViewModels.Integracao.Empresa;
using Pelnerex.Dratarel.Integracao.ViewModels.Integracao.Ir;
using Pelnerex.Dratarel.Integracao.ViewModels.Integracao.Prestador.Holerite;
using Pelnerex.LorlaTec.Dominio.Entidades;
using Pelnerex.LorlaTec.Dominio.ObjetosValor;
using Fenbetec.Dominio.ViewModels;
using System;
using System.Collections.Generic;

namespace Pelnerex.LorlaTec.Dominio.Integracao
{
    public interface IServicoIntegracao
    {
        List<Retorno> Mensagens { get; set; }
        /// <summary>
        /// Takes neither Convenio nor ContratadoConvenio; being void, its outcome comes back
        /// through statusCancelamento, which every implementation must assign before returning
        /// normally.
        /// </summary>
        void RemoveLote(ProcedimentoExecutado procedimentoExecutado, string usuarioLogin, out StatusCancelamento statusCancelamento);
        RespostaUtilizacaoBeneficiario RetornaDadosUtilizacaoBeneficiario(string numeroCartao, Convenio convenio, int ano, bool somenteGuiasValoradas);
        RespostaUtilizacaoBeneficiario RetornaDadosCadastraisBeneficiario(string numeroCartao, Convenio convenio);
        IList<BoletoAberto> ConsultaBoletosAbertos(string numeroCartao, string cnpjContratante, string codigoNaOperadora, Convenio convenio);
        /// <summary>
        /// Dates here and in ExtratoFinanceiro, ExtratoPagamento, ComprovanteRetencaoInss and
        /// FinanceiroCobranca travel as strings, so their format is fixed by the implementation,
        /// unlike the DateTime in ConsultaDemonstrativoIr.
        /// </summary>
        Boleto ConsultaDadosImpressaoBoleto(Convenio convenio, string numeroTitulo, string codigoPessoa, string dataVencimento);
        RespostaIR ConsultaDemonstrativoIr(DateTime anoCalendario, string numeroCartao, string cnpjContratante, Convenio convenio);
        DadosPrestador ExtratoFinanceiro(ContratadoConvenio contratadoConvenio, string anoMesPagamento);
        ct_holerite ExtratoPagamento(ContratadoConvenio contratadoConvenio, string dataPagamentoString, string numeroTitulo);
        /// <summary>
        /// Returns object, so callers must know the concrete type and cast it.
        /// </summary>
        object PesquisaBeneficiario(TipoPesquisaBeneficiario tipoPesquiaBeneficiario, string filtro, Convenio convenio);
        bool SolicitacaoCancelamentoPlano(Convenio convenio, CancelamentoPlano cancelamentoPlano);
        holeriteRetornoDetalheWS ComprovanteRetencaoInss(ContratadoConvenio contratadoConvenio, string dataPagamentoString, string numeroTitulo);
        /// <summary>
        /// Same bool-plus-out shape as the next two: the out value must be assigned on every normal
        /// return, even when the result is false.
        /// </summary>
        bool FinanceiroCobranca(EmpresaContratante empresaContratante, Convenio convenio, string anoMesPagamento, out RespostaFinanceiro respostaFinanceiro);
        bool ConsultaQuitacaoDebito(Convenio convenio, string numeroCartao, int ano, out RespostaQuitacaoDebito respostaQuitacaoDebito);
        bool ConsultaProcedimentosSemExecucao(Convenio convenio, string numeroCartao, out RespostaProcedimentoSemExecucao respostaProcedimentoSemExecucao);
    }
}
