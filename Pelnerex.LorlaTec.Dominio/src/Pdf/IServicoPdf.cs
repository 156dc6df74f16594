using Pelnerex.Dratarel.Integracao.ViewModels.Integracao.Beneficiario.QuitacaoDebito;
using Pelnerex.Dratarel.Integracao.ViewModels.Integracao.Beneficiario.Utilizacao;
using Pelnerex.Dratarel.Integracao.ViewModels.Integracao.Boleto;
using Pelnerex.Dratarel.Integracao.ViewModels.Integracao.Empresa;
using Pelnerex.Dratarel.Integracao.ViewModels.Integracao.Ir;
using Pelnerex.Dratarel.Integracao.ViewModels.Integracao.Prestador.Holerite;
using Pelnerex.LorlaTec.Dominio.Entidades;
using Pelnerex.LorlaTec.Dominio.Entidades.View;
using Pelnerex.LorlaTec.Dominio.ViewModels;
using Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30301;
using System;
using System.Collections.Generic;

namespace Pelnerex.LorlaTec.Dominio.Pdf
{
    /// <summary>
    /// Interface do servico de pdf.
    /// </summary>
    public interface IServicoPdf
    {
        /// <summary>
        /// Lista de mensagens da excec‚o.
        /// </summary>
        List<Fenbetec.Dominio.ViewModels.Retorno> Mensagens { get; set; }

        /// <summary>
        /// M‚todo respons vel por gerar o pdf de protocolo do beneficiario.
        /// </summary>
        /// <param name="protocolo">Protocolo do beneficiario.</param>
        /// <param name="tipoSolicitanteProtocoloTraduzido">Tipo do solicitante traduzido.</param>
        /// <param name="pdfByteArray">Array de bytes de resposta do m‚todo.</param>
        /// <returns>True se algo se foi gerado.</returns>
        bool GerarProtocoloPdf(ProtocoloBeneficiarioView protocolo, string tipoSolicitanteProtocoloTraduzido, out byte[] pdfByteArray);

        /// <summary>
        /// M‚todo respons vel por gerar o pdf de comprovante de reten‡äes para o contratado.
        /// </summary>
        /// <param name="convenio">Entidade de convenio.</param>
        /// <param name="holerite">Entidade de holerite.</param>
        /// <param name="pdfByteArray">Array de bytes de resposta do m‚todo.</param>
        /// <returns>True se algo se foi gerado.</returns>
        bool GerarComprovanteRetencoesPdf(Convenio convenio, holeriteRetornoDetalheWS holerite, out byte[] pdfByteArray);

        /// <summary>
        /// M‚todo respons vel por gerar o pdf de solicita‡Æo de interna‡Æo.
        /// </summary>
        /// <param name="guiaInternacao">Guia de interna‡Æo.</param>
        /// <param name="pdfByteArray">Array de bytes de resposta do m‚todo.</param>
        /// <returns>True se algo se foi gerado.</returns>
        bool GerarSolicitacaoInternacaoPdf(GuiaInternacao guiaInternacao, List<JustificativaProcedimento> justificativas, out byte[] pdfByteArray);

        /// <summary>
        /// M‚todo respons vel por gerar o pdf de demostrativo de cobran‡a.
        /// </summary>
        /// <param name="convenio">Entidade de convenio.</param>
        /// <param name="dadosCobranca">Objeto preenchido que vai retornar o pdf da view.</param>
        /// <returns>Array de bytes de resposta do m‚todo.</returns>
        byte[] GerarDemonstrativoCobrancaPdf(DadosCobranca dadosCobranca, Convenio convenio);

        /// <summary>
        /// M‚todo respons vel por gerar o pdf os laudos da clinica
        /// </summary>
        /// <param name="atendimentoClinica">Entidade do atendimento da clinica</param>
        /// <param name="laudos">Lista de laudos preenchidos</param>
        /// <param name="appDeployId">Entidade do app deploy do servidor</param>
        /// <returns>Byte[] contendo o pdf</returns>
        byte[] GerarLaudoPdf(AtendimentoClinica atendimentoClinica, List<Laudo> laudos, long appDeployId);

        /// <summary>
        /// M‚todo respons vel por gerar o pdf da guia de atendimento da clinica
        /// </summary>
        /// <param name="atendimento">Entidade do atendimento da clinica</param>
        /// <returns>Byte[] contendo o pdf</returns>
        byte[] GerarFichaAtendimentoPdf(AtendimentoClinica atendimento);

