/*
 * Builds TISS 3.03.03 request objects from domain guides, sends them as SOAP calls and maps the
 * replies into view models for two operations: sending a consultation in a guide lot, and
 * requesting SP/SADT procedures. Both methods follow the same order. They build the request, keep
 * its XML text in the view model, send a version of it without the XML declaration, check
 * _servicoSoap.Mensagens for transport or SOAP errors, parse _servicoSoap.ResponseContentBody, and
 * then check for a denial before reading the success data. The shared _servicoSoap holds the state
 * of the latest call, so its messages and body must be read right after each SoapRequest.
 * _servicoGlosa turns denial codes and texts into the StatusGlosa returned to the caller.
 */
using Pelnerex.LorlaTec.Dominio.Entidades;
using Pelnerex.LorlaTec.Dominio.ObjetosValor;
using Pelnerex.LorlaTec.Dominio.Servicos;
using Pelnerex.LorlaTec.Integracao.ViewModels;
using Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30303;
using Pelnerex.WebService.Dominio.ObjetosValor;
using Pelnerex.WebService.Dominio.Servicos;
using Fenbetec.Dominio.Extensoes;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Security.Cryptography.X509Certificates;

namespace Pelnerex.LorlaTec.Integracao.Dratarel
{
    /// <summary>
    /// Serviço Gerenciador de integração com Dratarel
    /// </summary>
    public partial class Dratarel30303
    {
        /// <summary>
        /// Solicitar a guia com dados da consulta
        /// </summary>
        /// <param name="guiaConsulta">Guia de Consulta</param>
        /// <returns>GuiaConsultaVm</returns>
        public GuiaConsultaVm LoteGuiaConsulta(GuiaConsulta guiaConsulta)
        {
            GuiaConsultaVm guiaConsultaVm = new GuiaConsultaVm();
            // The lot URL comes from the operator agreement of the guide's contracted party,
            // resolved for version V30303. The cabecalho set up below uses the same agreement's
            // ANS registration and the contracted party's code at the operator.
            string urlIntegracao = guiaConsulta.ContratadoConvenio.Convenio.RetornaUrlTissLoteGuias(VersaoTiss.V30303);

            loteGuiasWS loteGuiaConsulta = new loteGuiasWS
            {
                cabecalho = Util.RetornaCabecalhoTransacao(dm_tipoTransacao.ENVIO_LOTE_GUIAS, guiaConsulta.SequencialTransacao, guiaConsulta.ContratadoConvenio.CodigoNaOperadora, guiaConsulta.ContratadoConvenio.Convenio.RegistroAns, ItemChoiceType.codigoPrestadorNaOperadora),
                loteGuias = new ctm_guiaLote
                {
                    numeroLote = guiaConsulta.NumeroLote
                }
            };

            // Se o prestador utilizar profissional executante, envia como guia SP/SADT
            if (guiaConsulta.ContratadoConvenio.Contratado is Prestador prestador && prestador.UtilizarProfissionalExecutante)
            {
                // Only the first attendance is used. It supplies the character of care, the
                // clinical indication and the type of care for the SP/SADT guide.
                Atendimento atendimento = guiaConsulta.Atendimentos.FirstOrDefault();

                // Se não houver Atendimento,
                if (atendimento == null)
                {
                    // With no attendance, the method returns a status built from no code and a
                    // fixed message. Nothing is serialized or sent, so XmlEnvio and XmlRetorno
                    // stay unset.
                    guiaConsultaVm.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(null, "Nenhum Atendimento foi encontrado!");
                    return guiaConsultaVm;
                }

                //  Cabeçalho da Guia
                ctm_spsadtGuia ctm_SpsadtGuiaRequest = new ctm_spsadtGuia
                {
                    cabecalhoGuia = new ctm_spsadtGuiaCabecalhoGuia
                    {
                        registroANS = guiaConsulta.ContratadoConvenio.Convenio.RegistroAns,
                        numeroGuiaPrestador = guiaConsulta.NumeroGuiaPrestador
                    },
                };
                // When DataAutorizacao or DataValidade is null, the current time is used in its
                // place, so these required dates are always filled.
                ctm_SpsadtGuiaRequest.dadosAutorizacao = new ct_autorizacaoSADT
                {
                    numeroGuiaOperadora = guiaConsulta.NumeroGuiaOperadora,
                    dataAutorizacao = guiaConsulta.DataAutorizacao ?? DateTime.Now,
                    senha = guiaConsulta.NumeroGuiaOperadora,
                    dataValidadeSenha = guiaConsulta.DataValidade ?? DateTime.Now
                };

                // dados do Beneficiario
                ctm_SpsadtGuiaRequest.dadosBeneficiario = new ct_beneficiarioDados
                {
                    numeroCarteira = guiaConsulta.BeneficiarioConvenio.NumeroCartao,
                    atendimentoRN = Util.BoolToSimNao(guiaConsulta.AtendimentoRn),
                    nomeBeneficiario = guiaConsulta.Beneficiario.Nome,
                    numeroCNS = guiaConsulta.Beneficiario.NumeroCns,
                    identificadorBeneficiario = null,
                };

                // Requesting and executing party both use the same contracted party code, tagged
                // as the provider's code at the operator, so the guide reports the provider as
                // requesting and executing the consultation.
                ctm_SpsadtGuiaRequest.dadosSolicitante = new ctm_spsadtGuiaDadosSolicitante
                {
                    contratadoSolicitante = new ct_contratadoDados
                    {
                        Item = guiaConsulta.ContratadoConvenio.CodigoNaOperadora,
                        ItemElementName = ItemChoiceType1.codigoPrestadorNaOperadora,
                        nomeContratado = guiaConsulta.ContratadoConvenio.Contratado.Nome
                    },
                    profissionalSolicitante = new ct_contratadoProfissionalDados
                    {
                        nomeProfissional = ((UsuarioMed)guiaConsulta.ProfissionalExecutante).Nome,
                        conselhoProfissional = Util.IntToEnumConselhoProfissional(guiaConsulta.ProfissionalExecutante.ConselhoProfissional.Codigo),
                        numeroConselhoProfissional = guiaConsulta.ProfissionalExecutante.NumeroConselhoProfissional,
                        UF = Util.IntToEnumUf(guiaConsulta.ProfissionalExecutante.UfConselho.Codigo),
                        CBOS = Util.IntToEnumCbo(guiaConsulta.CboProfissionalExecutante.Codigo)
                    },
                };
                // The request date reuses the authorization date when there is one and otherwise
                // falls back to the current time, as dataAutorizacao does above.
                ctm_SpsadtGuiaRequest.dadosSolicitacao = new ctm_spsadtGuiaDadosSolicitacao
                {
                    dataSolicitacao = guiaConsulta.DataAutorizacao ?? DateTime.Now,
                    caraterAtendimento = Util.CaraterAtendimentoParse((int)atendimento.CaraterAtendimento),
                    indicacaoClinica = atendimento.IndicacaoClinica
                };
                // The executing party uses the same code and name as the requesting party. The
                // CNES here is read from the executing professional cast to UsuarioMed. The
                // consultation branch below reads it from the contracted party instead.
                ctm_SpsadtGuiaRequest.dadosExecutante = new ctm_spsadtGuiaDadosExecutante
                {
                    contratadoExecutante = new ct_contratadoDados
                    {
                        Item = guiaConsulta.ContratadoConvenio.CodigoNaOperadora,
                        ItemElementName = ItemChoiceType1.codigoPrestadorNaOperadora,
                        nomeContratado = guiaConsulta.ContratadoConvenio.Contratado.Nome
                    },
                    CNES = ((UsuarioMed)guiaConsulta.ProfissionalExecutante).Cnes
                };
                // The type of care is taken from the attendance, while the accident indication is
                // taken from the guide. Both enum values are passed as integers to the Util
                // parsers.
                ctm_SpsadtGuiaRequest.dadosAtendimento = new ctm_spsadtAtendimento
                {
                    tipoAtendimento = Util.TipoAtendimentoParse((int)atendimento.TipoAtendimento),
                    indicacaoAcidente = Util.IndicacaoAcidenteParse((int)guiaConsulta.IndicacaoAcidente)
                };

                // The list holds exactly one executed procedure, built from the guide's single
                // Procedimento further down.
                List<ct_procedimentoExecutadoSadt> listProcedimentoAutorizado = new List<ct_procedimentoExecutadoSadt>();

                // The team has a single member: the executing professional, identified by CPF and
                // carrying the same council, state and CBO data sent as requesting professional
                // above.
                List<ct_identEquipeSADT> identEquipeSAdt = new List<ct_identEquipeSADT>() {
                    new ct_identEquipeSADT
                        {
                            // With grauPartSpecified set to true, the XML serializer writes
                            // grauPart. Without that flag the participation degree would be left
                            // out of the message.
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
                            nomeProf = ((UsuarioMed)guiaConsulta.ProfissionalExecutante).Nome
                        }
                };
                // The execution date, start time and end time are all set to the current moment.
                // The requested quantity is converted to an integer and then written as text.
                listProcedimentoAutorizado.Add(new ct_procedimentoExecutadoSadt
                {
                    dataExecucao = DateTime.Now,
                    procedimento = new ct_procedimentoDados
                    {
                        codigoTabela = Util.IntToEnumTabela(guiaConsulta.Procedimento.TabelaProcedimento.Codigo),
                        codigoProcedimento = guiaConsulta.Procedimento.Codigo,
                        descricaoProcedimento = guiaConsulta.Procedimento.Descricao
                    },
                    quantidadeExecutada = Convert.ToInt32(guiaConsulta.QuantidadeSolicitada).ToString(),
                    horaInicial = DateTime.Now,
                    horaInicialSpecified = true,
                    horaFinal = DateTime.Now,
                    horaFinalSpecified = true,
                    equipeSadt = identEquipeSAdt.ToArray()
                });
                // The executed procedures are copied into the array the schema type expects, so
                // anything added to the list after this line is not sent.
                ctm_SpsadtGuiaRequest.procedimentosExecutados = listProcedimentoAutorizado.ToArray();

                // The lot carries exactly one guide, the SP/SADT one. The consultation branch
                // below also places a single guide in Items.
                loteGuiaConsulta.loteGuias.guiasTISS = new ctm_guiaLoteGuiasTISS
                {
                    Items = new object[]
                    {
                        ctm_SpsadtGuiaRequest
                    }
                };
            }
            else
            {
                // This branch runs when the contracted party is not a Prestador, or when it does
                // not use an executing professional. The guide is then sent as a plain
                // consultation guide, with the professional in profissionalExecutante.
                ctm_consultaGuia ctm_ConsultaGuia = new ctm_consultaGuia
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
                        ItemElementName = ItemChoiceType1.codigoPrestadorNaOperadora,
                        nomeContratado = guiaConsulta.ContratadoConvenio.Contratado.Nome,
                        CNES = guiaConsulta.ContratadoConvenio.Contratado.Cnes
                    },
                    profissionalExecutante = new ct_contratadoProfissionalDados
                    {
                        nomeProfissional = ((UsuarioMed)guiaConsulta.ProfissionalExecutante).Nome,
                        conselhoProfissional = Util.IntToEnumConselhoProfissional(guiaConsulta.ProfissionalExecutante.ConselhoProfissional.Codigo),
                        numeroConselhoProfissional = guiaConsulta.ProfissionalExecutante.NumeroConselhoProfissional,
                        UF = Util.IntToEnumUf(guiaConsulta.ProfissionalExecutante.UfConselho.Codigo),
                        CBOS = Util.IntToEnumCbo(guiaConsulta.CboProfissionalExecutante.Codigo)
                    },
                    indicacaoAcidente = Util.IndicacaoAcidenteParse((int)guiaConsulta.IndicacaoAcidente)
                };
                // The attendance date falls back to the current time when there is no
                // authorization date. Only the table code and the procedure code are sent here,
                // without a description.
                ctm_ConsultaGuia.dadosAtendimento = new ctm_consultaAtendimento
                {
                    dataAtendimento = guiaConsulta.DataAutorizacao ?? DateTime.Now,
                    tipoConsulta = Util.TipoConsultaParse((int)guiaConsulta.TipoConsulta),
                    procedimento = new ctm_consultaAtendimentoProcedimento
                    {
                        codigoTabela = Util.IntToEnumTabela(guiaConsulta.Procedimento.TabelaProcedimento.Codigo),
                        codigoProcedimento = guiaConsulta.Procedimento.Codigo
                    }
                };

