/*
 * Sends TISS 3.04.01 SOAP transactions to a health plan and maps the replies into view models for
 * the caller. Each method builds a request object from domain data and serializes it into XmlEnvio
 * before sending. It posts the request through the shared _servicoSoap and reads that service's
 * Mensagens and ResponseContentBody only after the call, so those members hold state from the
 * latest request. The response is then deserialized into the matching TISS type, split into a
 * denial branch and a success branch, and copied into the result. Denial reasons become glosa
 * status or text.
 */
namespace Pelnerex.LorlaTec.Integracao.Dratarel
{
    using Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30401;
    using Dominio.Entidades;
    using Dominio.ObjetosValor;
    using Dominio.Servicos;
    using Dominio.ViewModels.Tiss;
    using Integracao.ViewModels;
    using Fenbetec.Dominio.Extensoes;
    using Fenbetec.Dominio.ViewModels;
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Net;
    using WebService.Dominio.Servicos;
    using Pelnerex.WebService.Dominio.ObjetosValor;
    public partial class Dratarel30401
    {
        #region Métodos

        /// <summary>
        /// Método utilizado para consultar se o beneficiário está apto para acesso aos serviços.
        /// </summary>
        /// <param name="numeroCarteira">Número da carteira do beneficiário.</param>
        /// <param name="sequencialTransacao">Número sequencial da transação realizada.</param>
        /// <param name="contratadoConvenio">Informações do contratado junto ao convênio.</param>
        /// <param name="mensagens">Coleção de possíveis erros.</param>
        /// <returns>Informações de retorno da pergunta.</returns>
        public VerificaElegibilidadeVm PedidoElegibilidade(string numeroCarteira, string sequencialTransacao, ContratadoConvenio contratadoConvenio, List<Retorno> mensagens)
        {
            // The result is returned on every path, so callers always receive at least XmlEnvio,
            // and whatever later fields were filled before an early return.
            VerificaElegibilidadeVm result = new VerificaElegibilidadeVm();
            // The header combines the transaction type, the caller's sequence number, the provider
            // code at the operator and the plan's ANS registry. The beneficiary name is sent empty
            // and the card validity is set to the current moment, so only the card number
            // identifies the beneficiary.
            pedidoElegibilidadeWS tiss = new pedidoElegibilidadeWS()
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
                },
            };
            // Serialized before the call so the sent XML is kept even when the request fails.
            result.XmlEnvio = tiss.ToXmlString();

            // The endpoint comes from the plan's configuration for this TISS version, so each plan
            // can point to a different service.
            string urlTiss = contratadoConvenio.Convenio.RetornaUrlTissVerificaElegibilidade(VersaoTiss.V30401);
            // The last argument is the 100000 timeout value passed to the SOAP service. A false
            // return means the transport failed, and ResponseContentBody is not read in that case.
            if (!_servicoSoap.SoapRequest(urlTiss, null, tiss.ToXmlOmitXmlDeclaration(), ContentType.TextXml, null, string.Empty, _xmlnSoap, null, 100000))
            {
                // The error text joins the plan name with every message collected by the SOAP
                // service and is recorded with InternalServerError. The caller's list is the only
                // place this failure is reported, because result carries no error flag.
                mensagens.Add(new Exception("Erro na tentativa de integração com o convênio " + contratadoConvenio.Convenio.Nome + " - " + _servicoSoap.Mensagens.ToStringList()), HttpStatusCode.InternalServerError, null);
                return result;
            }


            // Read only after a successful request, because ResponseContentBody belongs to the
            // shared service and reflects its last call.
            respostaElegibilidadeWS respostaElegibilidade = _servicoSoap.ResponseContentBody.XmlToObject<respostaElegibilidadeWS>();
            result.XmlRetorno = _servicoSoap.ResponseContentBody;

            // The reply's Item holds either a denial (ct_motivoGlosa) or a receipt. A denial ends
            // processing with only the reasons text set.
            if (respostaElegibilidade.respostaElegibilidade.Item.GetType() == typeof(ct_motivoGlosa))
            {
                ct_motivoGlosa motivoGlosa = respostaElegibilidade.respostaElegibilidade.Item as ct_motivoGlosa;
                result.MotivosNegativa = motivoGlosa.MotivoGlosaToString();
                return result;
            }

            // The `as` cast gives null when Item is neither a denial nor a receipt, which the next
            // check reports as a serialization error.
            ct_elegibilidadeRecibo reciboElegibilidade = respostaElegibilidade.respostaElegibilidade.Item as ct_elegibilidadeRecibo;

            if (reciboElegibilidade == null)
            {
                mensagens.Add(new Exception("Erro na serialização do recibo de elegibilidade!"), HttpStatusCode.InternalServerError, null);
                return result;
            }

