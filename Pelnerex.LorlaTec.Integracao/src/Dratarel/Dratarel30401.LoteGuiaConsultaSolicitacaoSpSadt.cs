/*
 * Builds request messages from domain guide objects, posts them as SOAP to URLs taken from the
 * convenio for version V30401, and maps each reply into a view model. LoteGuiaConsulta wraps a
 * single guide in a lote envelope and returns a protocol number. The guide is an SP/SADT guide
 * when the contratado is a Prestador that uses its profissional executante, and a consultation
 * guide otherwise. SolicitacaoGuiaSpSadt sends a procedure request and maps the authorization,
 * including each returned service. Both methods follow the same order: serialize into XmlEnvio,
 * send through _servicoSoap, then read its Mensagens and ResponseContentBody. A glosa status is
 * then set from transport messages, a response motivo, or the normal result.
 */
using Pelnerex.LorlaTec.Dominio.Entidades;
using Pelnerex.LorlaTec.Integracao.ViewModels;
using Pelnerex.WebService.Dominio.ObjetosValor;
using Fenbetec.Dominio.Extensoes;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using Pelnerex.LorlaTec.Dominio.ObjetosValor;
using Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30401;
using Util = Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30401.Util;

namespace Pelnerex.LorlaTec.Integracao.Dratarel
{
    public partial class Dratarel30401
    {
        /// <summary>
        /// Returns one view model per call. Every early return leaves the fields after that point
        /// at their defaults, so a caller can tell how far the exchange got by which of XmlEnvio,
        /// XmlRetorno and NumeroProtocolo are set.
        /// </summary>
        public GuiaConsultaVm LoteGuiaConsulta(GuiaConsulta guiaConsulta)
        {
            var guiaConsultaVm = new GuiaConsultaVm();
            // Resolved here but only used at send time. The envelope below does not depend on it.
            var url = guiaConsulta.ContratadoConvenio.Convenio.RetornaUrlTissLoteGuias(VersaoTiss.V30401);

            // Header type is ENVIO_LOTE_GUIAS, and the sender is identified by CodigoNaOperadora
            // as codigoPrestadorNaOperadora. guiasTISS is left empty here and filled by whichever
            // branch below runs.
            var loteGuiasWs = new loteGuiasWS
            {
                cabecalho = Util.RetornaCabecalhoTransacao(dm_tipoTransacao.ENVIO_LOTE_GUIAS,
                    guiaConsulta.SequencialTransacao,
                    guiaConsulta.ContratadoConvenio.CodigoNaOperadora,
                    guiaConsulta.ContratadoConvenio.Convenio.RegistroAns, ItemChoiceType.codigoPrestadorNaOperadora, true),
                loteGuias =
                    new ctm_guiaLote
                    {
                        numeroLote = guiaConsulta.NumeroLote
                    }
            };

            // The as cast gives null for any contratado that is not a Prestador. That case, and a
            // Prestador with UtilizarProfissionalExecutante false, both take the
            // consultation-guide branch.
            var prestador = guiaConsulta.ContratadoConvenio.Contratado as Prestador;
            if (prestador != null && prestador.UtilizarProfissionalExecutante)
            {
                // Only the first attendance is used. Its carater, tipo and indicacao clinica feed
                // the guide, and any further attendances are ignored.
                var atendimento = guiaConsulta.Atendimentos.FirstOrDefault();
                if (atendimento == null)
                {
                    // Returns before anything is serialized or sent, so XmlEnvio and XmlRetorno
                    // stay unset. The status carries only this message with a null code.
                    guiaConsultaVm.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(null, "Nenhum Atendimento foi encontrado!");
                    return guiaConsultaVm;
                }

                // The same ContratadoConvenio fills both contratadoSolicitante and
                // contratadoExecutante. The profissional executante fills the
                // profissionalSolicitante slot. A null DataAutorizacao or DataValidade falls back
                // to the current clock time, as does dataSolicitacao.
                var guiaSpSadt = new ctm_spsadtGuia
                {
                    cabecalhoGuia = new ctm_spsadtGuiaCabecalhoGuia
                    {
                        registroANS = guiaConsulta.ContratadoConvenio.Convenio.RegistroAns,
                        numeroGuiaPrestador = guiaConsulta.NumeroGuiaPrestador
                    },
                    dadosAutorizacao = new ct_autorizacaoSADT
                    {
                        numeroGuiaOperadora = guiaConsulta.NumeroGuiaOperadora,
                        dataAutorizacao = guiaConsulta.DataAutorizacao ?? DateTime.Now,
                        senha = guiaConsulta.NumeroGuiaOperadora,
                        dataValidadeSenha = guiaConsulta.DataValidade ?? DateTime.Now
                    },
                    dadosBeneficiario = new ct_beneficiarioDados
                    {
                        numeroCarteira = guiaConsulta.BeneficiarioConvenio.NumeroCartao,
                        atendimentoRN = Util.BoolToSimNao(guiaConsulta.AtendimentoRn),
                        nomeBeneficiario = guiaConsulta.Beneficiario.Nome,
                        numeroCNS = guiaConsulta.Beneficiario.NumeroCns,
                        identificadorBeneficiario = null
                    },
                    dadosSolicitante = new ctm_spsadtGuiaDadosSolicitante
                    {
                        contratadoSolicitante = new ct_contratadoDados
                        {
                            Item = guiaConsulta.ContratadoConvenio.CodigoNaOperadora,
                            ItemElementName = ItemChoiceType1.codigoPrestadorNaOperadora,
                            nomeContratado = guiaConsulta.ContratadoConvenio.Contratado.Nome
                        },
                        profissionalSolicitante = new ct_contratadoProfissionalDados
                        {
                            nomeProfissional = guiaConsulta.ProfissionalExecutante.Nome,
                            conselhoProfissional =
                                Util.IntToEnumConselhoProfissional(guiaConsulta.ProfissionalExecutante
                                    .ConselhoProfissional.Codigo),
                            numeroConselhoProfissional = guiaConsulta.ProfissionalExecutante.NumeroConselhoProfissional,
                            UF = Util.IntToEnumUf(guiaConsulta.ProfissionalExecutante.UfConselho.Codigo),
                            CBOS = Util.IntToEnumCbo(guiaConsulta.CboProfissionalExecutante.Codigo)
                        }
                    },
                    dadosSolicitacao = new ctm_spsadtGuiaDadosSolicitacao
                    {
                        dataSolicitacao = guiaConsulta.DataAutorizacao ?? DateTime.Now,
                        caraterAtendimento = Util.CaraterAtendimentoParse((int)atendimento.CaraterAtendimento),
                        indicacaoClinica = atendimento.IndicacaoClinica
                    },
                    dadosExecutante = new ctm_spsadtGuiaDadosExecutante
                    {
                        contratadoExecutante = new ct_contratadoDados
                        {
                            Item = guiaConsulta.ContratadoConvenio.CodigoNaOperadora,
                            ItemElementName = ItemChoiceType1.codigoPrestadorNaOperadora,
                            nomeContratado = guiaConsulta.ContratadoConvenio.Contratado.Nome
                        },
                        CNES = guiaConsulta.ProfissionalExecutante.Cnes
                    },
                    dadosAtendimento = new ctm_spsadtAtendimento
                    {
                        tipoAtendimento = Util.TipoAtendimentoParse((int)atendimento.TipoAtendimento),
                        indicacaoAcidente = Util.IndicacaoAcidenteParse((int)guiaConsulta.IndicacaoAcidente),
                    }
                };

                // Receives exactly one executed procedure, built from the guide's single
                // Procedimento.
                var procedimentosExecutados =
                    new List<ct_procedimentoExecutadoSadt>();

                // The team has a single member, the profissional executante, identified by CPF
                // through the cpfContratado choice.
                var equipeSadt = new List<ct_identEquipeSADT>
                {
                    new ct_identEquipeSADT
                    {
                        // grauPartSpecified must be true alongside grauPart. Under the
                        // XmlSerializer Specified convention, the value is otherwise left out of
                        // the XML.
                        grauPart = dm_grauPart.Item00,
                        grauPartSpecified = true,
                        codProfissional = new ct_identEquipeSADTCodProfissional
                        {
                            Item = guiaConsulta.ProfissionalExecutante.Cpf,
                            ItemElementName = ItemChoiceType4.cpfContratado
                        },
                        CBOS = Util.IntToEnumCbo(guiaConsulta.CboProfissionalExecutante.Codigo),
                        UF = Util.IntToEnumUf(guiaConsulta.ProfissionalExecutante.UfConselho.Codigo),
                        conselho = Util.IntToEnumConselhoProfissional(guiaConsulta.ProfissionalExecutante.ConselhoProfissional.Codigo),
                        numeroConselhoProfissional = guiaConsulta.ProfissionalExecutante.NumeroConselhoProfissional,
                        nomeProf = guiaConsulta.ProfissionalExecutante.Nome,
                    }
                };  

                // dataExecucao, horaInicial and horaFinal all come from the clock at build time,
                // not from the guide. For quantidadeExecutada, a fractional double or decimal
                // passed to Convert.ToInt32 is rounded half to even, so 2.5 becomes "2" and 3.5
                // becomes "4".
                procedimentosExecutados.Add(new ct_procedimentoExecutadoSadt
                {
                    dataExecucao = DateTime.Now,
                    procedimento = new ct_procedimentoDados
                    {
                        codigoTabela = Util.IntToEnumTabela(guiaConsulta.Procedimento.TabelaProcedimento.Codigo),
                        codigoProcedimento = guiaConsulta.Procedimento.Codigo,
                        descricaoProcedimento = guiaConsulta.Procedimento.Descricao
                    },
                    horaInicial = DateTime.Now,
                    horaInicialSpecified = true,
                    horaFinal = DateTime.Now,
                    horaFinalSpecified = true,
                    quantidadeExecutada =
                        Convert.ToInt32(guiaConsulta.QuantidadeSolicitada).ToString(),
                    equipeSadt = equipeSadt.ToArray()
                });
                // Assigned only after the list is complete, because ToArray takes a snapshot, and
                // later additions to the list would not appear in the guide.
                guiaSpSadt.procedimentosExecutados = procedimentosExecutados.ToArray();

                // A one-element Items array, so the lote always carries exactly one guide.
                loteGuiasWs.loteGuias.guiasTISS = new ctm_guiaLoteGuiasTISS
                {
                    Items =
                        new object[]
                        {
                            guiaSpSadt
                        }
                };
            }
            else
            {
                // Unlike the SP/SADT branch, CNES comes from the contratado rather than from the
                // profissional executante. There is no solicitante block, and dataAtendimento
                // falls back to the current time when DataAutorizacao is null.
                var guiaConsultaWs = new ctm_consultaGuia
                {
                    cabecalhoConsulta =
                        new ct_guiaCabecalho
                        {
                            numeroGuiaPrestador = guiaConsulta.NumeroGuiaPrestador,
                            registroANS = guiaConsulta.ContratadoConvenio.Convenio.RegistroAns
                        },
                    numeroGuiaOperadora = guiaConsulta.NumeroGuiaOperadora,
                    dadosBeneficiario = new ct_beneficiarioDados
                    {
                        numeroCarteira = guiaConsulta.BeneficiarioConvenio.NumeroCartao,
                        atendimentoRN = Util.BoolToSimNao(guiaConsulta.AtendimentoRn),
                        nomeBeneficiario = guiaConsulta.Beneficiario.Nome,
                        numeroCNS = guiaConsulta.Beneficiario.NumeroCns
                    },
                    contratadoExecutante = new ctm_consultaGuiaContratadoExecutante
                    {
                        Item = guiaConsulta.ContratadoConvenio.CodigoNaOperadora,
                        ItemElementName = ItemChoiceType1.codigoPrestadorNaOperadora,
                        nomeContratado = guiaConsulta.ContratadoConvenio.Contratado.Nome,
                        CNES = guiaConsulta.ContratadoConvenio.Contratado.Cnes
                    },
                    profissionalExecutante = new ct_contratadoProfissionalDados
                    {
                        nomeProfissional = guiaConsulta.ProfissionalExecutante.Nome,
                        conselhoProfissional = Util.IntToEnumConselhoProfissional(guiaConsulta.ProfissionalExecutante.ConselhoProfissional.Codigo),
                        numeroConselhoProfissional = guiaConsulta.ProfissionalExecutante.NumeroConselhoProfissional,
                        UF = Util.IntToEnumUf(guiaConsulta.ProfissionalExecutante.UfConselho.Codigo),
                        CBOS = Util.IntToEnumCbo(guiaConsulta.CboProfissionalExecutante.Codigo)
                    },
                    indicacaoAcidente = Util.IndicacaoAcidenteParse((int)guiaConsulta.IndicacaoAcidente),
                    dadosAtendimento = new ctm_consultaAtendimento()
                    {
                        dataAtendimento = guiaConsulta.DataAutorizacao ?? DateTime.Now,
                        tipoConsulta = Util.TipoConsultaParse((int)guiaConsulta.TipoConsulta),
                        procedimento = new ctm_consultaAtendimentoProcedimento
                        {
                            codigoTabela = Util.IntToEnumTabela(guiaConsulta.Procedimento.TabelaProcedimento.Codigo),
                            codigoProcedimento = guiaConsulta.Procedimento.Codigo
                        }
                    }
                };

                loteGuiasWs.loteGuias.guiasTISS = new ctm_guiaLoteGuiasTISS
                {
                    Items =
                        new object[]
                        {
                            guiaConsultaWs
                        }
                };

            }

            // XmlEnvio is captured before sending, so it is kept even when the request fails. The
            // body actually posted is a separate serialization without the XML declaration.
            guiaConsultaVm.XmlEnvio = loteGuiasWs.ToXmlString();
            // Results are not returned here. They are read back from _servicoSoap's Mensagens and
            // ResponseContentBody, so the checks below must come straight after this call.
            _servicoSoap.SoapRequest(url, null, loteGuiasWs.ToXmlOmitXmlDeclaration(true, true, true), ContentType.TextXml, null, String.Empty, _xmlnSoap);
            // Any message at all is treated as failure. All messages go into the status with a
            // null code, and XmlRetorno stays unset.
            if (_servicoSoap.Mensagens.Any())
            {
                guiaConsultaVm.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(null, _servicoSoap.Mensagens.ToStringList());
                return guiaConsultaVm;
            }
            // The response is deserialized before XmlRetorno is stored. The raw body is kept as
            // received, independent of the parsed object.
            var protocoloRecebimentoWs = _servicoSoap.ResponseContentBody.XmlToObject<protocoloRecebimentoWS>();
            guiaConsultaVm.XmlRetorno = _servicoSoap.ResponseContentBody;
            // GetDados splits the reply into a glosa motivo or a protocolo. The motivo is checked
            // first and wins when present.
            protocoloRecebimentoWs.GetDados(out var motivo, out var protocolo);
            if (motivo != null)
            {
                // codigoGlosa goes through Util.ToInt so the glosa service gets a numeric code
                // together with the operator's description.
                guiaConsultaVm.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(Util.ToInt(motivo.codigoGlosa), motivo.descricaoGlosa);
                return guiaConsultaVm;
            }
            // On success, only the protocol number is added. StatusGlosa stays at its default.
            guiaConsultaVm.NumeroProtocolo = protocolo.detalheProtocolo.numeroProtocolo;
            return guiaConsultaVm;
        }

