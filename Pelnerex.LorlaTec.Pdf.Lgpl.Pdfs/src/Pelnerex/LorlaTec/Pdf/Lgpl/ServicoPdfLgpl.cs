/*
 * Turns domain, TISS and integration data into PDF bytes by handing each document to its own
 * generator in the Pdfs namespace. Some generators are created as instances and return a bool,
 * with the bytes in an out parameter. Others are static and return the byte array directly.
 * Several methods then pass those bytes through GerarPaginacao, which reopens the PDF with
 * iTextSharp and stamps a "page of total" label on every page, placed further right when asked.
 * Calls share no state apart from the Mensagens list, which is only created here.
 */
using Pelnerex.LorlaTec.Dominio.Entidades;
using Pelnerex.LorlaTec.Dominio.Entidades.View;
using Pelnerex.LorlaTec.Dominio.Pdf;
using Pelnerex.LorlaTec.Pdf.Lgpl.Pdfs;
using Pelnerex.LorlaTec.Dominio.ViewModels;
using Pelnerex.Dratarel.Integracao.ViewModels.Integracao.Prestador.Holerite;
using Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30301;
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using iTextSharp.text;
using iTextSharp.text.pdf;
using Pelnerex.Dratarel.Integracao.ViewModels.Integracao.Empresa;
using Pelnerex.Dratarel.Integracao.ViewModels.Integracao.Beneficiario.Utilizacao;
using Pelnerex.Dratarel.Integracao.ViewModels.Integracao.Boleto;
using Pelnerex.Dratarel.Integracao.ViewModels.Integracao.Ir;
using Pelnerex.Dratarel.Integracao.ViewModels.Integracao.Beneficiario.QuitacaoDebito;

namespace Pelnerex.LorlaTec.Pdf.Lgpl
{
	/// <summary>
	/// Each call builds a fresh generator or calls a static one, so the methods do not depend on
	/// being called in any order.
	/// </summary>
	public class ServicoPdfLgpl : IServicoPdf
	{
		/// <summary>
		/// Set to an empty list in the constructor, so callers reading it get an empty list rather
		/// than null unless they replace it.
		/// </summary>
		public List<Fenbetec.Dominio.ViewModels.Retorno> Mensagens { get; set; }

		public ServicoPdfLgpl()
		{
			Mensagens = new List<Fenbetec.Dominio.ViewModels.Retorno>();
		}

		/// <summary>
		/// Returns the generator's own success flag and bytes unchanged; protocol receipts get no
		/// page labels.
		/// </summary>
		public bool GerarProtocoloPdf(ProtocoloBeneficiarioView protocolo, string tipoSolicitanteProtocoloTraduzido, out byte[] pdfByteArray)
		{
			var protocoloPdf = new ProtocoloPdf();
			return protocoloPdf.GerarPdf(protocolo, tipoSolicitanteProtocoloTraduzido, out pdfByteArray);
		}

		public bool GerarComprovanteRetencoesPdf(Convenio convenio, holeriteRetornoDetalheWS holerite, out byte[] pdfByteArray)
		{
			var comprovanteRetencoesPdf = new ComprovanteRetencoesPdf();
			return comprovanteRetencoesPdf.GerarPdf(convenio, holerite, out pdfByteArray);
		}

		public bool GerarSolicitacaoInternacaoPdf(GuiaInternacao guiaInternacao, List<JustificativaProcedimento> justificativas, out byte[] pdfByteArray)
		{
			var solicitacaoInternacaoPdf = new SolicitacaoInternacaoPdf();
			return solicitacaoInternacaoPdf.GerarPdf(guiaInternacao, justificativas, out pdfByteArray);
		}

		/// <summary>
		/// The static generator returns raw bytes, which are then page-labelled with rotate true,
		/// placing the label at x = 410.
		/// </summary>
		public byte[] GerarDemonstrativoCobrancaPdf(DadosCobranca dadosCobranca, Convenio convenio)
		{
			var pdfArray = DemonstrativoCobrancaPdf.GerarPdf(dadosCobranca, convenio);
			return GerarPaginacao(pdfArray, true);
		}