            result.NumeroCarteira = reciboElegibilidade.numeroCarteira;
            result.ValidadeCarteira = reciboElegibilidade.validadeCarteira;
            result.NomeBeneficiario = reciboElegibilidade.nomeBeneficiario;
            result.NumeroCns = reciboElegibilidade.numeroCNS;
            // A receipt can still carry denial reasons, so MotivosNegativa may be filled even on
            // this path.
            result.MotivosNegativa = reciboElegibilidade.motivosNegativa.MotivosGlosaToString();
            return result;
        }

        /// <summary>
        /// Método que retorna as informações de negócio referente a guia de Solicitação de Prorrogação ou Ampliação da Internação.
        /// </summary>
        /// <param name="guiaInternacao">Informações da guia de Internação.</param>
        /// <returns>Informações de negócio da guia de Internação.</returns>
        public GuiaInternacaoVm SolicitacaoProrrogacaoGuiaInternacao(GuiaInternacao guiaInternacao)
        {
            // StatusGlosa is set on each failure path. StatusSolicitacao and the authorized
            // services are filled only when the operator returns an authorization.
            GuiaInternacaoVm result = new GuiaInternacaoVm();

            // The request is a prorrogacao item inside a procedure request. It refers to the
            // original guide through nrGuiaReferenciada. Integer codes for council, state, CBO and
            // table are converted to TISS enums by extension methods.
            solicitacaoProcedimentoWS tiss = new solicitacaoProcedimentoWS()
            {
                cabecalho = Util.RetornaCabecalhoTransacao(dm_tipoTransacao.SOLICITACAO_PROCEDIMENTOS, guiaInternacao.SequencialTransacao, guiaInternacao.ContratadoConvenioSolicitante.CodigoNaOperadora, guiaInternacao.ContratadoConvenioSolicitante.Convenio.RegistroAns),
                solicitacaoProcedimento = new ct_solicitacaoProcedimento
                {
                    Item = new ctm_prorrogacaoSolicitacaoGuia
                    {
                        registroANS = guiaInternacao.ContratadoConvenioSolicitante.Convenio.RegistroAns,
                        numeroGuiaPrestador = guiaInternacao.NumeroGuiaPrestador,
                        nrGuiaReferenciada = guiaInternacao.NumeroGuiaReferenciada,

                        dadosBeneficiario = new ctm_prorrogacaoSolicitacaoGuiaDadosBeneficiario
                        {
                            numeroCarteira = guiaInternacao.BeneficiarioConvenio.NumeroCartao,
                            nomeBeneficiario = guiaInternacao.BeneficiarioConvenio.Beneficiario.Nome
                        },

                        dadosContratadoSolicitante = new ct_contratadoDados
                        {
                            Item = guiaInternacao.ContratadoConvenioSolicitante.CodigoNaOperadora,
                            ItemElementName = ItemChoiceType1.codigoPrestadorNaOperadora,
                            nomeContratado = guiaInternacao.ContratadoConvenioSolicitante.Contratado.Nome,
                        },
                        dadosProfissionalSolicitante = new ct_contratadoProfissionalDados
                        {
                            nomeProfissional = guiaInternacao.ProfissionalSolicitante.Nome,
                            conselhoProfissional = guiaInternacao.ProfissionalSolicitante.ConselhoProfissional.Codigo.IntToEnumConselhoProfissional(),
                            numeroConselhoProfissional = guiaInternacao.ProfissionalSolicitante.NumeroConselhoProfissional,
                            UF = guiaInternacao.ProfissionalSolicitante.UfConselho.Codigo.IntToEnumUf(),
                            CBOS = guiaInternacao.CboProfissionalSolicitante.Codigo.IntToEnumCbo(),
                        },
                        dadosInternacao = new ctm_prorrogacaoSolicitacaoGuiaDadosInternacao
                        {
                            qtDiariasAdicionais = guiaInternacao.QuantidadeDiariaSolicitada.ToString(),
                            indicacaoClinica = guiaInternacao.IndicacaoClinica,
                        },
                        procedimentosAdicionais = guiaInternacao.Procedimentos.Select(x => new ctm_prorrogacaoSolicitacaoGuiaProcedimentosAdicionais
                        {
                            procedimento = new ct_procedimentoDados
                            {
                                codigoTabela = x.Procedimento.TabelaProcedimento.Codigo.IntToEnumTabela(),
                                codigoProcedimento = x.Procedimento.Codigo,
                                descricaoProcedimento = x.Procedimento.Descricao,
                            },
                            quantidadeSolicitada = x.QuantidadeSolicitada.ToString(CultureInfo.InvariantCulture),
                        }).ToArray(),
                        observacao = guiaInternacao.Observacao,
                        dataSolicitacao = guiaInternacao.DataSolicitacao,

                    }
                }
            };


            // Serialized before sending, for the same reason as in PedidoElegibilidade: the
            // outgoing XML survives a failed call.
            result.XmlEnvio = tiss.ToXmlString();

            string urlTiss = guiaInternacao.ContratadoConvenioSolicitante.Convenio.RetornaUrlTissSolicitacaoProcedimento(VersaoTiss.V30401);
            // The boolean result is not used here. Failure is detected through the service's
            // Mensagens collection instead.
            _servicoSoap.SoapRequest(urlTiss, null, tiss.ToXmlOmitXmlDeclaration(), ContentType.TextXml, null, string.Empty, _xmlnSoap, null, 100000);


            // Any SOAP message turns into a glosa status with no code, using the joined messages
            // as the description, and the method returns before parsing a body.
            if (_servicoSoap.Mensagens.Any())
            {
                result.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(null, _servicoSoap.Mensagens.ToStringList());
                return result;
            }

            autorizacaoProcedimentoWS respostaInternacao = _servicoSoap.ResponseContentBody.XmlToObject<autorizacaoProcedimentoWS>();
            result.XmlRetorno = _servicoSoap.ResponseContentBody;
            // GetDadosProrrogacao separates the reply into a transaction-level denial or an
            // authorization receipt. The code below expects exactly one of the two to be filled.
            respostaInternacao.GetDadosProrrogacao(out ct_motivoGlosa motivoGlosaTransacao, out ctm_autorizacaoProrrogacao reciboAutorizacao);

            // A transaction-level denial keeps only its code, converted to int, and its
            // description. No authorization fields are filled in that case.
            if (motivoGlosaTransacao != null)
            {
                result.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(motivoGlosaTransacao.codigoGlosa.ToInt(), motivoGlosaTransacao.descricaoGlosa);
                return result;
            }

            // The TISS status text is converted to int and cast to StatusSolicitacao, so the enum
            // values must match the TISS codes. For example, "1" becomes (StatusSolicitacao)1.
            result.StatusSolicitacao = (StatusSolicitacao)reciboAutorizacao.autorizacaoDosServicos.statusSolicitacao.ToInt();
            result.NumeroGuiaOperadora = reciboAutorizacao.autorizacaoDosServicos.dadosAutorizacao.numeroGuiaOperadora;
            result.DataAutorizacao = reciboAutorizacao.autorizacaoDosServicos.dadosAutorizacao.dataAutorizacao;
            result.DataValidade = reciboAutorizacao.autorizacaoDosServicos.dadosAutorizacao.dataValidadeSenha;

            // Only the first denial reason is used. An empty array gives a null code and
            // description through `?.`, and the method still returns without listing services.
            if (reciboAutorizacao.autorizacaoDosServicos.motivosNegativa != null)
            {
                result.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(reciboAutorizacao.autorizacaoDosServicos.motivosNegativa.FirstOrDefault()?.codigoGlosa.ToInt(), reciboAutorizacao.autorizacaoDosServicos.motivosNegativa.FirstOrDefault()?.descricaoGlosa);
                return result;
            }

            // Each authorized procedure is copied with its table code as an int, its procedure
            // code and its quantity.
            foreach (ct_procedimentoAutorizado servicoAutorizado in reciboAutorizacao.autorizacaoDosServicos.servicosAutorizados)
            {
                ServicoAutorizadoVm procedimentoAutorizado = new ServicoAutorizadoVm
                {
                    CodigoTabela = servicoAutorizado.procedimento.codigoTabela.ToInt(),
                    CodigoProcedimento = servicoAutorizado.procedimento.codigoProcedimento,
                    QuantidadeAutorizada = servicoAutorizado.quantidadeAutorizada,
                };

                // A per-procedure denial marks only that item, using its first reason. The loop
                // continues, so mixed outcomes are returned together.
                if (servicoAutorizado.motivosNegativa != null)
                {
                    procedimentoAutorizado.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(servicoAutorizado.motivosNegativa.FirstOrDefault()?.codigoGlosa.ToInt(), servicoAutorizado.motivosNegativa.FirstOrDefault()?.descricaoGlosa);
                }

                // ServicosAutorizadosVm is expected to be created by GuiaInternacaoVm itself,
                // since it is added to without being assigned here.
                result.ServicosAutorizadosVm.Add(procedimentoAutorizado);
            }

            // On this path StatusGlosa stays unset at guide level, which distinguishes a full
            // authorization from the denial returns above.
            return result;
        }

        #endregion
    }
}