        /// <summary>
        /// M‚todo respons vel por gerar o pdf do faturamento do lote
        /// </summary>
        /// <param name="faturamentoLote">Entidade do faturamento lote</param>
        /// <param name="guiasSpSadt">Entidade de guias sp/sadt</param>
        /// <returns>Byte[] contendo o pdf</returns>
        byte[] GerarFaturamentoLotePdf(FaturamentoLote faturamentoLote, List<GuiaSpSadt> guiasSpSadt);

        /// <summary>
        /// M‚todo respons vel por gerar o pdf da etiqueta para o atendimento da clinica
        /// </summary>
        /// <param name="atendimentoClinica">Entidade do atendimento da clinica</param>
        /// <param name="posicao">Posicao na etiqueta</param>
        /// <returns>Byte[] contendo o pdf</returns>
        byte[] GerarEtiquetaPdf(AtendimentoClinica atendimentoClinica, int posicao);

        /// <summary>
        /// M‚todo respons vel por gerar o pdf da guia.
        /// </summary>
        /// <param name="guiaSpSadt">Entidade preenchida de guiaSpSadt</param>
        /// <param name="equipesSadt">Entidade preenchida de equipesSadt</param>
        /// <param name="justificativas">Lista de justificativas de procedimento para o sadt</param>
        /// <param name="pdfByteArray">Arrays de bytes retornado n infomra‡äes em pdf</param>
        /// <returns>True se algo se foi gerado.</returns>
        bool GerarGuiaSpSadtPdf(GuiaSpSadt guiaSpSadt, List<EquipeSadt> equipesSadt, List<JustificativaProcedimento> justificativas, out byte[] pdfByteArray);

        /// <summary>
        /// M‚todo respons vel por gerar o pdf da utilizaá∆o do convÍnio.
        /// </summary>
        /// <param name="despesas">Entidade preenchida com referencia ao Beneficiario</param>
        /// <param name="convenio">Convenio retorno</param>
        /// <returns>True se algo se foi gerado.</returns>
        byte[] GerarDadosUtilizacaoPdf(Despesas despesas, Convenio convenio, out string titulo);

        /// <summary>
        /// M‚todo respons vel por gerar a paginaá∆o do pdf passado por parametro.
        /// </summary>
        /// <param name="pdf">PDF a ser gerado paginaá∆o.</param>
        /// <param name="rotate">Para ser rotacionado no modo paisagem ou simples.</param>
        /// <returns>Byte do PDF.</returns>
        byte[] GerarPaginacao(byte[] pdf, bool rotate = false);

        /// <summary>
        /// M‚todo respons vel por gerar o pdf dos protocolos.
        /// </summary>
        /// <param name="protocolos">Protocolos a ser gerado o PDF..</param>
        /// <param name="filtroTexto">Filtros a ser apresentado no PDF.</param>
        /// <param name="pdfBYteArray">PDF de sa°da para leitura.</param>
        /// <returns>True se algo se foi gerado.</returns>
        bool GerarProtocolosPdf(IList<Protocolo> protocolos, string filtroTexto, out byte[] pdfBYteArray);

        /// <summary>
        /// M‚todo respons vel por gerar o pdf de dados cadastrais.
        /// </summary>
        /// <param name="beneficiarioUtilizacao">BeneficiarioUtilizacao a ser adicionado informa‡äes no pdf.</param>
        /// <param name="convenio">Convenio a ser gerado o PDF.</param>
        /// <param name="pdfByteArray">Arrays de bytes retornado n infomra‡äes em pdf</param>
        /// <returns>True se algo se foi gerado.</returns>
        bool GerarDadosCadastraisPdf(BeneficiarioUtilizacao beneficiarioUtilizacao, Convenio convenio, out byte[] pdfByteArray);

        /// <summary>
        /// M‚todo respons vel por gerar o pdf de envio de lote.
        /// </summary>
        /// <param name="envioLote">EnvioLote a ser gerado o PDF.</param>
        /// <param name="glosaGuiaLote">GlosaGuiaLote a ser gerado no PDF.</param>
        /// <param name="guias">GuiaLote a ser gerado no PDF.</param>
        /// <param name="convenio">Convenio a ser gerado o PDF.</param>
        /// <returns>Byte[] contendo o pdf com informa‡äes.</returns>
        byte[] GerarEnvioLotePdf(EnvioLote envioLote, IList<GlosaGuiaLote> glosaGuiaLote, IList<GuiaLote> guias, Convenio convenio);