                // Items is an object array because the schema allows several kinds of guide. Here
                // it carries just the consultation guide.
                loteGuiaConsulta.loteGuias.guiasTISS = new ctm_guiaLoteGuiasTISS { Items = new object[] { ctm_ConsultaGuia } };
            }
            
            // XmlEnvio keeps the full serialization, declaration included. The body actually sent
            // is the ToXmlOmitXmlDeclaration form, which leaves the declaration out.
            string xmlEnvio = loteGuiaConsulta.ToXmlString();
            guiaConsultaVm.XmlEnvio = xmlEnvio;
            // SoapRequest records any failure in _servicoSoap.Mensagens and the reply in
            // ResponseContentBody. The next lines depend on both of these.
            _servicoSoap.SoapRequest(urlIntegracao, null, loteGuiaConsulta.ToXmlOmitXmlDeclaration(), ContentType.TextXml, null, String.Empty, _xmlnSoap);

            // As in SolicitacaoGuiaSpSadt, transport or SOAP errors stop here with the collected
            // messages as the denial text.
            if (_servicoSoap.Mensagens.Any())
            {
                // All collected messages go into one denial status with no code. XmlRetorno is not
                // filled on this path.
                guiaConsultaVm.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(null, _servicoSoap.Mensagens.ToStringList());
                return guiaConsultaVm;
            }

