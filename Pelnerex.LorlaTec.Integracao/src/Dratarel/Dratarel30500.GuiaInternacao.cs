/*
 * Builds and sends three TISS 3.05.00 SOAP transactions for a hospital admission guide: requesting
 * authorization, cancelling the guide, and querying the status of its authorization. Each method
 * follows the same path. It builds a header with Util.RetornaCabecalhoTransacao, fills the body
 * from the GuiaInternacao entity, gets the endpoint URL from the Convenio, records the outgoing
 * XML, calls the shared _servicoSoap, and maps the parsed reply into a new GuiaInternacaoVm.
 * Results come back through the _servicoSoap fields Mensagens and ResponseContentBody, so each
 * method reads them right after its own SoapRequest call, before any other request can replace
 * them. Failures are reported through StatusGlosa, built by _servicoGlosa.
 */
using Pelnerex.LorlaTec.Dominio.Entidades;
using Pelnerex.LorlaTec.Dominio.ObjetosValor;
using Pelnerex.LorlaTec.Dominio.Servicos;
using Pelnerex.LorlaTec.Integracao.ViewModels;
using Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30500;
using Pelnerex.WebService.Dominio.Servicos;
using Fenbetec.Dominio.Extensoes;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using Pelnerex.WebService.Dominio.ObjetosValor;