        /// <summary>
        /// Mtodo responsvel por gerar o pdf da Autorizaá∆o de Consulta.
        /// </summary>
        /// <param name="atendimento">Atendimento a ser gerado o PDF.</param>
        /// <param name="pdfByteArray">Byte[] contendo o pdf com informa‡äes.</param>
        /// <returns>True se algo se foi gerado.</returns>
        bool GerarAutorizacaoGuiaConsultaPdf(Atendimento atendimento, out byte[] pdfByteArray);

        /// <summary>
        /// Método responsável por gerar o pdf da Autorização de gia Sp/Sadt.
        /// </summary>
        /// <param name="guiaSpSadt">GuiaSpSadt a ser gerado o PDF.</param>
        /// <param name="pdfByteArray">Byte[] contendo o pdf com informações.</param>
        /// <returns>True se algo se foi gerado.</returns>
        bool GerarAutorizacaoGuiaSpSadtPdf(GuiaSpSadt guiaSpSadt, out byte[] pdfByteArray);

        /// <summary>
        /// Método responsável por gerar o pdf da Autorizaá∆o do comprovante de elegibilidade.
        /// </summary>
        /// <param name="xmlElegibilidade">Entidade xml da elegibilidade.</param>
        /// <param name="contratadoConvenio">ContratadoConvenio a ser gerado o PDF.</param>
        /// <param name="pdfByteArray">Byte[] contendo o pdf com informa‡äes.</param>
        /// <param name="sequencialTransacao">Sequencial da transacao.</param>
        /// <returns>True se algo se foi gerado.</returns>
        bool GerarComprovanteElegibilidadePdf(XmlElegibilidade xmlElegibilidade, ContratadoConvenio contratadoConvenio, out byte[] pdfByteArray, out string sequencialTransacao);
        
        /// <summary>
        /// M‚todo respons vel por gerar o pdf de extrato do pagamento.
        /// </summary>
        /// <param name="contratadoConvenio">Entidade de contratadoConvenio.</param>
        /// <param name="holerite">Entidade de holerite.</param>
        /// <param name="detalhado">Retorno detalhado n detalhado.</param>
        /// <param name="pdfByteArray">Array de bytes de resposta do m‚todo.</param>
        /// <returns>True se algo se foi gerado.</returns>
        bool GerarExtratoPagamentoPdf(ContratadoConvenio contratadoConvenio, ct_holerite holerite, bool detalhado, out byte[] pdfByteArray);

        /// <summary>
        /// M‚todo respons vel por gerar o pdf da producao.
        /// </summary>
        /// <param name="producao">Entidade de produao .</param>
        /// <param name="contratado">Entidade de usuario contratado.</param>
        /// <param name="dataInicial">Data inicial do filtro.</param>
        /// <param name="dataFinal">Data final do filtro.</param>
        /// <param name="pdfByteArray">Array de bytes de resposta do m‚todo.</param>
        /// <returns>True se algo se foi gerado.</returns>
        bool GerarProducaoPdf(IList<ProducaoViewModel> producao, UsuarioMed contratado, DateTime dataInicial, DateTime dataFinal, UsuarioMed profissionalExecutante, string titulo, out byte[] pdfByteArray);

        /// <summary>
        /// Gerar o pdf da Guia Consulta
        /// </summary>
        /// <param name="atendimento">Entidade Atendimento.</param>
        /// <param name="pdfByteArray">Array de bytes do retorno da chamada do método gerar pdf.</param>
        bool GerarGuiaConsultaPdf(Atendimento atendimento, out byte[] pdfByteArray);

        /// <summary>
        /// Método responsável por gerar o pdf do demonstrativo IR.
        /// </summary>
        /// <param name="anoCalendario">Ano referência.</param>
        /// <param name="convenio">Entidade convenio.</param>
        /// <param name="respostaIr">Resposta integração.</param>
        /// <param name="erro">Mensagem de erro vindo na exceção.</param>
        /// <param name="pdfByteArray">PDF como resultado.</param>
        /// <returns>True ou false.</returns>
        bool GerarDemonstrativoIrPdf(DateTime anoCalendario, Convenio convenio, UsuarioEmpresaContratante empresa, RespostaIR respostaIr, string erro, out byte[] pdfByteArray);

