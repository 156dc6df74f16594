/*
 * Builds TISS 3.05.00 request objects from domain guide entities, sends them by SOAP to the
 * insurer's URL and maps the reply onto view models. LoteGuiaConsulta wraps one guide in a batch
 * envelope: an SP/SADT guide when the contracted party is a Prestador flagged to use the executing
 * professional, otherwise a consultation guide. It returns either a protocol number or a glosa
 * status. SolicitacaoGuiaSpSadt builds a procedure request, optionally adding executing-provider
 * data, and copies back the authorization status, dates and per-service results. Both methods call
 * _servicoSoap.SoapRequest and then read Mensagens and ResponseContentBody from that same service,
 * so the reply of a call is whatever that shared state holds just after the request.
 */
using Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30500;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Pelnerex.LorlaTec.Dominio.Entidades;
using Pelnerex.LorlaTec.Dominio.ObjetosValor;
using Pelnerex.LorlaTec.Dominio.Servicos;
using Pelnerex.LorlaTec.Integracao.ViewModels;
using Pelnerex.WebService.Dominio.ObjetosValor;
using Pelnerex.WebService.Dominio.Servicos;
using Fenbetec.Dominio.Extensoes;
using ContentType = Pelnerex.WebService.Dominio.ObjetosValor.ContentType;
using ctm_spsadtAtendimento = Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30500.ctm_spsadtAtendimento;
using ctm_spsadtGuia = Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30500.ctm_spsadtGuia;
using ctm_spsadtGuiaCabecalhoGuia = Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30500.ctm_spsadtGuiaCabecalhoGuia;
using ctm_spsadtGuiaDadosExecutante = Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30500.ctm_spsadtGuiaDadosExecutante;
using ctm_spsadtGuiaDadosSolicitacao = Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30500.ctm_spsadtGuiaDadosSolicitacao;
using ctm_spsadtGuiaDadosSolicitante = Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30500.ctm_spsadtGuiaDadosSolicitante;
using ctm_spsadtSolicitacaoGuia = Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30500.ctm_spsadtSolicitacaoGuia;
using ctm_spsadtSolicitacaoGuiaAnexoClinico = Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30500.ctm_spsadtSolicitacaoGuiaAnexoClinico;
using ctm_spsadtSolicitacaoGuiaDadosExecutante = Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30500.ctm_spsadtSolicitacaoGuiaDadosExecutante;
using ctm_spsadtSolicitacaoGuiaDadosSolicitante = Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30500.ctm_spsadtSolicitacaoGuiaDadosSolicitante;
using ctm_spsadtSolicitacaoGuiaProcedimentosSolicitados = Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30500.ctm_spsadtSolicitacaoGuiaProcedimentosSolicitados;

