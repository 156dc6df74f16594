/*
 * Builds TISS 3.04.01 hospital admission messages from a domain GuiaInternacao, sends them to the
 * insurer's SOAP endpoint, and maps the reply into a GuiaInternacaoVm. Three operations are
 * covered: requesting admission authorization, cancelling the guide, and querying authorization
 * status. Each one builds a header tagged with its transaction type and the guide's
 * SequencialTransacao, adds an operation-specific body, looks up the insurer's URL for version
 * V30401, stores the outgoing XML, and calls _servicoSoap. It then reads _servicoSoap.Mensagens
 * and ResponseContentBody, so those reflect the latest request made on that shared instance. Every
 * failure path sets StatusGlosa through _servicoGlosa and returns early.
 */
using Pelnerex.LorlaTec.Dominio.ObjetosValor;
using Pelnerex.LorlaTec.Dominio.Servicos;
using Pelnerex.LorlaTec.Integracao.ViewModels;
using Pelnerex.WebService.Dominio.Servicos;
using Fenbetec.Dominio.Extensoes;
using System.Collections.Generic;
using System.Linq;
using TissV30401 = Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30401;
using static Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30401.Util;

namespace Pelnerex.LorlaTec.Integracao.Dratarel
{
    public partial class Dratarel30401
    {
        /// <summary>
        /// Sends an admission authorization request and returns either a denial in StatusGlosa or
        /// the authorization data plus one ServicoAutorizadoVm per authorized service. The entity's
        /// navigation properties (solicitor, insurer, beneficiary, professional, CBO, hospital) are
        /// dereferenced without checks. Only CidPrincipal is read with ?., so a null there is
        /// tolerated.
        /// </summary>
        public GuiaInternacaoVm SolicitacaoGuiaInternacao(Dominio.Entidades.GuiaInternacao guiaInternacao)
        {
            // Members that no path assigns keep their defaults, and callers use those defaults to
            // tell which outcome occurred.
            GuiaInternacaoVm guiaInternacaoVm = new GuiaInternacaoVm();

            // The header identifies the sender by its code at the insurer
            // (codigoPrestadorNaOperadora) and the insurer by its ANS registry, both taken from
            // ContratadoConvenioSolicitante.
            TissV30401.solicitacaoProcedimentoWS xmlSolicitacaoProcedimento = new TissV30401.solicitacaoProcedimentoWS()
            {
                cabecalho = TissV30401.Util.RetornaCabecalhoTransacao(
                TissV30401.dm_tipoTransacao.SOLICITACAO_PROCEDIMENTOS,
                guiaInternacao.SequencialTransacao,
                guiaInternacao.ContratadoConvenioSolicitante.CodigoNaOperadora,
                guiaInternacao.ContratadoConvenioSolicitante.Convenio.RegistroAns,
                TissV30401.ItemChoiceType.codigoPrestadorNaOperadora)
            };

            // OPME and chemotherapy indicators are always sent as N. diagnosticoCID always has
            // exactly one element, and that element is null when CidPrincipal is null. Procedures
            // map one to one in source order. Their quantity uses the invariant culture, so 1.5
            // becomes "1.5" even under a pt-BR culture. qtDiariasSolicitadas uses plain
            // ToString(), which follows the current culture. Enum values are cast to int before
            // being handed to the Util parse helpers.
            TissV30401.ctm_internacaoSolicitacaoGuia xmlInternacaoSolicitacaoGuia = new TissV30401.ctm_internacaoSolicitacaoGuia
            {
                registroANS = guiaInternacao.ContratadoConvenioSolicitante.Convenio.RegistroAns,
                numeroGuiaPrestador = guiaInternacao.NumeroGuiaPrestador,
                dadosBeneficiario = TissV30401.Util.RetornaCt_beneficiarioDados(
                guiaInternacao.BeneficiarioConvenio.NumeroCartao,
                guiaInternacao.BeneficiarioConvenio.Beneficiario.Nome,
                guiaInternacao.BeneficiarioConvenio.Beneficiario.NumeroCns,
                guiaInternacao.AtendimentoRn
                ),
                identificacaoSolicitante = new TissV30401.ctm_internacaoSolicitacaoGuiaIdentificacaoSolicitante()
                {
                    dadosDoContratado = new TissV30401.ct_contratadoDados()
                    {
                        Item = guiaInternacao.ContratadoConvenioSolicitante.CodigoNaOperadora,
                        ItemElementName = TissV30401.ItemChoiceType1.codigoPrestadorNaOperadora,
                        nomeContratado = guiaInternacao.ContratadoConvenioSolicitante.Contratado.Nome,
                    },
                    dadosProfissionalContratado = new TissV30401.ct_contratadoProfissionalDados()
                    {
                        nomeProfissional = guiaInternacao.ProfissionalSolicitante.Nome,
                        conselhoProfissional = TissV30401.Util.IntToEnumConselhoProfissional(guiaInternacao.ProfissionalSolicitante.ConselhoProfissional.Codigo),
                        numeroConselhoProfissional = guiaInternacao.ProfissionalSolicitante.NumeroConselhoProfissional,
                        UF = TissV30401.Util.IntToEnumUf(guiaInternacao.ProfissionalSolicitante.UfConselho.Codigo),
                        CBOS = TissV30401.Util.IntToEnumCbo(guiaInternacao.CboProfissionalSolicitante.Codigo)
                    }
                },
                dadosHospitalSolicitado = new TissV30401.ctm_internacaoSolicitacaoGuiaDadosHospitalSolicitado()
                {
                    codigoIndicadonaOperadora = guiaInternacao.HospitalConvenioSolicitado.CodigoNaOperadora,
                    nomeContratadoIndicado = guiaInternacao.HospitalConvenioSolicitado.Contratado.Nome,
                    dataSugeridaInternacao = guiaInternacao.DataSugeridaInternacao,

                },
                dadosInternacao = new TissV30401.ctm_internacaoSolicitacaoGuiaDadosInternacao()
                {
                    caraterAtendimento = TissV30401.Util.CaraterAtendimentoParse((int)guiaInternacao.CaraterAtendimento),
                    tipoInternacao = TissV30401.Util.TipoInternacaoParse((int)guiaInternacao.TipoInternacao),
                    regimeInternacao = TissV30401.Util.RegimenternacaoParse((int)guiaInternacao.RegimeInternacao),
                    qtDiariasSolicitadas = guiaInternacao.QuantidadeDiariaSolicitada.ToString(),
                    indicadorOPME = TissV30401.dm_simNao.N,
                    indicadorQuimio = TissV30401.dm_simNao.N,
                    indicacaoClinica = guiaInternacao.IndicacaoClinica
                },
                dataSolicitacao = guiaInternacao.DataSolicitacao,
                observacao = guiaInternacao.Observacao,
                hipotesesDiagnosticas = new TissV30401.ctm_internacaoSolicitacaoGuiaHipotesesDiagnosticas()
                {
                    indicadorAcidente = TissV30401.Util.IndicacaoAcidenteParse((int)guiaInternacao.IndicacaoAcidente),
                    diagnosticoCID = new List<string> { guiaInternacao.CidPrincipal?.Codigo }.ToArray(),
                },
                procedimentosSolicitados = guiaInternacao.Procedimentos.Select(procedimentoSolicitado => new TissV30401.ctm_internacaoSolicitacaoGuiaProcedimentosSolicitados()
                {
                    procedimento = new TissV30401.ct_procedimentoDados
                    {
                        codigoTabela = TissV30401.Util.IntToEnumTabela(procedimentoSolicitado.Procedimento.TabelaProcedimento.Codigo),
                        codigoProcedimento = procedimentoSolicitado.Procedimento.Codigo,
                        descricaoProcedimento = procedimentoSolicitado.Procedimento.Descricao,
                    },
                    quantidadeSolicitada = procedimentoSolicitado.QuantidadeSolicitada.ToString(System.Globalization.CultureInfo.InvariantCulture),
                }).ToArray()
            };

            // The guide is placed in the Item choice of ct_solicitacaoProcedimento, so the element
            // name depends on the assigned object's type.
            xmlSolicitacaoProcedimento.solicitacaoProcedimento = new TissV30401.ct_solicitacaoProcedimento
            {
                Item = xmlInternacaoSolicitacaoGuia
            };

            // The endpoint depends on both the insurer and the TISS version, so a different
            // version would resolve to a different URL.
            var urlSolicitacaoProcedimento = guiaInternacao.ContratadoConvenioSolicitante.Convenio.RetornaUrlTissSolicitacaoProcedimento(VersaoTiss.V30401);

            // XmlEnvio keeps the serialized request including its XML declaration, while the body
            // actually sent omits it. The stored text can therefore differ from the wire payload
            // by that declaration line.
            guiaInternacaoVm.XmlEnvio = xmlSolicitacaoProcedimento.ToXmlString();
            _servicoSoap.SoapRequest(urlSolicitacaoProcedimento, null, xmlSolicitacaoProcedimento.ToXmlOmitXmlDeclaration(), Pelnerex.WebService.Dominio.ObjetosValor.ContentType.TextXml, null, string.Empty, _xmlnSoap);

            // Any SOAP-level message ends the call here. The messages become a denial with a null
            // code, and XmlRetorno stays unset because the body is never read.
            if (_servicoSoap.Mensagens.Any())
            {
                guiaInternacaoVm.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(null, _servicoSoap.Mensagens.ToStringList());
                return guiaInternacaoVm;
            }

            // The raw body is kept in XmlRetorno separately, so the original text is still
            // available even though only the deserialized object is inspected below.
            var xmlRetorno = _servicoSoap.ResponseContentBody.XmlToObject<TissV30401.autorizacaoProcedimentoWS>();
            guiaInternacaoVm.XmlRetorno = _servicoSoap.ResponseContentBody;
            // GetDadosInternacao splits the reply into a transaction-level denial (motivoGlosa) or
            // the admission authorization.
            xmlRetorno.GetDadosInternacao(out TissV30401.ct_motivoGlosa motivoGlosa, out TissV30401.ctm_autorizacaoInternacao autorizacaoInternacao);

            // A transaction-level denial returns before any authorization field is filled, so
            // StatusSolicitacao and NumeroGuiaOperadora stay at their defaults.
            if (motivoGlosa != null)
            {
                guiaInternacaoVm.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(TissV30401.Util.ToInt(motivoGlosa.codigoGlosa), motivoGlosa.descricaoGlosa);
                return guiaInternacaoVm;
            }

            // The TISS status is converted to int and cast directly. This relies on
            // StatusSolicitacao members having the same numeric values as the TISS codes.
            guiaInternacaoVm.StatusSolicitacao = (StatusSolicitacao)TissV30401.Util.ToInt(autorizacaoInternacao.autorizacaoDosServicos.statusSolicitacao);
            guiaInternacaoVm.NumeroGuiaOperadora = autorizacaoInternacao.autorizacaoDosServicos.dadosAutorizacao.numeroGuiaOperadora;
            guiaInternacaoVm.DataAutorizacao = autorizacaoInternacao.autorizacaoDosServicos.dadosAutorizacao.dataAutorizacao;
            guiaInternacaoVm.DataValidade = autorizacaoInternacao.autorizacaoDosServicos.dadosAutorizacao.dataValidadeSenha;

            // A guide-level denial returns after the status, guide number and dates are set, so
            // the caller gets both. Only the first reason is mapped, and ServicosAutorizadosVm
            // stays empty.
            if (autorizacaoInternacao.autorizacaoDosServicos.motivosNegativa != null)
            {
                guiaInternacaoVm.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(autorizacaoInternacao.autorizacaoDosServicos.motivosNegativa.FirstOrDefault()?.codigoGlosa.ToInt(), autorizacaoInternacao.autorizacaoDosServicos.motivosNegativa.FirstOrDefault()?.descricaoGlosa);
                return guiaInternacaoVm;
            }

            // Each service in the reply is appended in response order, and a per-service denial
            // uses only its first reason. Services without reasons get no StatusGlosa.
            foreach (var servico in autorizacaoInternacao.autorizacaoDosServicos.servicosAutorizados)
            {
                ServicoAutorizadoVm servicoVm = new ServicoAutorizadoVm()
                {
                    CodigoTabela = TissV30401.Util.ToInt(servico.procedimento.codigoTabela),
                    CodigoProcedimento = servico.procedimento.codigoProcedimento,
                    QuantidadeAutorizada = servico.quantidadeAutorizada
                };

                if (servico.motivosNegativa != null)
                    servicoVm.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(servico.motivosNegativa.FirstOrDefault()?.codigoGlosa.ToInt(), servico.motivosNegativa.FirstOrDefault()?.descricaoGlosa);

                guiaInternacaoVm.ServicosAutorizadosVm.Add(servicoVm);
            }

            // Reaching this line means no transaction-level or guide-level denial was found.
            return guiaInternacaoVm;
        }