        /// <summary>
        /// Método responsável por gerar o pdf do Boleto.
        /// </summary>
        /// <param name="convenio">Entidade convenio.</param>
        /// <param name="cedente">Cedente integração.</param>
        /// <param name="sacado">Sacado integração.</param>
        /// <param name="boleto">Boleto integração.</param>
        /// <param name="mensagensFatura">Mensagens da fatura.</param>
        /// <param name="mensagensBoleto">Mensagens do boleto.</param>
        /// <param name="pdfByteArray">PDF como resultado.</param>
        /// <returns>True ou false.</returns>
        bool GerarBoletoPdf(Convenio convenio, DadosCedente cedente, DadosSacado sacado, DadosBoleto boleto, List<MensagensBoleto> mensagensFatura, List<MensagensBoleto> mensagensBoleto, out byte[] pdfByteArray);

        /// <summary>
        /// Gerar pdf do Demostrativo de Pagamento.
        /// </summary>
        /// <param name="contratadoConvenio">ContratadoConvenio.</param>
        /// <param name="demonstrativoPagamento">Demonstrativos de pagamento.</param>
        /// <param name="pdfByteArray">byte[] de Retorno.</param>
        /// <returns>True se algo se foi gerado.</returns>
        bool GerarDemonstrativoPagamentoPdf(ContratadoConvenio contratadoConvenio, ctm_demonstrativoPagamento[] demonstrativoPagamento, out byte[] pdfByteArray);

        /// <summary>
        /// Gerar o pdf da Analise do Pagamento.
        /// </summary>
        /// <param name="contratadoConvenio">ContratadoConvenio.</param>
        /// <param name="holerite">Holerite.</param>
        /// <param name="pdfByteArray">byte[] de retorno.</param>
        /// <returns>True se algo se foi gerado.</returns>
        bool GerarAnalisePagamentoPdf(ContratadoConvenio contratadoConvenio, ct_holerite holerite, out byte[] pdfByteArray);

        /// <summary>
        /// Metødo respons∂vel por gerar o pdf da justificativa de procedimento.
        /// </summary>
        /// <param name="justificativaProcedimento">Entidade preenchida de JustificativaProcedimento.</param>
        /// <returns>Array de bytes contendo o PDF.</returns>
        byte[] GerarGuiaJustificativaProcedimentoPdf(JustificativaProcedimento justificativaProcedimento);

        /// <summary>
        /// Método responsável por gerar o PDF do comprovante de quitação de débito.
        /// </summary>
        /// <param name="convenio">Convênio.</param>
        /// <param name="beneficiarioConvenio">Beneficiário convênio.</param>
        /// <param name="ano">Ano da quitação de débito.</param>
        /// <param name="quitacao">Resposta da chamada de serviço.</param>
        /// <param name="pdfByteArray">PDF de resposta do método.</param>
        /// <returns>True se PDF gerado.</returns>
        bool GerarQuitacaoPdf(Convenio convenio, BeneficiarioConvenio beneficiarioConvenio, int ano, RespostaQuitacaoDebito quitacao, out byte[] pdfByteArray);

        /// <summary>
        /// Gerar o pdf do comprovante de procedimento da guia.
        /// </summary>
        /// <param name="guiaSpSadt">GuiaSpSadt.</param>
        /// <param name="pdfByteArray">byte[] de retorno.</param>
        /// <returns>True se algo se foi gerado.</returns>
        bool GerarComprovanteProcedimentoGuiaPdf(GuiaSpSadt guiaSpSadt, out byte[] pdfByteArray);

        /// <summary>
        /// Imprimir a histrica e mamografia 
        /// </summary>
        /// <param name="secao">Entidade do prontuario</param>
        byte[] GerarHistoriaMamografiaPdf(AtendimentoSecaoProntuario secao);

        /// <summary>
        /// Imprimir pdf do formulario do atendimento
        /// </summary>
        /// <param name="ids">Lista id(s) atendimento</param>
        byte[] GerarFormularioAtendimentoPdf(List<long> ids);

        /// <summary>
        /// Imprimir pdf do atestado de saude ocupacional
        /// </summary>
        /// <param name="secao">Entidade prontuario</param>
        byte[] GerarAtestadoSaudeOcupacionalPdf(AtendimentoSecaoProntuario secao);

        /// <summary>
        /// Método responsável por gerar o pdf de fichaMedica
        /// </summary>
        /// <param name="secao">Lista de secoes</param>
        byte[] GerarFichaMedicaPdf(AtendimentoSecaoProntuario secao);

        /// <summary>
        /// Metodo responsavel por gerar o pdf de pre consulta.
        /// </summary>
        /// <param name="secao">Seção para imprimir o pdf.</param>
        /// <returns>Array de bytes do pdf gerado.</returns>
        byte[] GerarPreConsultaPdf(AtendimentoSecaoProntuario secao);