		/// <summary>
		/// Paged with the default rotate false, so the label sits at x = 300.
		/// </summary>
		public byte[] GerarFaturamentoLotePdf(FaturamentoLote faturamentoLote, List<GuiaSpSadt> guiaSpSadt)
		{
			var pdfArray = FaturamentoLotePdf.GerarPdf(faturamentoLote, guiaSpSadt);
			return GerarPaginacao(pdfArray);
		}

		/// <summary>
		/// posicao is passed straight to the label generator; this method does no range check on
		/// it.
		/// </summary>
		public byte[] GerarEtiquetaPdf(AtendimentoClinica atendimentoClinica, int posicao)
		{
			return EtiquetaPdf.GerarPdf(atendimentoClinica, posicao);
		}

		/// <summary>
		/// The generator's return value is not consulted: pdfByteArray is overwritten with the
		/// stamped copy, and true is returned once stamping finishes. If the generator leaves
		/// pdfByteArray null, GerarPaginacao throws instead of this method returning false.
		/// </summary>
		public bool GerarGuiaSpSadtPdf(GuiaSpSadt guiaSpSadt, List<EquipeSadt> equipesSadt, List<JustificativaProcedimento> justificativas, out byte[] pdfByteArray)
		{
			var guiaSpSadtPdf = new GuiaSpSadtPdf();
			guiaSpSadtPdf.GerarPdf(guiaSpSadt, equipesSadt, justificativas, out pdfByteArray);
			pdfByteArray = GerarPaginacao(pdfByteArray, true);
			return true;
		}

		/// <summary>
		/// titulo comes out of DadosUtilizacaoPdf untouched; only the bytes pass through the page
		/// stamper.
		/// </summary>
		public byte[] GerarDadosUtilizacaoPdf(Despesas despesas, Convenio convenio, out string titulo)
		{
			var pdfArray = DadosUtilizacaoPdf.GerarPdf(despesas, convenio, out titulo);
			return GerarPaginacao(pdfArray, true);
		}

		/// <summary>
		/// Reads the finished PDF, draws a label on top of each page and returns a new byte array,
		/// leaving the input array as it was. rotate only changes the label's horizontal position;
		/// it does not turn the pages.
		/// </summary>
		public byte[] GerarPaginacao(byte[] pdf, bool rotate = false)
		{
			// pdf.ToArray() is the LINQ copy of the array, so a null pdf throws
			// ArgumentNullException here.
			PdfReader pdfReader = new PdfReader(new MemoryStream(pdf.ToArray()), true);
			MemoryStream newMemoryStream = new MemoryStream();
			// The stamper writes the output PDF into newMemoryStream when it is disposed at the
			// end of this block, so the bytes are read only after the using block.
			using (PdfStamper pdfStamper = new PdfStamper(pdfReader, newMemoryStream))
			{
				// iTextSharp numbers pages from 1, so the loop runs from 1 through NumberOfPages
				// inclusive.
				for (int i = 1; i <= pdfReader.NumberOfPages; i++)
				{
					// GetOverContent draws above the page's existing content, so backgrounds or
					// tables do not hide the label.
					PdfContentByte content = pdfStamper.GetOverContent(i);
					content.SetLineWidth(0.5f);
					// Horizontal start of the label in PDF points from the left edge: 410 when
					// rotate is true, 300 otherwise.
					int spaceLeft = rotate ? 410 : 300;
					content.BeginText();
					// Helvetica-Bold at 5 points, looked up through FontFactory on each pass of
					// the loop.
					content.SetFontAndSize(FontFactory.GetFont("Helvetica-Bold").BaseFont, 5f);
					// The baseline sits 4 points above the bottom edge, so the small text lands
					// right at the foot of the page.
					content.SetTextMatrix(spaceLeft, 4);
					// For a 3-page document this prints "1 de 3", "2 de 3" and "3 de 3", one label
					// per page.
					content.ShowText(i + " de " + pdfReader.NumberOfPages);
					content.EndText();
				}
			}
			// MemoryStream.ToArray still returns the contents after the stream is closed, so this
			// works even if the stamper closed it.
			return newMemoryStream.ToArray();
		}