namespace Pelnerex.LorlaTec.Integracao.Dratarel
{
    public partial class Dratarel30500
    {
        /// <summary>
        /// Every exit returns the same view model. The error exits fill only StatusGlosa, plus
        /// XmlEnvio and XmlRetorno if those were set before the exit.
        /// </summary>
        public GuiaConsultaVm LoteGuiaConsulta(GuiaConsulta guiaConsulta)
        {
            // Filled step by step. On the path with no attendance it leaves the method with only
            // StatusGlosa set.
            GuiaConsultaVm guiaConsultaVm = new GuiaConsultaVm();

            #region montar XML
            // The batch URL is resolved before any XML is built, from the contracted party's
            // convênio for version V30500.
            var urlTissLoteGuias = guiaConsulta.ContratadoConvenio.Convenio.RetornaUrlTissLoteGuias(VersaoTiss.V30500);

            // The transaction header carries the ENVIO_LOTE_GUIAS type, the sequence number, the
            // provider's code at the operator and the ANS registration. The batch starts with only
            // its number; guiasTISS is filled later by one of the two branches.
            var envelope = new loteGuiasWS
            {
                cabecalho = Util.RetornaCabecalhoTransacao(dm_tipoTransacao.ENVIO_LOTE_GUIAS, guiaConsulta.SequencialTransacao, guiaConsulta.ContratadoConvenio.CodigoNaOperadora, guiaConsulta.ContratadoConvenio.Convenio.RegistroAns, ItemChoiceType.codigoPrestadorNaOperadora, true),
                loteGuias = new ctm_guiaLote { numeroLote = guiaConsulta.NumeroLote }
            };

            // The `as` cast yields null when Contratado is not a Prestador, and that null sends
            // control to the consultation-guide branch just like a false
            // UtilizarProfissionalExecutante.
            var contratado = guiaConsulta.ContratadoConvenio.Contratado as Prestador;
            if (contratado != null && contratado.UtilizarProfissionalExecutante)
            {
                // Only the first attendance is read. Its caráter, clinical indication and
                // attendance type feed the SADT guide, and any further attendances are ignored.
                var atendimento = guiaConsulta.Atendimentos.FirstOrDefault();
                if (atendimento == null)
                {
                    // Returns before any XML is built or sent, so XmlEnvio and XmlRetorno stay
                    // unset and the status carries no glosa code.
                    guiaConsultaVm.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(null, "Nenhum Atendimento foi encontrado!");

                    return guiaConsultaVm;
                }

                // When DataAutorizacao or DataValidade is null, DateTime.Now fills the
                // authorization, validity and request dates, so these elements are always written.
                // The executing professional's data also fills the solicitante professional. The
                // same operator code and name appear as both solicitante and executante, and CNES
                // comes from the professional.
                ctm_spsadtGuia ctm_spsadtGuia = new ctm_spsadtGuia()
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
                            ItemElementName = Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30500.ItemChoiceType1.codigoPrestadorNaOperadora,
                            nomeContratado = guiaConsulta.ContratadoConvenio.Contratado.Nome
                        },
                        profissionalSolicitante = new ct_contratadoProfissionalDados
                        {
                            nomeProfissional = guiaConsulta.ProfissionalExecutante.Nome,
                            conselhoProfissional = Util.IntToEnumConselhoProfissional(guiaConsulta.ProfissionalExecutante.ConselhoProfissional.Codigo),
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
                            ItemElementName = Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30500.ItemChoiceType1.codigoPrestadorNaOperadora,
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

                // Holds exactly one executed procedure, built from the guide's single
                // Procedimento.
                List<ct_procedimentoExecutadoSadt> procedimentosExecutados = new List<ct_procedimentoExecutadoSadt>();
                // A one-member team: the executing professional, identified by CPF with the
                // cpfContratado choice, plus the same CBO, UF and council data used in the
                // solicitante block.
                List<ct_identEquipeSADT> equipeSADT = new List<ct_identEquipeSADT>
                {
                    new ct_identEquipeSADT
                    {
                        // XmlSerializer writes the optional grauPart element only when
                        // grauPartSpecified is true. The same holds for horaInicialSpecified and
                        // horaFinalSpecified below.
                        grauPart = dm_grauPart.Item00,
                        grauPartSpecified = true,
                        codProfissional = new ct_identEquipeSADTCodProfissional
                        {
                            Item = guiaConsulta.ProfissionalExecutante.Cpf,
                            ItemElementName = Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30500.ItemChoiceType4.cpfContratado
                        },
                        CBOS = Util.IntToEnumCbo(guiaConsulta.CboProfissionalExecutante.Codigo),
                        UF = Util.IntToEnumUf(guiaConsulta.ProfissionalExecutante.UfConselho.Codigo),
                        conselho = Util.IntToEnumConselhoProfissional(guiaConsulta.ProfissionalExecutante.ConselhoProfissional.Codigo),
                        numeroConselhoProfissional = guiaConsulta.ProfissionalExecutante.NumeroConselhoProfissional,
                        nomeProf = guiaConsulta.ProfissionalExecutante.Nome
                    }
                };

                // The execution date, start time and end time all take the current moment, so
                // start and end are equal. QuantidadeSolicitada goes through Convert.ToInt32
                // before becoming text, so the element holds a whole number.
                procedimentosExecutados.Add(new ct_procedimentoExecutadoSadt
                {
                    dataExecucao = System.DateTime.Now,
                    horaInicial = System.DateTime.Now,
                    horaInicialSpecified = true,
                    horaFinal = System.DateTime.Now,
                    horaFinalSpecified = true,
                    procedimento = new ct_procedimentoDados
                    {
                        codigoTabela = Util.IntToEnumTabela(guiaConsulta.Procedimento.TabelaProcedimento.Codigo),
                        codigoProcedimento = guiaConsulta.Procedimento.Codigo,
                        descricaoProcedimento = guiaConsulta.Procedimento.Descricao
                    },
                    quantidadeExecutada = Convert.ToInt32(guiaConsulta.QuantidadeSolicitada).ToString(),
                    equipeSadt = equipeSADT.ToArray()
                });

                // The list is copied to the array that the serialized type expects, after the
                // procedure has been added.
                ctm_spsadtGuia.procedimentosExecutados = procedimentosExecutados.ToArray();

                // Items is an object array with one guide, so this batch always carries a single
                // SP/SADT guide.
                envelope.loteGuias.guiasTISS = new ctm_guiaLoteGuiasTISS
                {
                    Items = new object[] { ctm_spsadtGuia }
                };
            }
            else
            {
                // The consultation form: CNES comes from the contracted party rather than the
                // professional. dataAtendimento falls back to DateTime.Now when DataAutorizacao is
                // null. The procedure carries only table and code, with no description or
                // quantity.
                ctm_consultaGuia ctm_consultaGuia = new ctm_consultaGuia()
                {
                    cabecalhoConsulta = new ct_guiaCabecalho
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
                        ItemElementName = Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30500.ItemChoiceType1.codigoPrestadorNaOperadora,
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
                    dadosAtendimento = new ctm_consultaAtendimento
                    {
                        dataAtendimento = guiaConsulta.DataAutorizacao ?? System.DateTime.Now,
                        tipoConsulta = Util.TipoConsultaParse((int)guiaConsulta.TipoConsulta),
                        procedimento = new ctm_consultaAtendimentoProcedimento
                        {
                            codigoTabela = Util.IntToEnumTabela(guiaConsulta.Procedimento.TabelaProcedimento.Codigo),
                            codigoProcedimento = guiaConsulta.Procedimento.Codigo
                        }
                    }
                };

                // Same one-item batch as the SADT branch, this time holding the consultation
                // guide.
                envelope.loteGuias.guiasTISS = new ctm_guiaLoteGuiasTISS
                {
                    Items = new object[] { ctm_consultaGuia }
                };
            }
            #endregion

            // Stored before sending, so the caller still sees the outgoing XML when transport
            // messages or a glosa end the method early.
            guiaConsultaVm.XmlEnvio = envelope.ToXmlString();
            // The body is sent without an XML declaration as text/xml, with _xmlnSoap passed
            // along. The outcome is read from _servicoSoap's Mensagens and ResponseContentBody,
            // not from a return value.
            _servicoSoap.SoapRequest(urlTissLoteGuias, null, envelope.ToXmlOmitXmlDeclaration(true, true, true), ContentType.TextXml, null, string.Empty, _xmlnSoap);

            // Transport or SOAP messages end the call before the body is parsed, as in
            // SolicitacaoGuiaSpSadt.
            if (_servicoSoap.Mensagens.Any())
            {
                // All messages are passed as a list with a null code, so the status holds
                // descriptions only.
                guiaConsultaVm.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(null, _servicoSoap.Mensagens.ToStringList());

                return guiaConsultaVm;
            }

            // The response body becomes a protocoloRecebimentoWS. XmlRetorno is set only after
            // this call, so a body that fails to deserialize is not stored on the view model.
            var protocoloRecebido = XmlTools.XmlToObject<protocoloRecebimentoWS>(_servicoSoap.ResponseContentBody);
            guiaConsultaVm.XmlRetorno = _servicoSoap.ResponseContentBody;

            // GetDados splits the reply into a glosa reason or a receipt protocol; the code below
            // treats a non-null glosa as the outcome and skips the protocol.
            protocoloRecebido.GetDados(out ct_motivoGlosa ct_motivoGlosa, out ct_protocoloRecebimento protocoloRecebimento);

            if (ct_motivoGlosa != null)
            {
                // codigoGlosa is converted with Util.ToInt and paired with its description;
                // NumeroProtocolo stays unset on this path.
                guiaConsultaVm.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(Util.ToInt(ct_motivoGlosa.codigoGlosa), ct_motivoGlosa.descricaoGlosa);

                return guiaConsultaVm;
            }

            // Success path: only the protocol number is copied back.
            guiaConsultaVm.NumeroProtocolo = protocoloRecebimento.detalheProtocolo.numeroProtocolo;

            return guiaConsultaVm;
        }