        /// <summary>
        /// Método responsável por gerar o pdf da movimetação financeira.
        /// </summary>
        /// <param name="movimentacao">Lista de evento a pagar/receber.</param>
        /// <param name="inicioMovimentacao">Data inicio da vencimento da movimentacao financeira.</param>
        /// <param name="fimMovimentacao">Data fim da vencimento da movimentacao financeira.</param>
        /// <param name="titulo">Titulo do relatorio</param>
        /// <returns>Array de bytes do pdf gerado.</returns>
        byte[] GerarMovimentacaoFinanceiraPdf(List<MovimentacaoFinanceira> movimentacao, DateTime inicioMovimentacao, DateTime fimMovimentacao, string titulo);

        /// <summary>
        /// Método responsável por gerar o pdf do recibo da movimetação financeira.
        /// </summary>
        /// <param name="movimentacaoFinanceira">Evento a receber.</param>
        /// <param name="guiaSpSadts">Lista de guias assoiciadas ao evento a receber.</param>
        /// <returns>Array de bytes do pdf gerado.</returns>
        byte[] GerarReciboMovimentacaoFinanceiraPdf(MovimentacaoFinanceira movimentacaoFinanceira, List<GuiaSpSadt> guiaSpSadts);

        /// <summary>
        /// Metodo responsavel por gerar o pdf de prontuarios.
        /// </summary>
        /// <param name="prontuarios">Secoes de acordo com o filtro escolhido.</param>
        /// <param name="atendimentoClinica">Atendimento clinica.</param>
        /// <returns>Byte[] contendo o pdgf.</returns>
        byte[] GerarImpressaoProntuariosPdf(List<AtendimentoSecaoProntuario> prontuarios, AtendimentoClinica atendimentoClinica);

        /// <summary>
        /// Método responsável por gerar o pdf do orçamento.
        /// </summary>
        /// <param name="orcamento">Entidade orçamento.</param>
        /// <param name="appDeployId">Entidade app deploy do servidor.</param>
        /// <returns>Array de bytes do pdf.</returns>
        byte[] GerarOrcamentoPdf(Orcamento orcamento, long appDeployId);

        /// <summary>
        /// Gerar o pdf de fluxo de caixa.
        /// </summary>
        /// <param name="fluxoCaixa">Caixa do fluxo.</param>
        /// <param name="tipoData">Tipo da data do filtro.</param>
        /// <returns>Arrya de bytes do pdf de fluxo de caixa.</returns>
        byte[] GerarRelatorioFluxoCaixaPdf(List<FluxoCaixaViewModel> fluxoCaixa, string tipoData);

        /// <summary>
        /// Método responsavel por gerar o pdf de prescrição.
        /// </summary>
        /// <param name="prescricao">Entidade prescrição.</param>
        /// <param name="appDeployId">Entidade app deploy do servidor.</param>
        /// <param name="formatoImpressao">Operação para saber se a operação é de impressão ou download.</param>
        /// <returns>Array de bytes do pdf.</returns>
        byte[] GerarPrescricaoPdf(AtendimentoPrescricao prescricao, string formatoImpressao, long appDeployId);

        /// <summary>
        /// Método responsavel por gerar o pdf de atestado.
        /// </summary>
        /// <param name="atestado">Entidade atestado.</param>
        /// <param name="formatoImpressao">Operação para saber se a operação é de impressão ou download.</param>
        /// <param name="appDeployId">Entidade app deploy do servidor.</param>
        /// <returns>Array de bytes do pdf.</returns>
        byte[] GerarAtestadoPdf(AtendimentoAtestado atestado, string formatoImpressao, long appDeployId);

        /// <summary>
        /// Método responsavel por gerar o pdf de cirurgias realizadas no período
        /// </summary>
        /// <param name="dados">Array contendo os dados coletados para geração do relatório</param>
        /// <param name="inicio">Data inicio do período do relatório</param>
        /// <param name="fim">Data fim do período do relatório</param>
        byte[] GerarRelatorioCirurgiasPdf(Dictionary<string, Dictionary<string, int[]>> dados, DateTime inicio, DateTime fim);

        /// <summary>
        /// Método responsavel por gerar o pdf de produção de atendimentos realizados no período
        /// </summary>
        /// <param name="atendimentos">Atendimentos para gerar o relatório</param>
        /// <param name="inicio">Data de inicio do peirodo de solicitação do relatório</param>
        /// <param name="fim">Data fim do peirodo de solicitação do relatório</param>
        byte[] GerarProducaoAtendimentoPdf(List<ProducaoAtendimentoView> atendimentos, DateTime inicio, DateTime fim);
    }
}