namespace Pelnerex.LorlaTec.Integracao.Dratarel
{
    public partial class Dratarel30500
    {
        /// <summary>
        /// solicitacao e guia de internacao
        /// </summary>
        public GuiaInternacaoVm SolicitacaoGuiaInternacao(GuiaInternacao guiaInternacao)
        {
            // This view model is returned on every exit path. It is filled only up to the step
            // where processing stopped, so authorization fields can be unset whenever StatusGlosa
            // was set.
            var guiaInternacaoVm = new GuiaInternacaoVm();

            // The header uses the SOLICITACAO_PROCEDIMENTOS transaction type. The provider is
            // identified by its code at the operator, and the ANS registry comes from the
            // requesting provider's Convenio.
            var soap = new solicitacaoProcedimentoWS()
            {
                cabecalho = Util.RetornaCabecalhoTransacao(dm_tipoTransacao.SOLICITACAO_PROCEDIMENTOS, guiaInternacao.SequencialTransacao, guiaInternacao.ContratadoConvenioSolicitante.CodigoNaOperadora, guiaInternacao.ContratadoConvenioSolicitante.Convenio.RegistroAns, ItemChoiceType.codigoPrestadorNaOperadora, true),

            };

            // The beneficiary block combines the card number, name and CNS with the AtendimentoRn
            // flag taken from the guide.
            var solicitacaoGuiaInternacao = new ctm_internacaoSolicitacaoGuia()
            {
                registroANS = guiaInternacao.ContratadoConvenioSolicitante.Convenio.RegistroAns,
                numeroGuiaPrestador = guiaInternacao.NumeroGuiaPrestador,
                dadosBeneficiario = Util.RetornaCt_beneficiarioDados(guiaInternacao.BeneficiarioConvenio.NumeroCartao, guiaInternacao.BeneficiarioConvenio.Beneficiario.Nome, guiaInternacao.BeneficiarioConvenio.Beneficiario.NumeroCns, guiaInternacao.AtendimentoRn)
            };

            // ProfissionalSolicitante is cast to UsuarioMed only to read Nome. At runtime the cast
            // throws InvalidCastException if the object is of another type. The council, UF and
            // CBO are integer codes turned into TISS enums by Util.
            solicitacaoGuiaInternacao.identificacaoSolicitante = new ctm_internacaoSolicitacaoGuiaIdentificacaoSolicitante()
            {
                dadosDoContratado = new ct_contratadoDados()
                {
                    Item = guiaInternacao.ContratadoConvenioSolicitante.CodigoNaOperadora,
                    ItemElementName = ItemChoiceType1.codigoPrestadorNaOperadora,
                    nomeContratado = guiaInternacao.ContratadoConvenioSolicitante.Contratado.Nome
                },
                dadosProfissionalContratado = new ct_contratadoProfissionalDados()
                {
                    nomeProfissional = ((UsuarioMed)guiaInternacao.ProfissionalSolicitante).Nome,
                    conselhoProfissional = Util.IntToEnumConselhoProfissional(guiaInternacao.ProfissionalSolicitante.ConselhoProfissional.Codigo),
                    numeroConselhoProfissional = guiaInternacao.ProfissionalSolicitante.NumeroConselhoProfissional,
                    UF = Util.IntToEnumUf(guiaInternacao.ProfissionalSolicitante.UfConselho.Codigo),
                    CBOS = Util.IntToEnumCbo(guiaInternacao.CboProfissionalSolicitante.Codigo)
                },
            };

            // The hospital asked to admit the patient is identified by its own code at the
            // operator, separate from the requesting provider.
            solicitacaoGuiaInternacao.dadosHospitalSolicitado = new ctm_internacaoSolicitacaoGuiaDadosHospitalSolicitado()
            {
                codigoIndicadonaOperadora = guiaInternacao.HospitalConvenioSolicitado.CodigoNaOperadora,
                nomeContratadoIndicado = guiaInternacao.HospitalConvenioSolicitado.Contratado.Nome,
                dataSugeridaInternacao = guiaInternacao.DataSugeridaInternacao
            };

            // Domain enums are cast to int before being parsed into TISS enums, so their numeric
            // values must match the codes the Util parsers expect. The OPME and chemotherapy
            // indicators are sent as N on every request.
            solicitacaoGuiaInternacao.dadosInternacao = new ctm_internacaoSolicitacaoGuiaDadosInternacao()
            {
                caraterAtendimento = Util.CaraterAtendimentoParse((int)guiaInternacao.CaraterAtendimento),
                tipoInternacao = Util.TipoInternacaoParse((int)guiaInternacao.TipoInternacao),
                regimeInternacao = Util.RegimenternacaoParse((int)guiaInternacao.RegimeInternacao),
                qtDiariasSolicitadas = guiaInternacao.QuantidadeDiariaSolicitada.ToString(),
                indicadorOPME = dm_simNao.N,
                indicadorQuimio = dm_simNao.N,
                indicacaoClinica = guiaInternacao.IndicacaoClinica
            };

            // The request date and observation are copied straight from the entity, with no
            // conversion.
            solicitacaoGuiaInternacao.dataSolicitacao = guiaInternacao.DataSolicitacao;
            solicitacaoGuiaInternacao.observacao = guiaInternacao.Observacao;

            // diagnosticoCID is an array with exactly one element, the principal CID code. When
            // CidPrincipal is null, that single element is null rather than the array being empty.
            solicitacaoGuiaInternacao.hipotesesDiagnosticas = new ctm_internacaoSolicitacaoGuiaHipotesesDiagnosticas()
            {
                indicadorAcidente = Util.IndicacaoAcidenteParse((int)guiaInternacao.IndicacaoAcidente),
                diagnosticoCID = new List<string> { guiaInternacao.CidPrincipal?.Codigo }.ToArray()
            };

            // Each entry of guiaInternacao.Procedimentos becomes one requested procedure, in the
            // same order. The quantity is formatted with InvariantCulture so the text does not
            // depend on the server's culture.
            solicitacaoGuiaInternacao.procedimentosSolicitados = guiaInternacao.Procedimentos
                .Select(procedimentoSolicitado => new ctm_internacaoSolicitacaoGuiaProcedimentosSolicitados()
                {
                    procedimento = new ct_procedimentoDados()
                    {
                        codigoTabela = Util.IntToEnumTabela(procedimentoSolicitado.Procedimento.TabelaProcedimento.Codigo),
                        codigoProcedimento = procedimentoSolicitado.Procedimento.Codigo,
                        descricaoProcedimento = procedimentoSolicitado.Procedimento.Descricao
                    },
                    quantidadeSolicitada = procedimentoSolicitado.QuantidadeSolicitada.ToString(CultureInfo.InvariantCulture)
                }).ToArray();

            // The admission guide goes into the choice Item of the solicitacaoProcedimento
            // element.
            soap.solicitacaoProcedimento = new ct_solicitacaoProcedimento() { Item = solicitacaoGuiaInternacao };

            // The endpoint URL is chosen per Convenio for TISS version V30500.
            var url = guiaInternacao.ContratadoConvenioSolicitante.Convenio
                .RetornaUrlTissSolicitacaoProcedimento(VersaoTiss.V30500);

            // XmlEnvio is set before sending, so the outgoing XML is kept even when the exchange
            // fails.
            guiaInternacaoVm.XmlEnvio = soap.ToXmlString();

            // The body actually sent is a separate serialization from the one stored in XmlEnvio,
            // and it omits the XML declaration.
            _servicoSoap.SoapRequest(url, null, soap.ToXmlOmitXmlDeclaration(true, true, true), ContentType.TextXml, null, string.Empty, _xmlnSoap, null, 100000);

            // Any entry in Mensagens is treated as a failed exchange. The glosa is built from the
            // message texts with no code, the response body is not parsed, and XmlRetorno stays
            // unset.
            if (_servicoSoap.Mensagens.Any())
            {
                guiaInternacaoVm.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(null, _servicoSoap.Mensagens.ToStringList());
                return guiaInternacaoVm;
            }

            // The reply body is deserialized into autorizacaoProcedimentoWS before being kept as
            // XmlRetorno.
            var autorizacaoProcedimentoWs = _servicoSoap.ResponseContentBody.XmlToObject<autorizacaoProcedimentoWS>();

            guiaInternacaoVm.XmlRetorno = _servicoSoap.ResponseContentBody;

            // GetDadosInternacao splits the reply into either a glosa or an authorization result.
            // A glosa is checked first and ends processing.
            autorizacaoProcedimentoWs.GetDadosInternacao(out var glosa, out var resultado);

            if (glosa != null)
            {
                guiaInternacaoVm.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(glosa.codigoGlosa.ToInt(), glosa.descricaoGlosa);
                return guiaInternacaoVm;
            }

            // The status arrives as text. It is converted to int and cast to StatusSolicitacao, so
            // for example "1" becomes the enum member whose value is 1.
            guiaInternacaoVm.StatusSolicitacao = (StatusSolicitacao)resultado.autorizacaoDosServicos.statusSolicitacao.ToInt();

            guiaInternacaoVm.NumeroGuiaOperadora = resultado.autorizacaoDosServicos.dadosAutorizacao.numeroGuiaOperadora;
            guiaInternacaoVm.DataAutorizacao = resultado.autorizacaoDosServicos.dadosAutorizacao.dataAutorizacao;

            guiaInternacaoVm.DataValidade = resultado.autorizacaoDosServicos.dadosAutorizacao.dataValidadeSenha;

            // When the whole request carries denial reasons, only the first code and description
            // are reported. The method then returns without listing any authorized services.
            if (resultado.autorizacaoDosServicos.motivosNegativa != null)
            {
                guiaInternacaoVm.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(resultado.autorizacaoDosServicos.motivosNegativa.FirstOrDefault()?.codigoGlosa.ToInt(), resultado.autorizacaoDosServicos.motivosNegativa.FirstOrDefault()?.descricaoGlosa);
                return guiaInternacaoVm;
            }

            // Each authorized service is mapped with its table code converted from text to int. A
            // denial on an individual service uses only that service's first reason and does not
            // stop the loop.
            foreach (var procedimentoAutorizado in resultado.autorizacaoDosServicos.servicosAutorizados)
            {
                var servicoAutorizadoVm = new ServicoAutorizadoVm()
                {
                    CodigoTabela = procedimentoAutorizado.procedimento.codigoTabela.ToInt(),
                    CodigoProcedimento = procedimentoAutorizado.procedimento.codigoProcedimento,
                    QuantidadeAutorizada = procedimentoAutorizado.quantidadeAutorizada,
                };

                if (procedimentoAutorizado.motivosNegativa != null)
                {
                    servicoAutorizadoVm.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(procedimentoAutorizado.motivosNegativa.FirstOrDefault()?.codigoGlosa.ToInt(), procedimentoAutorizado.motivosNegativa.FirstOrDefault()?.descricaoGlosa);
                }

                guiaInternacaoVm.ServicosAutorizadosVm.Add(servicoAutorizadoVm);
            }

            return guiaInternacaoVm;
        }