        /// <summary>
        /// Sends a cancellation for this single guide and returns either a denial in StatusGlosa or
        /// the StatusCancelamento the insurer reported for it.
        /// </summary>
        public GuiaInternacaoVm CancelaGuiaInternacao(Dominio.Entidades.GuiaInternacao guiaInternacao)
        {
            GuiaInternacaoVm guiaInternacaoVm = new GuiaInternacaoVm();

            // tipoGuia is fixed to Item1 and numeroProtocolo is sent as an empty string. The array
            // holds one entry identifying the guide by both its provider and insurer numbers.
            TissV30401.cancelaGuiaWS xmlCancelaGuia = new TissV30401.cancelaGuiaWS()
            {
                cabecalho = TissV30401.Util.RetornaCabecalhoTransacao(
                TissV30401.dm_tipoTransacao.CANCELA_GUIA,
                guiaInternacao.SequencialTransacao,
                guiaInternacao.ContratadoConvenioSolicitante.CodigoNaOperadora,
                guiaInternacao.ContratadoConvenioSolicitante.Convenio.RegistroAns,
                TissV30401.ItemChoiceType.codigoPrestadorNaOperadora),

                cancelaGuia = new TissV30401.ct_guiaCancelamento()
                {
                    tipoGuia = TissV30401.dm_tipoGuia.Item1,
                    dadosPrestador = new TissV30401.ct_contratadoDados()
                    {
                        Item = guiaInternacao.ContratadoConvenioSolicitante.CodigoNaOperadora,
                        ItemElementName = TissV30401.ItemChoiceType1.codigoPrestadorNaOperadora,
                        nomeContratado = guiaInternacao.ContratadoConvenioSolicitante.Contratado.Nome,
                    },
                    numeroProtocolo = "",
                    guiasCancelamento = new TissV30401.ct_guiaCancelamentoGuiasCancelamento[]
                    {
                        new TissV30401.ct_guiaCancelamentoGuiasCancelamento()
                        {
                            // NumeroGuiaPrestador is also the key used to find this guide in the
                            // receipt below.
                            numeroGuiaPrestador = guiaInternacao.NumeroGuiaPrestador,
                            numeroGuiaOperadora = guiaInternacao.NumeroGuiaOperadora
                        }
                    }
                }
            };

            // This URL is the insurer's cancellation endpoint for V30401.
            var urlSolicitacaoProcedimento = guiaInternacao.ContratadoConvenioSolicitante.Convenio.RetornaUrlTissCancelaGuia(VersaoTiss.V30401);

            guiaInternacaoVm.XmlEnvio = xmlCancelaGuia.ToXmlString();
            _servicoSoap.SoapRequest(urlSolicitacaoProcedimento, null, xmlCancelaGuia.ToXmlOmitXmlDeclaration(), Pelnerex.WebService.Dominio.ObjetosValor.ContentType.TextXml, null, string.Empty, _xmlnSoap);

            // Messages from the SOAP service mean transport or envelope failure, so they are turned
            // into a denial status before the response body is parsed.
            if (_servicoSoap.Mensagens.Any())
            {
                guiaInternacaoVm.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(null, _servicoSoap.Mensagens.ToStringList());
                return guiaInternacaoVm;
            }

            // A cancellation reply deserializes as reciboCancelaGuiaWS, a different shape from the
            // authorization replies.
            var xmlRetorno = _servicoSoap.ResponseContentBody.XmlToObject<TissV30401.reciboCancelaGuiaWS>();
            guiaInternacaoVm.XmlRetorno = _servicoSoap.ResponseContentBody;

            // GetDados yields either a transaction-level denial or the cancellation receipt.
            xmlRetorno.GetDados(out TissV30401.ct_motivoGlosa motivoGlosa, out TissV30401.ct_guiaCancelamentoRecibo dadosRetorno);

            // When the whole transaction is denied, StatusCancelamento stays at its default.
            if (motivoGlosa != null)
            {
                guiaInternacaoVm.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(TissV30401.Util.ToInt(motivoGlosa.codigoGlosa), motivoGlosa.descricaoGlosa);
                return guiaInternacaoVm;
            }

            // The receipt may list several guides. The match uses string ==, which is ordinal and
            // case-sensitive, on the provider guide number.
            var guiaCancelada = dadosRetorno.guiasCanceladas.FirstOrDefault(x => x.numeroGuiaPrestador == guiaInternacao.NumeroGuiaPrestador);

            // If no listed guide matches, neither StatusCancelamento nor StatusGlosa is set, and
            // only XmlEnvio and XmlRetorno are filled.
            if (guiaCancelada != null)
            {
                // The integer cast relies on StatusCancelamento values matching the TISS
                // cancellation status codes.
                guiaInternacaoVm.StatusCancelamento = (StatusCancelamento)TissV30401.Util.ToInt(guiaCancelada.statusCancelamento);
            }

            return guiaInternacaoVm;

        }