            // The reply body is deserialized as a receipt protocol, and the raw text is then kept
            // in XmlRetorno for the caller.
            protocoloRecebimentoWS xmlCabecalho = _servicoSoap.ResponseContentBody.XmlToObject<protocoloRecebimentoWS>();
            guiaConsultaVm.XmlRetorno = _servicoSoap.ResponseContentBody;

            // GetDados splits the receipt into either a denial (glosa) or the ANS receipt
            // protocol. Exactly one of them is expected to be set.
            xmlCabecalho.GetDados(out ct_motivoGlosa glosa, out ct_protocoloRecebimento regAns);

            if (glosa != null)
            {
                // The denial code arrives as text and is converted by Util.ToInt. The description
                // is passed along unchanged.
                guiaConsultaVm.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(Util.ToInt(glosa.codigoGlosa), glosa.descricaoGlosa);
                return guiaConsultaVm;
            }

            // On success only the protocol number is returned, and StatusGlosa stays at its
            // default.
            guiaConsultaVm.NumeroProtocolo = regAns.detalheProtocolo.numeroProtocolo;
            return guiaConsultaVm;
        }



        /// <summary>
        /// Metodo para enviar os dados da solicitação da guia para Dratarel
        /// </summary>
        /// <param name="guiaSpSadt">Guia spsadt</param>
        /// <param name="contratadoConvenioExecutante">Contratado convenio que está executando</param>
        /// <returns>GuiaSpSadtVm</returns>
        public GuiaSpSadtVm SolicitacaoGuiaSpSadt(GuiaSpSadt guiaSpSadt, ContratadoConvenio contratadoConvenioExecutante)
        {
            // The view model starts empty and is filled step by step. Each early return hands back
            // whatever has been set up to that point.
            GuiaSpSadtVm guiaSpSadtVm = new GuiaSpSadtVm();
            // When an executing party is given, its code, agreement and name fill the transaction
            // header and the requesting data. Otherwise the requesting party's own agreement is
            // used for these.
            ContratadoConvenio conveniado = contratadoConvenioExecutante ?? guiaSpSadt.ContratadoConvenioSolicitante;

            // The header is built for SOLICITACAO_PROCEDIMENTOS, using the guide's transaction
            // sequence and the code of the chosen party at the operator.
            solicitacaoProcedimentoWS solicitacaoProcedimentoRequest = new solicitacaoProcedimentoWS
            {
                cabecalho = Util.RetornaCabecalhoTransacao(dm_tipoTransacao.SOLICITACAO_PROCEDIMENTOS, guiaSpSadt.SequencialTransacao, conveniado.CodigoNaOperadora, conveniado.Convenio.RegistroAns, ItemChoiceType.codigoPrestadorNaOperadora)
            };

            //Guia Cabeçalho
            ct_guiaCabecalho ctm_SpsadtSolicitacaoReqGuiaCabecalho = Util.RetornaCt_guiaCabecalho(conveniado.Convenio.RegistroAns, guiaSpSadt.NumeroGuiaPrestador);

            //Dados do Beneficiario
            ct_beneficiarioDados ctm_SpsadtSolicitacaoReqDadosBeneficiario = Util.RetornaCt_beneficiarioDados(guiaSpSadt.BeneficiarioConvenio.NumeroCartao, guiaSpSadt.Beneficiario.Nome, guiaSpSadt.Beneficiario.NumeroCns, guiaSpSadt.AtendimentoRn);

            //Dados do Solicitante
            ctm_spsadtSolicitacaoGuiaDadosSolicitante ctm_SpsadtSolicitacaoReqDadosSolicitante = Util.RetornaCtm_spsadtSolicitacaoGuiaDadosSolicitante(conveniado.CodigoNaOperadora, conveniado.Contratado.Nome, ((UsuarioMed)guiaSpSadt.ProfissionalSolicitante).Nome, guiaSpSadt.ProfissionalSolicitante.ConselhoProfissional.Codigo, guiaSpSadt.ProfissionalSolicitante.NumeroConselhoProfissional, guiaSpSadt.ProfissionalSolicitante.UfConselho.Codigo, guiaSpSadt.CboProfissionalSolicitante.Codigo);

            // Each requested procedure becomes one schema item, in the same order. Quantities are
            // formatted with the invariant culture, so 1.5 is written as "1.5" and not as "1,5"
            // under a Brazilian culture.
            List<ctm_spsadtSolicitacaoGuiaProcedimentosSolicitados> ctm_SpsadtSolicitacaoReqProcedimentosSolicitados = guiaSpSadt.ProcedimentosSolicitados.Select(procedimentoSolicitado => new ctm_spsadtSolicitacaoGuiaProcedimentosSolicitados
            {
                procedimento = new ct_procedimentoDados
                {
                    codigoTabela = Util.IntToEnumTabela(procedimentoSolicitado.Procedimento.TabelaProcedimento.Codigo),
                    codigoProcedimento = procedimentoSolicitado.Procedimento.Codigo,
                    descricaoProcedimento = procedimentoSolicitado.Procedimento.Descricao
                },
                quantidadeSolicitada = procedimentoSolicitado.QuantidadeSolicitada.ToString(CultureInfo.InvariantCulture)
            }).ToList();

            // The request date is always the current moment. The clinical attachment and the
            // observation are left null, so they are not filled in the request.
            solicitacaoProcedimentoRequest.solicitacaoProcedimento = new ct_solicitacaoProcedimento
            {
                Item = new ctm_spsadtSolicitacaoGuia
                {
                    cabecalhoSolicitacao = ctm_SpsadtSolicitacaoReqGuiaCabecalho,
                    numeroGuiaPrincipal = guiaSpSadt.NumeroGuiaPrincipal,                    
                    dadosBeneficiario = ctm_SpsadtSolicitacaoReqDadosBeneficiario,
                    dadosSolicitante = ctm_SpsadtSolicitacaoReqDadosSolicitante,
                    caraterAtendimento = Util.CaraterAtendimentoParse((int)guiaSpSadt.CaraterAtendimento),
                    dataSolicitacao = DateTime.Now,
                    indicacaoClinica = guiaSpSadt.IndicacaoClinica,
                    procedimentosSolicitados = ctm_SpsadtSolicitacaoReqProcedimentosSolicitados.ToArray(),
                    anexoClinico = null,
                    observacao = null                    
                }
            };

            // Opcional, se informado acrescenta os dados do executante
            if (contratadoConvenioExecutante != null)
            {
                // The guide just built is read back so that the optional executing data can be
                // attached to it.
                ctm_spsadtSolicitacaoGuia ctm_spsadtSolicitacaoGuia = solicitacaoProcedimentoRequest.solicitacaoProcedimento.Item as ctm_spsadtSolicitacaoGuia;

                if (ctm_spsadtSolicitacaoGuia != null)
                    ctm_spsadtSolicitacaoGuia.dadosExecutante = new ctm_spsadtSolicitacaoGuiaDadosExecutante
                    {
                        codigonaOperadora = contratadoConvenioExecutante.CodigoNaOperadora,
                        nomeContratado = contratadoConvenioExecutante.Contratado.Nome,
                        CNES = contratadoConvenioExecutante.Contratado.Cnes
                    };
            }

            // The XML text kept in XmlEnvio is taken after the executing data has been attached,
            // so it matches the body that is sent.
            string xmlEnvio = solicitacaoProcedimentoRequest.ToXmlString();
            // The URL always comes from the requesting party's agreement, even when the header
            // uses the executing party's agreement.
            string urlIntegracao = guiaSpSadt.ContratadoConvenioSolicitante.Convenio.RetornaUrlTissSolicitacaoProcedimento(VersaoTiss.V30303);
            guiaSpSadtVm.XmlEnvio = xmlEnvio;

            // The call is the same as in LoteGuiaConsulta: the body is sent without the XML
            // declaration and the results are left on _servicoSoap.
            _servicoSoap.SoapRequest(urlIntegracao, null, solicitacaoProcedimentoRequest.ToXmlOmitXmlDeclaration(), ContentType.TextXml, null, String.Empty, _xmlnSoap);

            // Transport or SOAP errors stop the method here. All messages are joined into one
            // status with no code.
            if (_servicoSoap.Mensagens.Any())
            {
                guiaSpSadtVm.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(null, _servicoSoap.Mensagens.ToStringList());
                return guiaSpSadtVm;
            }

            // The reply is read as an authorization response. GetDados then gives either an
            // operation-level denial or the authorization of the service.
            autorizacaoProcedimentoWS xmlCabecalho = _servicoSoap.ResponseContentBody.XmlToObject<autorizacaoProcedimentoWS>();
            guiaSpSadtVm.XmlRetorno = _servicoSoap.ResponseContentBody;

            xmlCabecalho.GetDados(out ct_motivoGlosa glosa, out ctm_autorizacaoServico autorizacaoServico);

            if (glosa != null)
            {
                // A denial of the whole request returns before any authorization data is copied
                // into the view model.
                guiaSpSadtVm.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(Util.ToInt(glosa.codigoGlosa), glosa.descricaoGlosa);
                return guiaSpSadtVm;
            }

            // The status is read as text, turned into an integer and cast to StatusSolicitacao.
            // The integer values must therefore match the enum's numbering.
            guiaSpSadtVm.StatusSolicitacao = (StatusSolicitacao)Util.ToInt(autorizacaoServico.statusSolicitacao);
            // The guide number, authorization date and password validity are copied before the
            // check for refusal reasons. As a result, a refused request still returns them.
            guiaSpSadtVm.NumeroGuiaOperadora = autorizacaoServico.dadosAutorizacao.numeroGuiaOperadora;
            guiaSpSadtVm.DataAutorizacao = autorizacaoServico.dadosAutorizacao.dataAutorizacao;
            guiaSpSadtVm.DataValidade = autorizacaoServico.dadosAutorizacao.dataValidadeSenha;

            // Only the first reason is reported. If the list is present but empty, the status gets
            // a null code and a null description, and the method still returns without reading the
            // authorized services.
            if (autorizacaoServico.motivosNegativa != null)
            {
                ct_motivoGlosa motivoNegativa = autorizacaoServico.motivosNegativa.FirstOrDefault();
                guiaSpSadtVm.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(motivoNegativa != null ? Util.ToInt(motivoNegativa.codigoGlosa) : (int?)null, motivoNegativa?.descricaoGlosa);
                return guiaSpSadtVm;
            }

            // Each authorized item becomes one ServicoAutorizadoVm, with the table code converted
            // to an integer and the quantity copied as it is.
            foreach (ct_procedimentoAutorizado servicoAutorizado in autorizacaoServico.servicosAutorizados)
            {
                ServicoAutorizadoVm servicoAutorizadoVm = new ServicoAutorizadoVm
                {
                    CodigoTabela = Util.ToInt(servicoAutorizado.procedimento.codigoTabela),
                    CodigoProcedimento = servicoAutorizado.procedimento.codigoProcedimento,
                    QuantidadeAutorizada = servicoAutorizado.quantidadeAutorizada
                };

                // A refusal on a single item sets that item's status only, using its first reason.
                // The other items and the guide itself are not affected.
                if (servicoAutorizado.motivosNegativa != null)
                {
                    ct_motivoGlosa motivoNegativaServico = servicoAutorizado.motivosNegativa.FirstOrDefault();
                    servicoAutorizadoVm.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(motivoNegativaServico != null ? Util.ToInt(motivoNegativaServico.codigoGlosa) : (int?)null, motivoNegativaServico?.descricaoGlosa);
                }

                // The items are appended to the collection already held by the view model, in the
                // order of the reply.
                guiaSpSadtVm.ServicosAutorizadosVm.Add(servicoAutorizadoVm);
            }
            
            // On success StatusGlosa stays unset at the guide level. Any refusals are reported per
            // item only.
            return guiaSpSadtVm;
        }
    }
}