        /// <summary>
        /// Cancelamento de guia de internacao
        /// </summary>
        public GuiaInternacaoVm CancelaGuiaInternacao(GuiaInternacao guiaInternacao)
        {
            // Cancelling reuses the requesting provider's identification and the guide's
            // sequential number for the CANCELA_GUIA header.
            var guiaInternacaoVm = new GuiaInternacaoVm();

            // The cancellation names exactly one guide, identified by both the provider's and the
            // operator's guide numbers.
            var cancelaGuiaSoap = new cancelaGuiaWS
            {
                cabecalho = Util.RetornaCabecalhoTransacao(dm_tipoTransacao.CANCELA_GUIA, guiaInternacao.SequencialTransacao, guiaInternacao.ContratadoConvenioSolicitante.CodigoNaOperadora, guiaInternacao.ContratadoConvenioSolicitante.Convenio.RegistroAns, ItemChoiceType.codigoPrestadorNaOperadora, true),
                cancelaGuia = new ct_guiaCancelamento
                {
                    tipoGuia = dm_tipoGuia.Item1,
                    dadosPrestador = new ct_contratadoDados { Item = guiaInternacao.ContratadoConvenioSolicitante.CodigoNaOperadora, ItemElementName = ItemChoiceType1.codigoPrestadorNaOperadora, nomeContratado = guiaInternacao.ContratadoConvenioSolicitante.Contratado.Nome },
                    numeroProtocolo = "",
                    guiasCancelamento = new[]
                    {
                        new ct_guiaCancelamentoGuiasCancelamento
                        {
                            numeroGuiaPrestador = guiaInternacao.NumeroGuiaPrestador,
                            numeroGuiaOperadora = guiaInternacao.NumeroGuiaOperadora
                        }
                    }
                }
            };
            // The cancellation endpoint is resolved from the same Convenio as the authorization
            // request, for version V30500.
            var url = guiaInternacao.ContratadoConvenioSolicitante.Convenio
                .RetornaUrlTissCancelaGuia(VersaoTiss.V30500);

            // The outgoing XML is recorded before sending, as in the other two transactions.
            guiaInternacaoVm.XmlEnvio = cancelaGuiaSoap.ToXmlString();

            _servicoSoap.SoapRequest(url, null, cancelaGuiaSoap.ToXmlOmitXmlDeclaration(true, true, true), ContentType.TextXml, null, string.Empty, _xmlnSoap, null, 100000);

            // As in the admission request, Mensagens is checked before the response body is
            // parsed.
            if (_servicoSoap.Mensagens.Any())
            {
                guiaInternacaoVm.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(null, _servicoSoap.Mensagens.ToStringList());
                return guiaInternacaoVm;
            }

            // The reply is deserialized as reciboCancelaGuiaWS, and its raw text is kept in
            // XmlRetorno.
            var respostaCancelaGuia = _servicoSoap.ResponseContentBody.XmlToObject<reciboCancelaGuiaWS>();

            guiaInternacaoVm.XmlRetorno = _servicoSoap.ResponseContentBody;

            // GetDados yields either a glosa, which ends processing, or the cancellation receipt.
            respostaCancelaGuia.GetDados(out var glosa, out var reciboCancelaGuia);

            if (glosa != null)
            {
                guiaInternacaoVm.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(glosa.codigoGlosa.ToInt(), glosa.descricaoGlosa);
                return guiaInternacaoVm;
            }

            // The receipt may list several guides, so the entry is found by the provider guide
            // number. When there is no match, StatusCancelamento keeps its default value.
            var dadosGuia = reciboCancelaGuia.guiasCanceladas.FirstOrDefault(x => x.numeroGuiaPrestador == guiaInternacao.NumeroGuiaPrestador);

            if (dadosGuia != null)
            {
                // The status text is converted to int and cast to StatusCancelamento in the same
                // way as the authorization status.
                guiaInternacaoVm.StatusCancelamento = (StatusCancelamento)dadosGuia.statusCancelamento.ToInt();
            }

            return guiaInternacaoVm;
        }