        /// <summary>
        /// When contratadoConvenioExecutante is null, the request is sent on behalf of the
        /// solicitante only. When it is given, it also adds a dadosExecutante block. The reply's
        /// status, authorization data and per-service results are copied into the returned view
        /// model.
        /// </summary>
        public GuiaSpSadtVm SolicitacaoGuiaSpSadt(GuiaSpSadt guiaSpSadt, ContratadoConvenio contratadoConvenioExecutante)
        {
            var guiaSpSadtVm = new GuiaSpSadtVm();

            // This single choice drives the header sender code, registroANS, the cabecalho and the
            // contratado in dadosSolicitante. With an executante, all of these use its data
            // instead of the solicitante's.
            var contratadoConvenio = contratadoConvenioExecutante ?? guiaSpSadt.ContratadoConvenioSolicitante;

            // Header type is SOLICITACAO_PROCEDIMENTOS. The body is attached below, once its parts
            // are built.
            var solicitacaoProcedimentoWs = new solicitacaoProcedimentoWS
            {
                cabecalho = Util.RetornaCabecalhoTransacao(dm_tipoTransacao.SOLICITACAO_PROCEDIMENTOS,
                    guiaSpSadt.SequencialTransacao,
                    contratadoConvenio.CodigoNaOperadora,
                    contratadoConvenio.Convenio.RegistroAns, ItemChoiceType.codigoPrestadorNaOperadora, true)
            };

            // The cabecalho pairs the chosen convenio's RegistroAns with the guide's own prestador
            // number.
            var cabecalho = Util.RetornaCt_guiaCabecalho(contratadoConvenio.Convenio.RegistroAns, guiaSpSadt.NumeroGuiaPrestador);
            var dadosBeneficiario = Util.RetornaCt_beneficiarioDados(guiaSpSadt.BeneficiarioConvenio.NumeroCartao, guiaSpSadt.Beneficiario.Nome, guiaSpSadt.Beneficiario.NumeroCns, guiaSpSadt.AtendimentoRn);
            var dadosSolicitante = Util.RetornaCtm_spsadtSolicitacaoGuiaDadosSolicitante(
                contratadoConvenio.CodigoNaOperadora,
                contratadoConvenio.Contratado.Nome,
                guiaSpSadt.ProfissionalSolicitante.Nome,
                guiaSpSadt.ProfissionalSolicitante.ConselhoProfissional.Codigo,
                guiaSpSadt.ProfissionalSolicitante.NumeroConselhoProfissional,
                guiaSpSadt.ProfissionalSolicitante.UfConselho.Codigo,
                guiaSpSadt.CboProfissionalSolicitante.Codigo);

            // One entry per requested procedure, in the same order. InvariantCulture keeps any
            // decimal separator a dot, so 1.5 is sent as "1.5" whatever the server culture; an
            // empty list gives an empty array.
            var procedimentosSolicitados = guiaSpSadt.ProcedimentosSolicitados.Select(
                procedimentoSolicitado =>
                new ctm_spsadtSolicitacaoGuiaProcedimentosSolicitados()
                {
                    procedimento = new ct_procedimentoDados
                    {
                        codigoTabela = Util.IntToEnumTabela(procedimentoSolicitado.Procedimento.TabelaProcedimento.Codigo),
                        codigoProcedimento = procedimentoSolicitado.Procedimento.Codigo,
                        descricaoProcedimento = procedimentoSolicitado.Procedimento.Descricao
                    },
                    quantidadeSolicitada = procedimentoSolicitado.QuantidadeSolicitada.ToString(CultureInfo.InvariantCulture)
                }).ToList();

            // dataSolicitacao is the clock time at build. anexoClinico and observacao are set to
            // null explicitly.
            solicitacaoProcedimentoWs.solicitacaoProcedimento = new ct_solicitacaoProcedimento
            {
                Item = new ctm_spsadtSolicitacaoGuia
                {
                    cabecalhoSolicitacao = cabecalho,
                    numeroGuiaPrincipal = guiaSpSadt.NumeroGuiaPrincipal,
                    dadosBeneficiario = dadosBeneficiario,
                    dadosSolicitante = dadosSolicitante,
                    caraterAtendimento = Util.CaraterAtendimentoParse((int)guiaSpSadt.CaraterAtendimento),
                    dataSolicitacao = DateTime.Now,
                    indicacaoClinica = guiaSpSadt.IndicacaoClinica,
                    procedimentosSolicitados = procedimentosSolicitados.ToArray(),
                    anexoClinico = null,
                    observacao = null
                }
            };

            // dadosExecutante appears only when an executante is passed explicitly. Passing null
            // leaves the field unset.
            if (contratadoConvenioExecutante != null)
            {
                // The pattern always matches here, because Item was just assigned a
                // ctm_spsadtSolicitacaoGuia. Its only effect is to give typed access for the
                // assignment.
                if (solicitacaoProcedimentoWs.solicitacaoProcedimento.Item is ctm_spsadtSolicitacaoGuia spSadtSolicitacaoGuia)
                    spSadtSolicitacaoGuia.dadosExecutante =
                        new ctm_spsadtSolicitacaoGuiaDadosExecutante
                        {
                            codigonaOperadora = contratadoConvenioExecutante.CodigoNaOperadora,
                            nomeContratado = contratadoConvenioExecutante.Contratado.Nome,
                            CNES = contratadoConvenioExecutante.Contratado.Cnes
                        };
            }

            // The URL always comes from the solicitante's convenio, even when the header and
            // cabecalho use the executante's convenio.
            var url = guiaSpSadt.ContratadoConvenioSolicitante.Convenio.RetornaUrlTissSolicitacaoProcedimento(VersaoTiss.V30401);

            // As in LoteGuiaConsulta, XmlEnvio holds the full serialization. The posted body omits
            // the XML declaration.
            guiaSpSadtVm.XmlEnvio = solicitacaoProcedimentoWs.ToXmlString();
            _servicoSoap.SoapRequest(url, null, solicitacaoProcedimentoWs.ToXmlOmitXmlDeclaration(true, true, true), ContentType.TextXml, null, String.Empty, _xmlnSoap);
            // Any transport message ends the call. The messages become the status with a null
            // code, and no response field is read.
            if (_servicoSoap.Mensagens.Any())
            {
                guiaSpSadtVm.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(null, _servicoSoap.Mensagens.ToStringList());
                return guiaSpSadtVm;
            }

            // Deserialized from the body left on _servicoSoap by the request just made.
            var autorizacaoProcedimentoWs = _servicoSoap.ResponseContentBody.XmlToObject<autorizacaoProcedimentoWS>();

            guiaSpSadtVm.XmlRetorno = _servicoSoap.ResponseContentBody;
            // GetDados yields either a glosa motivo or the autorizacaoServico. The motivo is
            // checked first and makes the call return before any authorization field is read.
            autorizacaoProcedimentoWs.GetDados(out var motivo, out var autorizacaoServico);

            if (motivo != null)
            {
                guiaSpSadtVm.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(Util.ToInt(motivo.codigoGlosa), motivo.descricaoGlosa);
                return guiaSpSadtVm;
            }

            // A numeric status with no matching StatusSolicitacao member still casts without error
            // and is kept as that raw value. The guide number and dates below are copied before
            // the denial check, so they are present even on a denial.
            guiaSpSadtVm.StatusSolicitacao = (StatusSolicitacao)Util.ToInt(autorizacaoServico.statusSolicitacao);
            guiaSpSadtVm.NumeroGuiaOperadora = autorizacaoServico.dadosAutorizacao.numeroGuiaOperadora;
            guiaSpSadtVm.DataAutorizacao = autorizacaoServico.dadosAutorizacao.dataAutorizacao;
            guiaSpSadtVm.DataValidade = autorizacaoServico.dadosAutorizacao.dataValidadeSenha;

            // Guide-level denial uses only the first reason. An empty array gives a status with a
            // null code and null description. In either case the per-service list is not read.
            if (autorizacaoServico.motivosNegativa != null)
            {
                var motivoNegativa = autorizacaoServico.motivosNegativa.FirstOrDefault();
                guiaSpSadtVm.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(
                    motivoNegativa != null ? Util.ToInt(motivoNegativa.codigoGlosa) : (int?)null,
                    motivoNegativa?.descricaoGlosa);
                return guiaSpSadtVm;
            }

            // Each returned service becomes one ServicoAutorizadoVm. codigoTabela is converted to
            // a number with Util.ToInt.
            foreach (var servicoAutorizado in autorizacaoServico.servicosAutorizados)
            {
                var autorizado = new ServicoAutorizadoVm
                {
                    CodigoTabela = Util.ToInt(servicoAutorizado.procedimento.codigoTabela),
                    CodigoProcedimento = servicoAutorizado.procedimento.codigoProcedimento,
                    QuantidadeAutorizada = servicoAutorizado.quantidadeAutorizada
                };
                // A per-service denial marks only that service, again taking just the first
                // reason. Null code and description are used when the array is empty.
                if (servicoAutorizado.motivosNegativa != null)
                {
                    var motivoNegativaServico = servicoAutorizado.motivosNegativa.FirstOrDefault();
                    autorizado.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(
                        motivoNegativaServico != null ? Util.ToInt(motivoNegativaServico.codigoGlosa) : (int?)null,
                        motivoNegativaServico?.descricaoGlosa);
                }

                // Services are added whether or not they were denied, so the list mirrors every
                // service the operator returned.
                guiaSpSadtVm.ServicosAutorizadosVm.Add(autorizado);
            }

            // On this path StatusGlosa on the guide stays at its default. Refusals appear only on
            // individual services.
            return guiaSpSadtVm;
        }
    }
}