		/// <summary>
		/// Same pattern as GerarGuiaSpSadtPdf: the generator's flag is ignored, the pages are
		/// stamped with rotate true, and true is returned.
		/// </summary>
		public bool GerarProtocolosPdf(IList<Protocolo> protocolos, string filtroTexto, out byte[] pdfByteArray)
		{
			var protocolosPdf = new ProtocolosPdf();
			protocolosPdf.GerarPdf(protocolos, filtroTexto, out pdfByteArray);
			pdfByteArray = GerarPaginacao(pdfByteArray, true);
			return true;
		}

		public bool GerarDadosCadastraisPdf(BeneficiarioUtilizacao beneficiarioUtilizacao, Convenio convenio, out byte[] pdfByteArray)
		{
			var dadosCadastraisPdf = new DadosCadastraisPdf();
			return dadosCadastraisPdf.GerarPdf(beneficiarioUtilizacao, convenio, out pdfByteArray);
		}

		public byte[] GerarEnvioLotePdf(EnvioLote envioLote, IList<GlosaGuiaLote> glosaGuiaLote, IList<GuiaLote> guias, Convenio convenio)
		{
			var pdfArray = EnvioLotePdf.GerarPdf(envioLote, glosaGuiaLote, guias, convenio);
			return GerarPaginacao(pdfArray, true);
		}

		public bool GerarAutorizacaoGuiaConsultaPdf(Atendimento atendimento, out byte[] pdfByteArray)
		{
			var autorizacaoGuiaConsultaPdf = new AutorizacaoGuiaConsultaPdf();
			return autorizacaoGuiaConsultaPdf.GerarPdf(atendimento, out pdfByteArray);
		}

		public bool GerarAutorizacaoGuiaSpSadtPdf(GuiaSpSadt guiaSpSadt, out byte[] pdfByteArray)
		{
			var autorizacaoGuiaSpSadtPdf = new AutorizacaoGuiaSpSadtPdf();
			return autorizacaoGuiaSpSadtPdf.GerarPdf(guiaSpSadt, out pdfByteArray);
		}

		/// <summary>
		/// Two out values come back from the generator, the bytes and sequencialTransacao, and both
		/// are passed on untouched.
		/// </summary>
		public bool GerarComprovanteElegibilidadePdf(XmlElegibilidade xmlElegibilidade, ContratadoConvenio contratadoConvenio, out byte[] pdfByteArray, out string sequencialTransacao)
		{
			var xmlElegibilidadePdf = new XmlElegibilidadePdf();
			return xmlElegibilidadePdf.GerarPdf(xmlElegibilidade, contratadoConvenio, out pdfByteArray, out sequencialTransacao);
		}

		/// <summary>
		/// detalhado goes only to the generator; the stamped label uses the default x = 300
		/// position, and true is returned once stamping succeeds.
		/// </summary>
		public bool GerarExtratoPagamentoPdf(ContratadoConvenio contratadoConvenio, ct_holerite holerite, bool detalhado, out byte[] pdfByteArray)
		{
			var extratoPagamentoPdf = new ExtratoPagamentoPdf();
			extratoPagamentoPdf.GerarPdf(contratadoConvenio, holerite, detalhado, out pdfByteArray);
			pdfByteArray = GerarPaginacao(pdfByteArray);
			return true;
		}

		/// <summary>
		/// The date range, title and both users go only to the generator; the paging step
		/// afterwards uses rotate true.
		/// </summary>
		public bool GerarProducaoPdf(IList<ProducaoViewModel> producao, UsuarioMed contratado, DateTime dataInicial, DateTime dataFinal, UsuarioMed profissionalExecutante, string titulo, out byte[] pdfByteArray)
		{
			var producaoPdf = new ProducaoPdf();
			producaoPdf.GerarPdf(producao, contratado, dataInicial, dataFinal, profissionalExecutante, titulo, out pdfByteArray);
			pdfByteArray = GerarPaginacao(pdfByteArray, true);
			return true;
		}