        /// <summary>
        /// Status da autorização de guia
        /// </summary>
        public GuiaInternacaoVm StatusAutorizacaoGuiaInternacao(GuiaInternacao guiaInternacao)
        {
            // Status queries send the identifying data only; no procedures are included.
            var guiaInternacaoVm = new GuiaInternacaoVm();

            // The header uses SOLICITA_STATUS_AUTORIZACAO. The registroANS inside the
            // identification comes from the beneficiary's Convenio, whereas the header takes it
            // from the requesting provider's Convenio. atendimentoRN is sent as N here regardless
            // of the guide's AtendimentoRn flag.
            var soap = new solicitacaoStatusAutorizacaoWS
            {
                cabecalho = Util.RetornaCabecalhoTransacao(dm_tipoTransacao.SOLICITA_STATUS_AUTORIZACAO, guiaInternacao.SequencialTransacao, guiaInternacao.ContratadoConvenioSolicitante.CodigoNaOperadora, guiaInternacao.ContratadoConvenioSolicitante.Convenio.RegistroAns, ItemChoiceType.codigoPrestadorNaOperadora, true),
                solicitacaoStatusAutorizacao = new ct_autorizacaoSolicitaStatus
                {
                    identificacaoSolicitacao = new ct_guiaCabecalho
                    {
                        registroANS = guiaInternacao.BeneficiarioConvenio.Convenio.RegistroAns,
                        numeroGuiaPrestador = guiaInternacao.NumeroGuiaPrestador
                    },
                    dadosBeneficiario = new ct_beneficiarioDados
                    {
                        numeroCarteira = guiaInternacao.BeneficiarioConvenio.NumeroCartao,
                        atendimentoRN = dm_simNao.N,
                        nomeBeneficiario = guiaInternacao.BeneficiarioConvenio.Beneficiario.Nome,
                        numeroCNS = guiaInternacao.BeneficiarioConvenio.Beneficiario.NumeroCns
                    },
                    dadosContratado = new ct_contratadoDados
                    {
                        Item = guiaInternacao.ContratadoConvenioSolicitante.CodigoNaOperadora,
                        ItemElementName = ItemChoiceType1.codigoPrestadorNaOperadora,
                        nomeContratado = guiaInternacao.ContratadoConvenioSolicitante.Contratado.Nome,
                    }
                }
            };

            // The status-query endpoint is resolved per Convenio for version V30500.
            var url = guiaInternacao.ContratadoConvenioSolicitante.Convenio
                .RetornaUrlTissSolicitacaoStatusAutorizacao(VersaoTiss.V30500);

            guiaInternacaoVm.XmlEnvio = soap.ToXmlString();

            _servicoSoap.SoapRequest(url, null, soap.ToXmlOmitXmlDeclaration(true, true, true), ContentType.TextXml, null, string.Empty, _xmlnSoap, null, 100000);

            // As in the other transactions, messages from the SOAP call produce a code-less glosa
            // and an early return.
            if (_servicoSoap.Mensagens.Any())
            {
                guiaInternacaoVm.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(null, _servicoSoap.Mensagens.ToStringList());
                return guiaInternacaoVm;
            }

            // The reply is deserialized as situacaoAutorizacaoWS. Its authorization block is read
            // with the same fields as the request reply.
            var situacaoAutorizacaoWs = _servicoSoap.ResponseContentBody.XmlToObject<situacaoAutorizacaoWS>();

            guiaInternacaoVm.XmlRetorno = _servicoSoap.ResponseContentBody;

            // GetDadosAutorizacaoInternacao yields either a glosa or the result, and the glosa
            // takes precedence.
            situacaoAutorizacaoWs.GetDadosAutorizacaoInternacao(out var glosa, out var resultado);

            if (glosa != null)
            {
                guiaInternacaoVm.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(glosa.codigoGlosa.ToInt(), glosa.descricaoGlosa);
                return guiaInternacaoVm;
            }

            // Status, operator guide number, authorization date and password validity are mapped
            // exactly as in SolicitacaoGuiaInternacao.
            guiaInternacaoVm.StatusSolicitacao = (StatusSolicitacao)resultado.autorizacaoDosServicos.statusSolicitacao.ToInt();

            guiaInternacaoVm.NumeroGuiaOperadora = resultado.autorizacaoDosServicos.dadosAutorizacao.numeroGuiaOperadora;
            guiaInternacaoVm.DataAutorizacao = resultado.autorizacaoDosServicos.dadosAutorizacao.dataAutorizacao;

            guiaInternacaoVm.DataValidade = resultado.autorizacaoDosServicos.dadosAutorizacao.dataValidadeSenha;

            // Request-level denial reports only the first reason and skips the service list.
            if (resultado.autorizacaoDosServicos.motivosNegativa != null)
            {
                guiaInternacaoVm.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(resultado.autorizacaoDosServicos.motivosNegativa.FirstOrDefault()?.codigoGlosa.ToInt(), resultado.autorizacaoDosServicos.motivosNegativa.FirstOrDefault()?.descricaoGlosa);
                return guiaInternacaoVm;
            }

            // Services are mapped one by one, each keeping only its first denial reason when it
            // has any.
            foreach (var procedimentoAutorizado in resultado.autorizacaoDosServicos.servicosAutorizados)
            {
                var servicoAutorizadoVm = new ServicoAutorizadoVm()
                {
                    CodigoTabela = procedimentoAutorizado.procedimento.codigoTabela.ToInt(),
                    CodigoProcedimento = procedimentoAutorizado.procedimento.codigoProcedimento,
                    QuantidadeAutorizada = procedimentoAutorizado.quantidadeAutorizada,
                };

                if (procedimentoAutorizado.motivosNegativa != null)
                {
                    servicoAutorizadoVm.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(procedimentoAutorizado.motivosNegativa.FirstOrDefault()?.codigoGlosa.ToInt(), procedimentoAutorizado.motivosNegativa.FirstOrDefault()?.descricaoGlosa);
                }

                guiaInternacaoVm.ServicosAutorizadosVm.Add(servicoAutorizadoVm);
            }

            return guiaInternacaoVm;
        }
    }
}
