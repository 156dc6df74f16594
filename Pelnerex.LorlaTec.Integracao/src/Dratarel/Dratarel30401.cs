/*
 * Builds TISS 3.04.01 SOAP requests for an operator and turns the replies into view models:
 * eligibility check, procedure authorization request, authorization status query and guide
 * cancellation. Each public method fills a request object from domain entities, stores its
 * serialized XML, posts it through the shared SOAP service and then reads that service's Mensagens
 * and ResponseContentBody. Because those results live on the one injected SOAP service, each
 * method reads them right after its own request and before any other call is made on it. Denials
 * come back as glosa status built by the glosa service.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Pelnerex.Dratarel.Integracao;
using Pelnerex.LorlaTec.Dominio.Entidades;
using Pelnerex.LorlaTec.Dominio.ObjetosValor;
using Pelnerex.LorlaTec.Dominio.Servicos;
using Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30401;
using Pelnerex.LorlaTec.Integracao.ViewModels;
using Pelnerex.WebService.Dominio.ObjetosValor;
using Pelnerex.WebService.Dominio.Servicos;
using Fenbetec.Dominio.Extensoes;
using Fenbetec.Dominio.ViewModels;

namespace Pelnerex.LorlaTec.Integracao.Dratarel
{
	public partial class Dratarel30401
	{
		/// <summary>
		/// Turns operator denial codes and SOAP error text into the StatusGlosa values placed on
		/// the returned view models.
		/// </summary>
		readonly ServicoGlosa _servicoGlosa;
		/// <summary>
		/// Shared across all methods: after each SoapRequest it holds the reply body and any error
		/// messages that the calling method reads next.
		/// </summary>
		readonly ServicoSoap _servicoSoap;
		public IList<string> Mensagens { get; set; }
		/// <summary>
		/// SOAP 1.2 envelope namespace, passed unchanged to every SoapRequest in this class.
		/// </summary>
		private string _xmlnSoap = "http://www.w3.org/2003/05/soap-envelope";

		public Dratarel30401(ServicoGlosa servicoGlosa, ServicoSoap servicoSoap)
		{
			Mensagens = new List<string>();
			_servicoGlosa = servicoGlosa;
			_servicoSoap = servicoSoap;
		}

		/// <summary>
		///     Consulta os dados do beneficiário da operadora de saúde
		/// </summary>
		/// <returns>Objeto contendo os dados cadastrais do beneficiário</returns>
		public VerificaElegibilidadeVm VerificaElegibilidade(string numeroCarteira, string sequencialTransacao, ContratadoConvenio contratadoConvenio, List<Retorno> mensagens)
		{
			var retorno = new VerificaElegibilidadeVm();

			// The request sends an empty beneficiary name and the current time as card validity;
			// the card number and provider code identify the query.
			var pedidoXml = new pedidoElegibilidadeWS
			{
				cabecalho = Util.RetornaCabecalhoTransacao(dm_tipoTransacao.VERIFICA_ELEGIBILIDADE, sequencialTransacao, contratadoConvenio.CodigoNaOperadora, contratadoConvenio.Convenio.RegistroAns),
				pedidoElegibilidade = new ct_elegibilidadeVerifica
				{
					dadosPrestador = new ct_contratadoDados
					{
						Item = contratadoConvenio.CodigoNaOperadora,
						ItemElementName = ItemChoiceType1.codigoPrestadorNaOperadora,
						nomeContratado = contratadoConvenio.Contratado.Nome
					},
					nomeBeneficiario = string.Empty,
					numeroCarteira = numeroCarteira,
					validadeCarteira = DateTime.Now
				}
			};

			// The stored copy keeps the XML declaration, while the body actually sent is produced
			// by ToXmlOmitXmlDeclaration.
			retorno.XmlEnvio = pedidoXml.ToXmlString();

			var url = contratadoConvenio.Convenio.RetornaUrlTissVerificaElegibilidade(VersaoTiss.V30401);
			var responseSoapOperation = _servicoSoap.SoapRequest(url, null, pedidoXml.ToXmlOmitXmlDeclaration(), ContentType.TextXml, null, string.Empty, _xmlnSoap);

			// Here the boolean result of SoapRequest decides failure; on false, an error built
			// from the SOAP service messages is added to the caller's list and the still-empty
			// view model is returned.
			if (!responseSoapOperation)
			{
				mensagens.Add(new Exception("Erro na tentativa de integração com o convênio " + contratadoConvenio.Convenio.Nome + " - " + _servicoSoap.Mensagens.ToStringList()), HttpStatusCode.InternalServerError, null);
				return retorno;
			}
			var xmlRetorno = XmlTools.XmlToObject<respostaElegibilidadeWS>(_servicoSoap.ResponseContentBody);
			retorno.XmlRetorno = _servicoSoap.ResponseContentBody;

			// The eligibility reply item is either a ct_motivoGlosa (operator refused the
			// transaction) or a ct_elegibilidadeRecibo; the runtime type picks the branch.
			if (xmlRetorno.respostaElegibilidade.Item.GetType() == typeof(ct_motivoGlosa))
			{

				var motivoGlosa = (ct_motivoGlosa)xmlRetorno.respostaElegibilidade.Item;
				// A top-level refusal carries a single reason, so MotivoGlosaToString is used; the
				// receipt branch below converts a list with MotivosGlosaToString.
				retorno.MotivosNegativa = Util.MotivoGlosaToString(motivoGlosa);
				return retorno;
			}
			else
			{
				// Any item type other than the two expected ones leaves itemRecibo null and is
				// reported as a serialization error.
				var itemRecibo = xmlRetorno.respostaElegibilidade.Item as ct_elegibilidadeRecibo;
				if (itemRecibo == null)
				{
					mensagens.Add(new Exception("Erro na serialização do recibo de elegibilidade!"), HttpStatusCode.InternalServerError, null);
					return retorno;
				}
				retorno.NumeroCarteira = itemRecibo.numeroCarteira;
				retorno.ValidadeCarteira = itemRecibo.validadeCarteira;
				retorno.NomeBeneficiario = itemRecibo.nomeBeneficiario;
				retorno.NumeroCns = itemRecibo.numeroCNS;
				retorno.MotivosNegativa = Util.MotivosGlosaToString(itemRecibo.motivosNegativa);
			}

			return retorno;
		}

		public GuiaConsultaVm SolicitacaoConsulta(GuiaConsulta guiaConsulta)
		{
			var guiaConsultaVm = new GuiaConsultaVm();
			// Consultation authorization is sent as a procedure request: the header, guide header,
			// beneficiary and requester blocks are built separately and then combined with the
			// procedure, provider and first attendance's character.
			var solicitacaoProcedimentoWs = new solicitacaoProcedimentoWS { cabecalho = Util.RetornaCabecalhoTransacao(dm_tipoTransacao.SOLICITACAO_PROCEDIMENTOS, guiaConsulta.SequencialTransacao, guiaConsulta.ContratadoConvenio.CodigoNaOperadora, guiaConsulta.ContratadoConvenio.Convenio.RegistroAns) };
			var cabec = Util.RetornaCt_guiaCabecalho(guiaConsulta.ContratadoConvenio.Convenio.RegistroAns, guiaConsulta.NumeroGuiaPrestador);
			var dadosBenef = Util.RetornaCt_beneficiarioDados(guiaConsulta.BeneficiarioConvenio.NumeroCartao, guiaConsulta.Beneficiario.Nome, guiaConsulta.Beneficiario.NumeroCns, guiaConsulta.AtendimentoRn);
			var dadosSolicitante =
				Util.RetornaCtm_spsadtSolicitacaoGuiaDadosSolicitante(guiaConsulta.ContratadoConvenio.CodigoNaOperadora,
				   guiaConsulta.ContratadoConvenio.Contratado.Nome, guiaConsulta.ProfissionalExecutante.Nome, guiaConsulta.ProfissionalExecutante.ConselhoProfissional.Codigo,
				   guiaConsulta.ProfissionalExecutante.NumeroConselhoProfissional, guiaConsulta.ProfissionalExecutante.UfConselho.Codigo, guiaConsulta.CboProfissionalExecutante.Codigo);
			var atendimento = guiaConsulta.GetPrimeiroAtendimento();

			solicitacaoProcedimentoWs.solicitacaoProcedimento = Util.RetornaCt_solicitacaoProcedimento(cabec, dadosBenef, dadosSolicitante, guiaConsulta.Procedimento.TabelaProcedimento.Codigo,
				guiaConsulta.Procedimento.Codigo, guiaConsulta.Procedimento.Descricao, guiaConsulta.ContratadoConvenio.CodigoNaOperadora,
				guiaConsulta.ContratadoConvenio.Contratado.Nome, guiaConsulta.ContratadoConvenio.Contratado.Cnes, (int)atendimento.CaraterAtendimento);

			guiaConsultaVm.XmlEnvio = solicitacaoProcedimentoWs.ToXmlString();

			var url = guiaConsulta.ContratadoConvenio.Convenio.RetornaUrlTissSolicitacaoProcedimento(VersaoTiss.V30401);
			_servicoSoap.SoapRequest(url, null, solicitacaoProcedimentoWs.ToXmlOmitXmlDeclaration(), ContentType.TextXml, null, string.Empty, _xmlnSoap);

			// Unlike the eligibility check, the SoapRequest result is not read; any message left
			// on the SOAP service is treated as failure and turned into a glosa status with no
			// code.
			if (_servicoSoap.Mensagens.Any())
			{
				guiaConsultaVm.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(null, _servicoSoap.Mensagens.ToStringList());
				return guiaConsultaVm;
			}

			var autorizacao = XmlTools.XmlToObject<autorizacaoProcedimentoWS>(_servicoSoap.ResponseContentBody);
			guiaConsultaVm.XmlRetorno = _servicoSoap.ResponseContentBody;

			// GetDados splits the reply into either a refusal reason or an authorization; the code
			// below relies on autorizacaoServ being set whenever motivoGlosa is null.
			autorizacao.GetDados(out ct_motivoGlosa motivoGlosa, out ctm_autorizacaoServico autorizacaoServ);

			if (motivoGlosa != null)
			{
				guiaConsultaVm.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(motivoGlosa.codigoGlosa.ToInt(), motivoGlosa.descricaoGlosa);
				return guiaConsultaVm;
			}

			// Denial precedence: a request-level refusal returned early above; otherwise
			// service-level reasons win over those of the first authorized item. Only the first
			// reason of a list is used, and the status fields below are still filled after a
			// denial.
			if (autorizacaoServ.motivosNegativa != null)
			{
				guiaConsultaVm.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(autorizacaoServ.motivosNegativa.FirstOrDefault()?.codigoGlosa.ToInt(), autorizacaoServ.motivosNegativa.FirstOrDefault()?.descricaoGlosa);
			}
			else
			{
				var servicoAutorizado = autorizacaoServ.servicosAutorizados.FirstOrDefault();
				if (servicoAutorizado?.motivosNegativa != null)
				{
					guiaConsultaVm.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(servicoAutorizado.motivosNegativa.FirstOrDefault()?.codigoGlosa.ToInt(), servicoAutorizado.motivosNegativa.FirstOrDefault()?.descricaoGlosa);
				}
			}

			var dataAtual = DateTime.Now;
			var dtaut = autorizacaoServ.dadosAutorizacao.dataAutorizacao;
			// The numeric statusSolicitacao code is cast straight to the enum, so enum values must
			// match the TISS codes.
			guiaConsultaVm.StatusSolicitacao = (StatusSolicitacao)autorizacaoServ.statusSolicitacao.ToInt();
			guiaConsultaVm.NumeroGuiaOperadora = autorizacaoServ.dadosAutorizacao.numeroGuiaOperadora;
			// Keeps the authorization day from the reply but takes the time of day from the local
			// clock; a reply date with the clock at 14:05:30 yields that date at 14:05:30.
			guiaConsultaVm.DataAutorizacao = new DateTime(dtaut.Year, dtaut.Month, dtaut.Day, dataAtual.Hour, dataAtual.Minute, dataAtual.Second);
			guiaConsultaVm.DataValidade = autorizacaoServ.dadosAutorizacao.dataValidadeSenha;
			return guiaConsultaVm;
		}

		public GuiaConsultaVm StatusAutorizacaoGuiaConsulta(GuiaConsulta guiaConsulta)
		{
			var guiaConsultaVm = new GuiaConsultaVm();
			// Built inline instead of through Util; the newborn flag is fixed to N and the
			// beneficiary name and CNS come from BeneficiarioConvenio.Beneficiario.
			var solicitacaoStatusAutorizacaoWs = new solicitacaoStatusAutorizacaoWS
			{
				cabecalho = Util.RetornaCabecalhoTransacao(dm_tipoTransacao.SOLICITA_STATUS_AUTORIZACAO, guiaConsulta.SequencialTransacao, guiaConsulta.ContratadoConvenio.CodigoNaOperadora, guiaConsulta.ContratadoConvenio.Convenio.RegistroAns),
				solicitacaoStatusAutorizacao = new ct_autorizacaoSolicitaStatus
				{
					identificacaoSolicitacao = new ct_guiaCabecalho
					{
						registroANS = guiaConsulta.BeneficiarioConvenio.Convenio.RegistroAns,
						numeroGuiaPrestador = guiaConsulta.NumeroGuiaPrestador
					},
					dadosBeneficiario = new ct_beneficiarioDados
					{
						numeroCarteira = guiaConsulta.BeneficiarioConvenio.NumeroCartao,
						atendimentoRN = dm_simNao.N,
						nomeBeneficiario = guiaConsulta.BeneficiarioConvenio.Beneficiario.Nome,
						numeroCNS = guiaConsulta.BeneficiarioConvenio.Beneficiario.NumeroCns
					},
					dadosContratado = new ct_contratadoDados
					{
						Item = guiaConsulta.ContratadoConvenio.CodigoNaOperadora,
						ItemElementName = ItemChoiceType1.codigoPrestadorNaOperadora,
						nomeContratado = guiaConsulta.ContratadoConvenio.Contratado.Nome
					}
				}
			};

			guiaConsultaVm.XmlEnvio = solicitacaoStatusAutorizacaoWs.ToXmlString();

			var url = guiaConsulta.ContratadoConvenio.Convenio.RetornaUrlTissSolicitacaoStatusAutorizacao(VersaoTiss.V30401);
			_servicoSoap.SoapRequest(url, null, solicitacaoStatusAutorizacaoWs.ToXmlOmitXmlDeclaration(), ContentType.TextXml, null, string.Empty, _xmlnSoap);

			// As in SolicitacaoConsulta, any message left in the SOAP service after the call is
			// turned into a denial status before the response body is parsed.
			if (_servicoSoap.Mensagens.Any())
			{
				guiaConsultaVm.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(null, _servicoSoap.Mensagens.ToStringList());
				return guiaConsultaVm;
			}

			// The status reply is parsed into situacaoAutorizacaoWS and then handled with the same
			// denial precedence as the authorization request.
			var autorizacao = XmlTools.XmlToObject<situacaoAutorizacaoWS>(_servicoSoap.ResponseContentBody);
			guiaConsultaVm.XmlRetorno = _servicoSoap.ResponseContentBody;

			autorizacao.GetDadosAutorizacaoServico(out ct_motivoGlosa motivoGlosa, out ctm_autorizacaoServico autorizacaoServ);

			if (motivoGlosa != null)
			{
				guiaConsultaVm.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(motivoGlosa.codigoGlosa.ToInt(), motivoGlosa.descricaoGlosa);
				return guiaConsultaVm;
			}

			if (autorizacaoServ.motivosNegativa != null)
			{
				guiaConsultaVm.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(autorizacaoServ.motivosNegativa.FirstOrDefault()?.codigoGlosa.ToInt(), autorizacaoServ.motivosNegativa.FirstOrDefault()?.descricaoGlosa);
			}
			else
			{
				var servicoAutorizado = autorizacaoServ.servicosAutorizados.FirstOrDefault();
				if (servicoAutorizado?.motivosNegativa != null)
				{
					guiaConsultaVm.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(servicoAutorizado.motivosNegativa.FirstOrDefault()?.codigoGlosa.ToInt(), servicoAutorizado.motivosNegativa.FirstOrDefault()?.descricaoGlosa);
				}
			}

			guiaConsultaVm.StatusSolicitacao = (StatusSolicitacao)autorizacaoServ.statusSolicitacao.ToInt();
			guiaConsultaVm.NumeroGuiaOperadora = autorizacaoServ.dadosAutorizacao.numeroGuiaOperadora;
			// Unlike SolicitacaoConsulta, the authorization date is copied as returned, without
			// replacing its time of day.
			guiaConsultaVm.DataAutorizacao = autorizacaoServ.dadosAutorizacao.dataAutorizacao;
			guiaConsultaVm.DataValidade = autorizacaoServ.dadosAutorizacao.dataValidadeSenha;

			return guiaConsultaVm;
		}

		public GuiaConsultaVm CancelaGuiaConsulta(GuiaConsulta guiaConsulta)
		{
			var guiaConsultaVm = new GuiaConsultaVm();

			// Cancels a single guide of type Item1, identified by both the provider's and the
			// operator's guide numbers, with an empty protocol number.
			var cancelaGuiaWs = new cancelaGuiaWS
			{
				cabecalho = Util.RetornaCabecalhoTransacao(dm_tipoTransacao.CANCELA_GUIA, guiaConsulta.SequencialTransacao,
				guiaConsulta.ContratadoConvenio.CodigoNaOperadora, guiaConsulta.ContratadoConvenio.Convenio.RegistroAns),
				cancelaGuia = new ct_guiaCancelamento
				{
					tipoGuia = dm_tipoGuia.Item1,
					dadosPrestador = new ct_contratadoDados
					{
						Item = guiaConsulta.ContratadoConvenio.CodigoNaOperadora,
						ItemElementName = ItemChoiceType1.codigoPrestadorNaOperadora,
						nomeContratado = guiaConsulta.ContratadoConvenio.Contratado.Nome
					},
					numeroProtocolo = "",
					guiasCancelamento = new[]
					{
						new ct_guiaCancelamentoGuiasCancelamento
						{
							numeroGuiaPrestador = guiaConsulta.NumeroGuiaPrestador,
							numeroGuiaOperadora = guiaConsulta.NumeroGuiaOperadora
						}
					}
				}
			};

			var url = guiaConsulta.ContratadoConvenio.Convenio.RetornaUrlTissCancelaGuia(VersaoTiss.V30401);
			// XmlEnvio is stored after the URL is resolved; it is the same request that is sent on
			// the next line.
			guiaConsultaVm.XmlEnvio = cancelaGuiaWs.ToXmlString();
			_servicoSoap.SoapRequest(url, null, cancelaGuiaWs.ToXmlOmitXmlDeclaration(), ContentType.TextXml, null, string.Empty, _xmlnSoap);

			// As with the status query, SOAP messages are checked before the response body is
			// parsed.
			if (_servicoSoap.Mensagens.Any())
			{
				guiaConsultaVm.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(null, _servicoSoap.Mensagens.ToStringList());
				return guiaConsultaVm;
			}

			var reciboCancelaGuiaWs = XmlTools.XmlToObject<reciboCancelaGuiaWS>(_servicoSoap.ResponseContentBody);
			guiaConsultaVm.XmlRetorno = _servicoSoap.ResponseContentBody;

			// GetDados yields either a refusal reason or a cancellation receipt; the receipt is
			// used only when no refusal was returned.
			reciboCancelaGuiaWs.GetDados(out ct_motivoGlosa motivoGlosa, out ct_guiaCancelamentoRecibo recibo);

			if (motivoGlosa != null)
			{
				guiaConsultaVm.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(motivoGlosa.codigoGlosa.ToInt(), motivoGlosa.descricaoGlosa);
				return guiaConsultaVm;
			}

			// The receipt can list several guides, so the entry is matched on the provider guide
			// number; if none matches, StatusCancelamento keeps its default value.
			var guiaRetorno = recibo.guiasCanceladas.FirstOrDefault(x => x.numeroGuiaPrestador == guiaConsulta.NumeroGuiaPrestador);

			if (guiaRetorno != null)
			{
				// The numeric cancellation status code is cast directly to the StatusCancelamento
				// enum.
				guiaConsultaVm.StatusCancelamento = (StatusCancelamento)guiaRetorno.statusCancelamento.ToInt();
			}

			return guiaConsultaVm;
		}
	}
}