		public bool GerarGuiaConsultaPdf(Atendimento atendimento, out byte[] pdfByteArray)
		{
			var guiaConsultaPdf = new GuiaConsultaPdf();
			return guiaConsultaPdf.GerarPdf(atendimento, out pdfByteArray);
		}		

		public bool GerarDemonstrativoIrPdf(DateTime anoCalendario, Convenio convenio, UsuarioEmpresaContratante empresa, RespostaIR respostaIr, string erro, out byte[] pdfByteArray)
		{
			var demonstrativoIrPdf = new DemonstrativoIrPdf();
			return demonstrativoIrPdf.GerarPdf(anoCalendario, convenio, empresa, respostaIr, erro, out pdfByteArray);
		}

		public bool GerarBoletoPdf(Convenio convenio, DadosCedente cedente, DadosSacado sacado, DadosBoleto boleto,
			List<MensagensBoleto> mensagensFatura, List<MensagensBoleto> mensagensBoleto, out byte[] pdfByteArray)
		{
			var boletoPdf = new BoletoPdf();
			return boletoPdf.GerarPdf(convenio, cedente, sacado, boleto, mensagensFatura, mensagensBoleto, out pdfByteArray);
		}

		public bool GerarDemonstrativoPagamentoPdf(ContratadoConvenio contratadoConvenio, ctm_demonstrativoPagamento[] demonstrativoPagamento, out byte[] pdfByteArray)
		{
			var demonstrativoPagamentoPdf = new DemonstrativoPagamentoPdf();
			return demonstrativoPagamentoPdf.GerarPdf(contratadoConvenio, demonstrativoPagamento, out pdfByteArray);
		}

		public bool GerarAnalisePagamentoPdf(ContratadoConvenio contratadoConvenio, ct_holerite holerite, out byte[] pdfByteArray)
		{
			var analisePagamentoPdf = new AnalisePagamentoPdf();
			analisePagamentoPdf.GerarPdf(contratadoConvenio, holerite, out pdfByteArray);
			pdfByteArray = GerarPaginacao(pdfByteArray, true);
			return true;
		}

		public byte[] GerarGuiaJustificativaProcedimentoPdf(JustificativaProcedimento justificativaprocedimento)
		{
			return JustificativaProcedimentoPdf.GerarPdf(justificativaprocedimento);
		}

		public bool GerarQuitacaoPdf(Convenio convenio, BeneficiarioConvenio beneficiarioConvenio, int ano, RespostaQuitacaoDebito quitacao, out byte[] pdfByteArray)
		{
			var quitacaoPdf = new QuitacaoPdf();
			return quitacaoPdf.GerarPdf(convenio, beneficiarioConvenio, ano, quitacao, out pdfByteArray);
		}

		/// <summary>
		/// Stamped at x = 300, and reports true whenever stamping succeeds, whatever the generator
		/// returned.
		/// </summary>
		public bool GerarComprovanteProcedimentoGuiaPdf(GuiaSpSadt guiaSpSadt, out byte[] pdfByteArray)
		{
			var comprovanteProcedimentoGuiaPdf = new ComprovanteProcedimentoGuiaPdf();
			comprovanteProcedimentoGuiaPdf.GerarPdf(guiaSpSadt, out pdfByteArray);
			pdfByteArray = GerarPaginacao(pdfByteArray);
			return true;
		}

		/// <summary>
		/// This method and the prontuario-section, financial and report methods after it return the
		/// generator's bytes directly, with no page labels added.
		/// </summary>
		public byte[] GerarHistoriaMamografiaPdf(AtendimentoSecaoProntuario secao)
		{
			return HistoriaMamografiaPdf.GerarPdf(secao);
		}

		public byte[] GerarFormularioAtendimentoPdf(List<long> ids)
		{
			return FormularioAtendimentoPdf.GerarPdf(ids);
		}

		public byte[] GerarAtestadoSaudeOcupacionalPdf(AtendimentoSecaoProntuario secao)
		{
			return AtestadoSaudeOcupacionalPdf.GerarPdf(secao);
		}