        /// <summary>
        /// Queries the authorization status of an existing guide. The reply is mapped exactly as in
        /// SolicitacaoGuiaInternacao, so a change to that mapping usually needs to be repeated
        /// here.
        /// </summary>
        public GuiaInternacaoVm StatusAutorizacaoGuiaInternacao(Dominio.Entidades.GuiaInternacao guiaInternacao)
        {
            GuiaInternacaoVm guiaInternacaoVm = new GuiaInternacaoVm();

            // Unlike the header, identificacaoSolicitacao takes registroANS from the beneficiary's
            // insurer rather than the solicitor's. atendimentoRN is always N here, whereas the
            // authorization request sends guiaInternacao.AtendimentoRn.
            TissV30401.solicitacaoStatusAutorizacaoWS xmlsolicitacaoStatusAutorizacao = new TissV30401.solicitacaoStatusAutorizacaoWS()
            {
                cabecalho = TissV30401.Util.RetornaCabecalhoTransacao(
                TissV30401.dm_tipoTransacao.SOLICITA_STATUS_AUTORIZACAO,
                guiaInternacao.SequencialTransacao,
                guiaInternacao.ContratadoConvenioSolicitante.CodigoNaOperadora,
                guiaInternacao.ContratadoConvenioSolicitante.Convenio.RegistroAns,
                TissV30401.ItemChoiceType.codigoPrestadorNaOperadora),
                solicitacaoStatusAutorizacao = new TissV30401.ct_autorizacaoSolicitaStatus()
                {
                    identificacaoSolicitacao = new TissV30401.ct_guiaCabecalho()
                    {
                        registroANS = guiaInternacao.BeneficiarioConvenio.Convenio.RegistroAns,
                        numeroGuiaPrestador = guiaInternacao.NumeroGuiaPrestador,
                    },
                    dadosBeneficiario = new TissV30401.ct_beneficiarioDados()
                    {
                        numeroCarteira = guiaInternacao.BeneficiarioConvenio.NumeroCartao,
                        atendimentoRN = TissV30401.dm_simNao.N,
                        nomeBeneficiario = guiaInternacao.BeneficiarioConvenio.Beneficiario.Nome,
                        numeroCNS = guiaInternacao.BeneficiarioConvenio.Beneficiario.NumeroCns,
                    },
                    dadosContratado = new TissV30401.ct_contratadoDados()
                    {
                        Item = guiaInternacao.ContratadoConvenioSolicitante.CodigoNaOperadora,
                        ItemElementName = TissV30401.ItemChoiceType1.codigoPrestadorNaOperadora,
                        nomeContratado = guiaInternacao.ContratadoConvenioSolicitante.Contratado.Nome,
                    }
                }
            };

            // The URL is resolved from the solicitor's insurer for the status-query endpoint.
            var urlSolicitacaoProcedimento = guiaInternacao.ContratadoConvenioSolicitante.Convenio.RetornaUrlTissSolicitacaoStatusAutorizacao(VersaoTiss.V30401);

            // As in the other operations, the stored XML includes the declaration and the sent
            // body does not.
            guiaInternacaoVm.XmlEnvio = xmlsolicitacaoStatusAutorizacao.ToXmlString();
            _servicoSoap.SoapRequest(urlSolicitacaoProcedimento, null, xmlsolicitacaoStatusAutorizacao.ToXmlOmitXmlDeclaration(), Pelnerex.WebService.Dominio.ObjetosValor.ContentType.TextXml, null, string.Empty, _xmlnSoap);

            // As with cancellation, SOAP-level messages are checked before the response is
            // deserialized.
            if (_servicoSoap.Mensagens.Any())
            {
                guiaInternacaoVm.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(null, _servicoSoap.Mensagens.ToStringList());
                return guiaInternacaoVm;
            }

            // A status reply deserializes as situacaoAutorizacaoWS.
            var xmlRetorno = _servicoSoap.ResponseContentBody.XmlToObject<TissV30401.situacaoAutorizacaoWS>();
            guiaInternacaoVm.XmlRetorno = _servicoSoap.ResponseContentBody;
            // GetDadosAutorizacaoInternacao yields the same ctm_autorizacaoInternacao shape as the
            // authorization reply, which is why the mapping below matches it.
            xmlRetorno.GetDadosAutorizacaoInternacao(out TissV30401.ct_motivoGlosa motivoGlosa, out TissV30401.ctm_autorizacaoInternacao autorizacaoInternacao);

            // A transaction-level denial returns before any authorization field is filled.
            if (motivoGlosa != null)
            {
                guiaInternacaoVm.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(TissV30401.Util.ToInt(motivoGlosa.codigoGlosa), motivoGlosa.descricaoGlosa);
                return guiaInternacaoVm;
            }

            // The same numeric cast into StatusSolicitacao is used as in the authorization
            // request.
            guiaInternacaoVm.StatusSolicitacao = (StatusSolicitacao)TissV30401.Util.ToInt(autorizacaoInternacao.autorizacaoDosServicos.statusSolicitacao);
            guiaInternacaoVm.NumeroGuiaOperadora = autorizacaoInternacao.autorizacaoDosServicos.dadosAutorizacao.numeroGuiaOperadora;
            guiaInternacaoVm.DataAutorizacao = autorizacaoInternacao.autorizacaoDosServicos.dadosAutorizacao.dataAutorizacao;
            guiaInternacaoVm.DataValidade = autorizacaoInternacao.autorizacaoDosServicos.dadosAutorizacao.dataValidadeSenha;

            // A guide-level denial returns with the status and dates already set, leaving the
            // service list empty. Only the first reason is mapped.
            if (autorizacaoInternacao.autorizacaoDosServicos.motivosNegativa != null)
            {
                guiaInternacaoVm.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(autorizacaoInternacao.autorizacaoDosServicos.motivosNegativa.FirstOrDefault()?.codigoGlosa.ToInt(), autorizacaoInternacao.autorizacaoDosServicos.motivosNegativa.FirstOrDefault()?.descricaoGlosa);
                return guiaInternacaoVm;
            }

            // Authorized services are appended in response order, each with its first denial
            // reason if it has any.
            foreach (var servico in autorizacaoInternacao.autorizacaoDosServicos.servicosAutorizados)
            {
                ServicoAutorizadoVm servicoVm = new ServicoAutorizadoVm()
                {
                    CodigoTabela = TissV30401.Util.ToInt(servico.procedimento.codigoTabela),
                    CodigoProcedimento = servico.procedimento.codigoProcedimento,
                    QuantidadeAutorizada = servico.quantidadeAutorizada
                };

                if (servico.motivosNegativa != null)
                    servicoVm.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(servico.motivosNegativa.FirstOrDefault()?.codigoGlosa.ToInt(), servico.motivosNegativa.FirstOrDefault()?.descricaoGlosa);

                guiaInternacaoVm.ServicosAutorizadosVm.Add(servicoVm);
            }

            // On this path the model carries the current status, the dates and the per-service
            // results, but no guide-level StatusGlosa.
            return guiaInternacaoVm;
        }
    }
}