        /// <summary>
        /// When contratadoConvenioExecutante is null, the solicitante's ContratadoConvenio
        /// identifies the sender and no executante block is written. Every exit returns
        /// guiaSpSadtVm.
        /// </summary>
        public GuiaSpSadtVm SolicitacaoGuiaSpSadt(GuiaSpSadt guiaSpSadt, ContratadoConvenio contratadoConvenioExecutante)
        {
            var guiaSpSadtVm = new GuiaSpSadtVm();

            #region monta XML
            // The executante, when given, replaces the solicitante in the header, in the guide
            // header's ANS registration and in the contracted data of dadosSolicitante. The
            // professional data still comes from ProfissionalSolicitante.
            ContratadoConvenio contratadoConvenio = contratadoConvenioExecutante ?? guiaSpSadt.ContratadoConvenioSolicitante;

            // The header uses the SOLICITACAO_PROCEDIMENTOS transaction type and the chosen
            // contract's operator code and ANS registration.
            var solicitacaoProcedimentosWS = new solicitacaoProcedimentoWS
            {
                cabecalho = Util.RetornaCabecalhoTransacao(dm_tipoTransacao.SOLICITACAO_PROCEDIMENTOS, guiaSpSadt.SequencialTransacao, contratadoConvenio.CodigoNaOperadora, contratadoConvenio.Convenio.RegistroAns, ItemChoiceType.codigoPrestadorNaOperadora, true)
            };

            // The guide header pairs the chosen convênio's ANS registration with the provider's
            // guide number.
            ct_guiaCabecalho ct_guiaCabecalho = Util.RetornaCt_guiaCabecalho(contratadoConvenio.Convenio.RegistroAns, guiaSpSadt.NumeroGuiaPrestador);

            // The beneficiary block comes from the card number, name, CNS and the newborn flag,
            // all taken from the guide.
            ct_beneficiarioDados ct_beneficiarioDados = Util.RetornaCt_beneficiarioDados(guiaSpSadt.BeneficiarioConvenio.NumeroCartao, guiaSpSadt.Beneficiario.Nome, guiaSpSadt.Beneficiario.NumeroCns, guiaSpSadt.AtendimentoRn);

            // Mixes the chosen contract's code and name with the requesting professional's
            // council, UF and CBO codes.
            ctm_spsadtSolicitacaoGuiaDadosSolicitante dadosSolicitante = Util.RetornaCtm_spsadtSolicitacaoGuiaDadosSolicitante(contratadoConvenio.CodigoNaOperadora, contratadoConvenio.Contratado.Nome, guiaSpSadt.ProfissionalSolicitante.Nome, guiaSpSadt.ProfissionalSolicitante.ConselhoProfissional.Codigo, guiaSpSadt.ProfissionalSolicitante.NumeroConselhoProfissional, guiaSpSadt.ProfissionalSolicitante.UfConselho.Codigo, guiaSpSadt.CboProfissionalSolicitante.Codigo);

            // Each requested procedure maps one-to-one, keeping order. The quantity uses
            // InvariantCulture, so 1.5 is written as "1.5" even on a server whose culture would
            // write "1,5". An empty source gives an empty array.
            var procedimentosSolicitados = guiaSpSadt.ProcedimentosSolicitados.Select(procedimentoSolicitado =>
                new ctm_spsadtSolicitacaoGuiaProcedimentosSolicitados
                {
                    procedimento = new ct_procedimentoDados
                    {
                        codigoTabela = Util.IntToEnumTabela(procedimentoSolicitado.Procedimento.TabelaProcedimento.Codigo),
                        codigoProcedimento = procedimentoSolicitado.Procedimento.Codigo,
                        descricaoProcedimento = procedimentoSolicitado.Procedimento.Descricao
                    },
                    quantidadeSolicitada = procedimentoSolicitado.QuantidadeSolicitada.ToString(CultureInfo.InvariantCulture)
                }).ToList();

            // dataSolicitacao is always the current moment, whatever date the guide holds. The
            // clinical annex and the observation are written as null.
            solicitacaoProcedimentosWS.solicitacaoProcedimento = new ct_solicitacaoProcedimento
            {
                Item = new ctm_spsadtSolicitacaoGuia
                {
                    cabecalhoSolicitacao = ct_guiaCabecalho,
                    numeroGuiaPrincipal = guiaSpSadt.NumeroGuiaPrincipal,
                    dadosBeneficiario = ct_beneficiarioDados,
                    dadosSolicitante = dadosSolicitante,
                    caraterAtendimento = Util.CaraterAtendimentoParse((int)guiaSpSadt.CaraterAtendimento),
                    dataSolicitacao = DateTime.Now,
                    indicacaoClinica = guiaSpSadt.IndicacaoClinica,
                    procedimentosSolicitados = procedimentosSolicitados.ToArray(),
                    anexoClinico = null,
                    observacao = null
                }
            };

            // dadosExecutante is added only when an executante contract was passed in explicitly.
            if (contratadoConvenioExecutante != null)
            {
                // The `as` cast reads back the guide just assigned to Item, so it is set as the
                // object built above.
                var ctm_spsadtSolicitacaoGuia = solicitacaoProcedimentosWS.solicitacaoProcedimento.Item as ctm_spsadtSolicitacaoGuia;

                if (ctm_spsadtSolicitacaoGuia != null)
                {
                    ctm_spsadtSolicitacaoGuia.dadosExecutante = new ctm_spsadtSolicitacaoGuiaDadosExecutante
                    {
                        codigonaOperadora = contratadoConvenioExecutante.CodigoNaOperadora,
                        nomeContratado = contratadoConvenioExecutante.Contratado.Nome,
                        CNES = contratadoConvenioExecutante.Contratado.Cnes
                    };
                }
            }

            #endregion
            // The URL always comes from the solicitante's convênio, even when an executante
            // contract drives the header.
            string urlTiss = guiaSpSadt.ContratadoConvenioSolicitante.Convenio.RetornaUrlTissSolicitacaoProcedimento(VersaoTiss.V30500);
            // Kept before the request so a failed call still exposes what was sent.
            guiaSpSadtVm.XmlEnvio = solicitacaoProcedimentosWS.ToXmlString();

            // Serialized and sent like the batch in LoteGuiaConsulta; the result is read from
            // _servicoSoap afterwards.
            _servicoSoap.SoapRequest(urlTiss, null, solicitacaoProcedimentosWS.ToXmlOmitXmlDeclaration(true, true, true), ContentType.TextXml, null, string.Empty, _xmlnSoap);

            // Transport or SOAP messages stop the method before the body is parsed; the status
            // gets the message list with no code.
            if (_servicoSoap.Mensagens.Any())
            {
                guiaSpSadtVm.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(null, _servicoSoap.Mensagens.ToStringList());

                return guiaSpSadtVm;
            }

            // XmlRetorno is assigned after deserialization, as in LoteGuiaConsulta.
            var autorizacaoProcedimento = XmlTools.XmlToObject<autorizacaoProcedimentoWS>(_servicoSoap.ResponseContentBody);
            guiaSpSadtVm.XmlRetorno = _servicoSoap.ResponseContentBody;

            // The reply yields either a glosa reason or an authorization; a non-null glosa ends
            // the method here.
            autorizacaoProcedimento.GetDados(out ct_motivoGlosa ct_motivoGlosa, out ctm_autorizacaoServico ctm_autorizacaoServico);

            if (ct_motivoGlosa != null)
            {
                guiaSpSadtVm.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(Util.ToInt(ct_motivoGlosa.codigoGlosa), ct_motivoGlosa.descricaoGlosa);

                return guiaSpSadtVm;
            }

            // The numeric statusSolicitacao is cast straight to the StatusSolicitacao enum. The
            // guide number and dates are copied before denial reasons are checked, so a denied
            // request still carries them.
            guiaSpSadtVm.StatusSolicitacao = (StatusSolicitacao)Util.ToInt(ctm_autorizacaoServico.statusSolicitacao);
            guiaSpSadtVm.NumeroGuiaOperadora = ctm_autorizacaoServico.dadosAutorizacao.numeroGuiaOperadora;
            guiaSpSadtVm.DataAutorizacao = ctm_autorizacaoServico.dadosAutorizacao.dataAutorizacao;
            guiaSpSadtVm.DataValidade = ctm_autorizacaoServico.dadosAutorizacao.dataValidadeSenha;

            // A guide-level denial uses only the first reason and returns without listing
            // services. With an empty array, both the code and the description are null.
            if (ctm_autorizacaoServico.motivosNegativa != null)
            {
                var motivoNegativa = ctm_autorizacaoServico.motivosNegativa.FirstOrDefault();
                guiaSpSadtVm.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(
                    motivoNegativa == null ? (int?)null : Util.ToInt(motivoNegativa.codigoGlosa),
                    ctm_autorizacaoServico.motivosNegativa.FirstOrDefault()?.descricaoGlosa);

                return guiaSpSadtVm;
            }

            // Each returned service becomes one ServicoAutorizadoVm with its table code converted
            // to int, its procedure code and the authorized quantity.
            foreach (var procedimentoAutorizado in ctm_autorizacaoServico.servicosAutorizados)
            {
                var servicoAutorizado = new ServicoAutorizadoVm()
                {
                    CodigoTabela = Util.ToInt(procedimentoAutorizado.procedimento.codigoTabela),
                    CodigoProcedimento = procedimentoAutorizado.procedimento.codigoProcedimento,
                    QuantidadeAutorizada = procedimentoAutorizado.quantidadeAutorizada
                };

                // A per-service denial takes the first reason only; its code is null when that
                // array is empty.
                if (procedimentoAutorizado.motivosNegativa != null)
                {
                    var motivoNegativa = procedimentoAutorizado.motivosNegativa.FirstOrDefault();
                    servicoAutorizado.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(
                        motivoNegativa == null ? (int?)null : Util.ToInt(motivoNegativa.codigoGlosa),
                        procedimentoAutorizado.motivosNegativa.FirstOrDefault()?.descricaoGlosa);
                }

                // Services are added whether or not they carry a denial, so callers check each
                // one's StatusGlosa.
                guiaSpSadtVm.ServicosAutorizadosVm.Add(servicoAutorizado);
            }

            // Success path: status, authorization data and the per-service list are filled, and
            // StatusGlosa is left unset at guide level.
            return guiaSpSadtVm;
        }
    }
}