		public byte[] GerarFichaMedicaPdf(AtendimentoSecaoProntuario secao)
		{
			return FichaMedicaPdf.GerarPdf(secao);
		}

		public byte[] GerarPreConsultaPdf(AtendimentoSecaoProntuario secao)
		{
			return PreConsultaPdf.GerarPdf(secao);
		}

		public byte[] GerarMovimentacaoFinanceiraPdf(List<MovimentacaoFinanceira> movimentacao, DateTime inicioMovimentacao,
			DateTime fimMovimentacao, string titulo)
		{
			return MovimentacaoFinanceiraPdf.GerarPdf(movimentacao, inicioMovimentacao, fimMovimentacao, titulo);
		}

		public byte[] GerarReciboMovimentacaoFinanceiraPdf(MovimentacaoFinanceira movimentacao, 
			List<GuiaSpSadt> guiaSpSadts)
		{
			return ReciboMovimentacaoFinanceiraPdf.GerarPdf(movimentacao, guiaSpSadts);
		}

		public byte[] GerarImpressaoProntuariosPdf(List<AtendimentoSecaoProntuario> prontuarios, AtendimentoClinica atendimentoClinica)
		{
			return ImpressaoProntuariosPdf.GerarPdf(prontuarios, atendimentoClinica);
		}

		public byte[] GerarRelatorioFluxoCaixaPdf(List<FluxoCaixaViewModel> fluxoCaixa, string tipoData)
		{
			return RelatorioFluxoCaixaPdf.GerarPdf(fluxoCaixa, tipoData);
		}

		// appDeployId is not used by the layout of these three documents (the same as the newer
		// program's): it picks no header or footer image here.
		public byte[] GerarLaudoPdf(AtendimentoClinica atendimentoClinica, List<Laudo> laudos, long appDeployId)
		{
			return DocumentoPdf.GerarLaudoPdf(atendimentoClinica, laudos);
		}

		/// <summary>
		/// prescricao is dereferenced for AtendimentoClinica and Html, so a null prescricao throws
		/// NullReferenceException here. formatoImpressao is handed to DocumentoPdf unchanged.
		/// </summary>
		public byte[] GerarPrescricaoPdf(AtendimentoPrescricao prescricao, string formatoImpressao, long appDeployId)
		{
			return DocumentoPdf.GerarPdf(prescricao.AtendimentoClinica, prescricao.Html, formatoImpressao);
		}

		public byte[] GerarAtestadoPdf(AtendimentoAtestado atestado, string formatoImpressao, long appDeployId)
		{
			return DocumentoPdf.GerarPdf(atestado.AtendimentoClinica, atestado.Html, formatoImpressao);
		}

		public byte[] GerarFichaAtendimentoPdf(AtendimentoClinica atendimento)
		{
			return FichaAtendimentoPdf.GerarPdf(atendimento);		
		}

		/// <summary>
		/// Unlike the three DocumentoPdf methods above, this one passes appDeployId on to its
		/// generator.
		/// </summary>
		public byte[] GerarOrcamentoPdf(Orcamento orcamento, long appDeployId)
		{
			return OrcamentoPdf.GerarPdf(orcamento, appDeployId);
		}

        /// <summary>
        /// dados maps outer string keys to inner string keys to int arrays. It is passed untouched,
        /// with the period bounds, to CirurgiasPdf.
        /// </summary>
        public byte[] GerarRelatorioCirurgiasPdf(Dictionary<string, Dictionary<string, int[]>> dados, DateTime inicio, DateTime fim)
        {
            return CirurgiasPdf.GerarPdf(dados, inicio, fim);
        }

        /// <summary>
        /// The only method in this last group that pages its output, with the label at the default
        /// x = 300.
        /// </summary>
        public byte[] GerarProducaoAtendimentoPdf(List<ProducaoAtendimentoView> atendimentos, DateTime inicio, DateTime fim)
        {
            var pdfArray = ProducaoAtendimentoPdf.GerarPdf(atendimentos, inicio, fim);
            return GerarPaginacao(pdfArray);
        }
    }
}
