/*
 * Runs the provider-side TISS V30201 web-service exchanges with a health-plan operator:
 * eligibility check, procedure authorization request, authorization status query, guide
 * cancellation and batch submission, for consultation guides and SP/SADT guides. Each public
 * method follows the same path. It builds a request object from domain entities, serializes it
 * into the web-service proxy type and keeps the outgoing XML in the view model, points the proxy's
 * Url at the endpoint the convenio returns for V30201, calls the operation, and converts the reply
 * back into the TISS entity type while keeping the reply XML. The reply is then split into a
 * transaction-level glosa or a payload, and glosa codes become a StatusGlosa through the injected
 * ServicoGlosa. Only VerificaElegibilidade catches a failed call; in the other methods an
 * exception from the proxy reaches the caller.
 */
using Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30201;
using Pelnerex.LorlaTec.Dominio.Entidades;
using Pelnerex.LorlaTec.Dominio.Servicos;
using Pelnerex.LorlaTec.Dominio.ObjetosValor;
using Pelnerex.LorlaTec.Integracao.ViewModels;
using Fenbetec.Dominio.Extensoes;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;

namespace Pelnerex.LorlaTec.Integracao.Dratarel
{
    /// <summary>
    /// Methods write nothing back to the injected fields, so one instance can serve many calls;
    /// each call builds its own request, proxy and view model.
    /// </summary>
    public class Dratarel30201
    {
        /// <summary>
        /// Turns a glosa code and description from a reply into the StatusGlosa stored on the view
        /// models; every method that reads a glosa goes through it.
        /// </summary>
        private readonly ServicoGlosa _servicoGlosa;
        private readonly ServicoXmlGuiaSpSadt _servicoXmlGuiaSpSadt;

        public Dratarel30201(ServicoGlosa servicoGlosa, ServicoXmlGuiaSpSadt servicoXmlGuiaSpSadt)
        {
            _servicoGlosa = servicoGlosa;
            _servicoXmlGuiaSpSadt = servicoXmlGuiaSpSadt;
        }

        /// <summary>
        /// Asks the operator whether the card numeroCarteira is eligible and returns the card data
        /// and refusal reasons it sends back. A failed call is caught: the error is added to
        /// mensagens with InternalServerError and the view model comes back holding only XmlEnvio.
        /// A glosa reply fills only MotivosNegativa, while a receipt fills the card fields plus any
        /// refusal reasons.
        /// </summary>
        public VerificaElegibilidadeVm VerificaElegibilidade(string numeroCarteira, string sequencialTransacao, ContratadoConvenio contratadoConvenio, List<Fenbetec.Dominio.ViewModels.Retorno> mensagens)
        {
            var vm = new VerificaElegibilidadeVm();

            // The header identifies the provider by its code at the operator; the body sends an
            // empty beneficiary name and the current time as card validity, so only the card
            // number and provider data come from the caller.
            var req = new pedidoElegibilidadeWS()
            {
                cabecalho = Util.RetornaCabecalhoTransacao(dm_tipoTransacao.VERIFICA_ELEGIBILIDADE, sequencialTransacao, contratadoConvenio.CodigoNaOperadora, contratadoConvenio.Convenio.RegistroAns, ItemChoiceType.codigoPrestadorNaOperadora),
                pedidoElegibilidade = new ct_elegibilidadeVerifica()
                {
                    dadosPrestador = new ct_contratadoDados() { Item = contratadoConvenio.CodigoNaOperadora, ItemElementName = ItemChoiceType1.codigoPrestadorNaOperadora, nomeContratado = contratadoConvenio.Contratado.Nome },
                    nomeBeneficiario = string.Empty,
                    numeroCarteira = numeroCarteira,
                    validadeCarteira = DateTime.Now,
                }
            };
            // Serialize converts the TISS entity into the proxy's own request type and returns the
            // produced XML through xmlReq; it runs before the call, so XmlEnvio is filled even
            // when the call then fails.
            var reqEnvio = Ans.Tiss.Dominio.Entidades.TissV30201.Util.Serialize<WsDratarel30201.VerificaElegibilidade.pedidoElegibilidadeWS>(req, out var xmlReq);
            vm.XmlEnvio = xmlReq;

            // The endpoint is chosen per convenio and per TISS version, so each operator can have
            // its own URL.
            var ws = new WsDratarel30201.VerificaElegibilidade.tissVerificaElegibilidade
            {
                Url = contratadoConvenio.Convenio.RetornaUrlTissVerificaElegibilidade(VersaoTiss.V30201)
            };
            WsDratarel30201.VerificaElegibilidade.respostaElegibilidadeWS resp;
            try
            {
                resp = ws.tissVerificaElegibilidade_Operation(reqEnvio);
            }
            catch (Exception ex)
            {
                // The operator's name is put in front of the exception text so the caller can tell
                // which integration failed; returning here skips the reply handling and leaves
                // XmlRetorno unset.
                mensagens.Add(new Exception("Erro na tentativa de integração com o convênio " + contratadoConvenio.Convenio.Nome + " - " + ex.Message), HttpStatusCode.InternalServerError, null);
                return vm;
            }

            // SerializePadraoTiss turns the proxy reply back into the TISS entity type used below
            // and returns the reply XML through xmlResp.
            var respRetorno = resp.SerializePadraoTiss<respostaElegibilidadeWS>(out var xmlResp);
            vm.XmlRetorno = xmlResp;
            // The reply Item is either a ct_motivoGlosa, a refusal of the transaction itself, or
            // an eligibility receipt; this exact type test decides which path runs.
            if (respRetorno.respostaElegibilidade.Item.GetType() == typeof(ct_motivoGlosa))
            {
                var respostaElegibilidadeErro = respRetorno.respostaElegibilidade.Item as ct_motivoGlosa;
                // MotivoGlosaToString formats the single transaction glosa; the receipt path below
                // uses MotivosGlosaToString for a list of reasons.
                vm.MotivosNegativa = Ans.Tiss.Dominio.Entidades.TissV30201.Util.MotivoGlosaToString(respostaElegibilidadeErro);

                return vm;
            }

            // Any Item type other than the receipt gives null from the cast and is reported
            // through mensagens as a serialization error instead of being thrown.
            var respostaElegibilidade = respRetorno.respostaElegibilidade.Item as ct_elegibilidadeRecibo;
            if (respostaElegibilidade == null)
            {
                mensagens.Add(new Exception("Erro na serialização do recibo de elegibilidade!"), HttpStatusCode.InternalServerError, null);
                return vm;
            }

            vm.NumeroCarteira = respostaElegibilidade.numeroCarteira;
            vm.ValidadeCarteira = respostaElegibilidade.validadeCarteira;
            vm.NomeBeneficiario = respostaElegibilidade.nomeBeneficiario;
            vm.NumeroCns = respostaElegibilidade.numeroCNS;
            // A receipt can carry refusal reasons alongside the card data; both are returned to
            // the caller.
            vm.MotivosNegativa = Ans.Tiss.Dominio.Entidades.TissV30201.Util.MotivosGlosaToString(respostaElegibilidade.motivosNegativa);

            return vm;
        }

        /// <summary>
        /// Sends a consultation guide as a procedure authorization request and maps the
        /// authorization reply into the view model. The guide's single procedure becomes the
        /// requested item.
        /// </summary>
        public GuiaConsultaVm SolicitacaoConsulta(GuiaConsulta guiaConsulta)
        {
            var vm = new GuiaConsultaVm();

            var req = new solicitacaoProcedimentoWS()
            {
                cabecalho = Util.RetornaCabecalhoTransacao(dm_tipoTransacao.SOLICITACAO_PROCEDIMENTOS, guiaConsulta.SequencialTransacao, guiaConsulta.ContratadoConvenio.CodigoNaOperadora, guiaConsulta.ContratadoConvenio.Convenio.RegistroAns, ItemChoiceType.codigoPrestadorNaOperadora)
            };

            // The guide header pairs the operator's ANS registry with the provider's own guide
            // number, the same pair the status and cancel methods use to name this guide.
            var ctGuiaCabecalho = Util.RetornaCt_guiaCabecalho(guiaConsulta.ContratadoConvenio.Convenio.RegistroAns, guiaConsulta.NumeroGuiaPrestador);

            var ctBeneficiarioDados = Util.RetornaCt_beneficiarioDados(guiaConsulta.BeneficiarioConvenio.NumeroCartao, guiaConsulta.Beneficiario.Nome, guiaConsulta.Beneficiario.NumeroCns, guiaConsulta.AtendimentoRn);

            // The builder used for the SP/SADT solicitante block is fed the executing professional
            // here: name, council code, council number, UF code and CBO of ProfissionalExecutante.
            var ctContratadoExecutante = Util.RetornaCtm_spsadtSolicitacaoGuiaDadosSolicitante(guiaConsulta.ContratadoConvenio.CodigoNaOperadora, guiaConsulta.ContratadoConvenio.Contratado.Nome, guiaConsulta.ProfissionalExecutante.Nome, guiaConsulta.ProfissionalExecutante.ConselhoProfissional.Codigo, guiaConsulta.ProfissionalExecutante.NumeroConselhoProfissional, guiaConsulta.ProfissionalExecutante.UfConselho.Codigo, guiaConsulta.CboProfissionalExecutante.Codigo);


            // Assembles header, beneficiary and executant blocks with the procedure table, code
            // and description and the provider's code, name and CNES into the request body.
            req.solicitacaoProcedimento = Util.RetornaCt_solicitacaoProcedimento(ctGuiaCabecalho, ctBeneficiarioDados, ctContratadoExecutante, guiaConsulta.Procedimento.TabelaProcedimento.Codigo, guiaConsulta.Procedimento.Codigo, guiaConsulta.Procedimento.Descricao, guiaConsulta.ContratadoConvenio.CodigoNaOperadora, guiaConsulta.ContratadoConvenio.Contratado.Nome, guiaConsulta.ContratadoConvenio.Contratado.Cnes);

            var ws = new WsDratarel30201.SolicitacaoProcedimento.tissSolicitacaoProcedimento
            {
                Url = guiaConsulta.ContratadoConvenio.Convenio.RetornaUrlTissSolicitacaoProcedimento(VersaoTiss.V30201)
            };

            var reqEnvio = Ans.Tiss.Dominio.Entidades.TissV30201.Util.Serialize<WsDratarel30201.SolicitacaoProcedimento.solicitacaoProcedimentoWS>(req, out var xmlReq);
            vm.XmlEnvio = xmlReq;
            // No exception handling here: a failed call propagates to the caller and the view
            // model with XmlEnvio is not returned.
            var resp = ws.tissSolicitacaoProcedimento_Operation(reqEnvio);

            var respRetorno = resp.SerializePadraoTiss<autorizacaoProcedimentoWS>(out var xmlResp);
            vm.XmlRetorno = xmlResp;

            // GetDados splits the reply into a transaction glosa or an authorization payload; the
            // code below reads the payload whenever no glosa came back.
            respRetorno.GetDados(out ct_motivoGlosa erroMotivoGlosa, out ctm_autorizacaoServico solicitaAutorizacaoServico);
            if (erroMotivoGlosa != null)
            {
                // A transaction glosa ends the method with only StatusGlosa and the two XML
                // strings set.
                vm.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(erroMotivoGlosa.codigoGlosa.ToInt(), erroMotivoGlosa.descricaoGlosa);
                return vm;
            }

            // StatusGlosa is taken from the authorization's own refusal list, else from the first
            // authorized service's refusal list, and only the first entry of the chosen list is
            // used. With no top-level reasons and a first service refused with one code, that code
            // becomes StatusGlosa; an empty list passes null code and description.
            if (solicitaAutorizacaoServico.motivosNegativa != null)
            {
                vm.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(solicitaAutorizacaoServico.motivosNegativa.FirstOrDefault()?.codigoGlosa.ToInt(), solicitaAutorizacaoServico.motivosNegativa.FirstOrDefault()?.descricaoGlosa);
            }
            else
            {
                var procedimentoAutorizado = solicitaAutorizacaoServico.servicosAutorizados.FirstOrDefault();
                if (procedimentoAutorizado?.motivosNegativa != null)
                {
                    vm.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(procedimentoAutorizado.motivosNegativa.FirstOrDefault()?.codigoGlosa.ToInt(), procedimentoAutorizado.motivosNegativa.FirstOrDefault()?.descricaoGlosa);
                }
            }

            // Status and authorization data are copied whether or not a refusal was found; the
            // integer from statusSolicitacao is cast straight onto StatusSolicitacao, so the enum
            // values must equal the codes the operator sends.
            vm.StatusSolicitacao = (StatusSolicitacao)solicitaAutorizacaoServico.statusSolicitacao.ToInt();
            vm.NumeroGuiaOperadora = solicitaAutorizacaoServico.dadosAutorizacao.numeroGuiaOperadora;
            vm.DataAutorizacao = solicitaAutorizacaoServico.dadosAutorizacao.dataAutorizacao;
            vm.DataValidade = solicitaAutorizacaoServico.dadosAutorizacao.dataValidadeSenha;

            return vm;
        }

        /// <summary>
        /// Queries the current state of a consultation guide's authorization, named by ANS registry
        /// plus provider guide number, and reads the reply exactly as SolicitacaoConsulta does.
        /// </summary>
        public GuiaConsultaVm StatusAutorizacaoGuiaConsulta(GuiaConsulta guiaConsulta)
        {
            var vm = new GuiaConsultaVm();

            var req = new solicitacaoStatusAutorizacaoWS()
            {
                cabecalho = Util.RetornaCabecalhoTransacao(dm_tipoTransacao.SOLICITA_STATUS_AUTORIZACAO, guiaConsulta.SequencialTransacao, guiaConsulta.ContratadoConvenio.CodigoNaOperadora, guiaConsulta.ContratadoConvenio.Convenio.RegistroAns, ItemChoiceType.codigoPrestadorNaOperadora),
                solicitacaoStatusAutorizacao = new ct_autorizacaoSolicitaStatus()
                {
                    identificacaoSolicitacao = new ct_guiaCabecalho()
                    {
                        registroANS = guiaConsulta.BeneficiarioConvenio.Convenio.RegistroAns,
                        numeroGuiaPrestador = guiaConsulta.NumeroGuiaPrestador
                    },
                    dadosBeneficiario = new ct_beneficiarioDados()
                    {
                        numeroCarteira = guiaConsulta.BeneficiarioConvenio.NumeroCartao,
                        atendimentoRN = guiaConsulta.AtendimentoRn.BoolToSimNao(),
                        nomeBeneficiario = guiaConsulta.BeneficiarioConvenio.Beneficiario.Nome,
                        numeroCNS = guiaConsulta.BeneficiarioConvenio.Beneficiario.NumeroCns
                    },
                    dadosContratado = new ct_contratadoDados()
                    {
                        Item = guiaConsulta.ContratadoConvenio.CodigoNaOperadora,
                        ItemElementName = ItemChoiceType1.codigoPrestadorNaOperadora,
                        nomeContratado = guiaConsulta.ContratadoConvenio.Contratado.Nome
                    }
                }
            };
            // The endpoint comes from the contracted provider's convenio, while the guide header
            // in the request uses the beneficiary convenio's ANS registry.
            var ws = new WsDratarel30201.SolicitacaoStatusAutorizacao.tissSolicitacaoStatusAutorizacao
            {
                Url = guiaConsulta.ContratadoConvenio.Convenio.RetornaUrlTissSolicitacaoStatusAutorizacao(VersaoTiss.V30201)
            };

            var reqEnvio = Ans.Tiss.Dominio.Entidades.TissV30201.Util.Serialize<WsDratarel30201.SolicitacaoStatusAutorizacao.solicitacaoStatusAutorizacaoWS>(req, out var xmlReq);
            vm.XmlEnvio = xmlReq;
            var resp = ws.tissSolicitacaoStatusAutorizacao_Operation(reqEnvio);

            var respRetorno = resp.SerializePadraoTiss<situacaoAutorizacaoWS>(out var xmlResp);
            vm.XmlRetorno = xmlResp;

            // The reply type is situacaoAutorizacaoWS, but GetDados yields the same
            // ctm_autorizacaoServico payload, so the glosa order below matches
            // SolicitacaoConsulta.
            respRetorno.GetDados(out ct_motivoGlosa erroMotivoGlosa, out ctm_autorizacaoServico solicitacaoStatus);
            if (erroMotivoGlosa != null)
            {
                vm.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(erroMotivoGlosa.codigoGlosa.ToInt(), erroMotivoGlosa.descricaoGlosa);
                return vm;
            }

            if (solicitacaoStatus.motivosNegativa != null)
            {
                vm.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(solicitacaoStatus.motivosNegativa.FirstOrDefault()?.codigoGlosa.ToInt(), solicitacaoStatus.motivosNegativa.FirstOrDefault()?.descricaoGlosa);
            }
            else
            {
                var procedimentoAutorizado = solicitacaoStatus.servicosAutorizados.FirstOrDefault();
                if (procedimentoAutorizado?.motivosNegativa != null)
                {
                    vm.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(procedimentoAutorizado.motivosNegativa.FirstOrDefault()?.codigoGlosa.ToInt(), procedimentoAutorizado.motivosNegativa.FirstOrDefault()?.descricaoGlosa);
                }
            }

            vm.StatusSolicitacao = (StatusSolicitacao)solicitacaoStatus.statusSolicitacao.ToInt();
            vm.NumeroGuiaOperadora = solicitacaoStatus.dadosAutorizacao.numeroGuiaOperadora;
            vm.DataAutorizacao = solicitacaoStatus.dadosAutorizacao.dataAutorizacao;
            vm.DataValidade = solicitacaoStatus.dadosAutorizacao.dataValidadeSenha;

            return vm;
        }

        /// <summary>
        /// Asks the operator to cancel one consultation guide, naming it by both the provider's and
        /// the operator's guide numbers, and reports the cancellation status the operator returns
        /// for it.
        /// </summary>
        public GuiaConsultaVm CancelaGuiaConsulta(GuiaConsulta guiaConsulta)
        {
            var vm = new GuiaConsultaVm();

            // The request carries a single guide and an empty protocol number; tipoGuia is the
            // same fixed value used in CancelaGuiaSpSadt.
            var req = new cancelaGuiaWS()
            {
                cabecalho = Util.RetornaCabecalhoTransacao(dm_tipoTransacao.CANCELA_GUIA, guiaConsulta.SequencialTransacao, guiaConsulta.ContratadoConvenio.CodigoNaOperadora, guiaConsulta.ContratadoConvenio.Convenio.RegistroAns, ItemChoiceType.codigoPrestadorNaOperadora),
                cancelaGuia = new ct_guiaCancelamento()
                {
                    tipoGuia = dm_tipoGuia.Item1,
                    dadosPrestador = new ct_contratadoDados() { Item = guiaConsulta.ContratadoConvenio.CodigoNaOperadora, ItemElementName = ItemChoiceType1.codigoPrestadorNaOperadora, nomeContratado = guiaConsulta.ContratadoConvenio.Contratado.Nome },
                    numeroProtocolo = "",
                    guiasCancelamento = new ct_guiaCancelamentoGuiasCancelamento[]
                    {
                        new ct_guiaCancelamentoGuiasCancelamento()
                        {
                            // Both numbers are sent, but the reply is matched back using only
                            // numeroGuiaPrestador.
                            numeroGuiaPrestador = guiaConsulta.NumeroGuiaPrestador,
                            numeroGuiaOperadora = guiaConsulta.NumeroGuiaOperadora
                        }
                    }
                }
            };
            var ws = new WsDratarel30201.CancelaGuia.tissCancelaGuia
            {
                Url = guiaConsulta.ContratadoConvenio.Convenio.RetornaUrlTissCancelaGuia(VersaoTiss.V30201)
            };

            var reqEnvio = Ans.Tiss.Dominio.Entidades.TissV30201.Util.Serialize<WsDratarel30201.CancelaGuia.cancelaGuiaWS>(req, out var xmlReq);
            vm.XmlEnvio = xmlReq;
            // As in every method except VerificaElegibilidade, a failed call throws to the caller.
            var resp = ws.tissCancelaGuia_Operation(reqEnvio);

            var respRetorno = resp.SerializePadraoTiss<reciboCancelaGuiaWS>(out var xmlResp);
            vm.XmlRetorno = xmlResp;

            respRetorno.GetDados(out ct_motivoGlosa erroMotivoGlosa, out ct_guiaCancelamentoRecibo reciboCancelaGuia);
            if (erroMotivoGlosa != null)
            {
                vm.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(erroMotivoGlosa.codigoGlosa.ToInt(), erroMotivoGlosa.descricaoGlosa);
                return vm;
            }

            // The receipt may list several guides; the one whose provider number equals this
            // guide's is picked. If none matches, StatusCancelamento keeps its default and no
            // error is raised.
            var dadosGuia = reciboCancelaGuia.guiasCanceladas.FirstOrDefault(x => x.numeroGuiaPrestador == guiaConsulta.NumeroGuiaPrestador);
            if (dadosGuia != null)
            {
                // The status code is cast straight onto StatusCancelamento, so the enum values
                // must equal the operator's codes.
                vm.StatusCancelamento = (StatusCancelamento)dadosGuia.statusCancelamento.ToInt();
            }

            return vm;
        }

        /// <summary>
        /// Submits one consultation guide as a batch of its own under guiaConsulta.NumeroLote and
        /// returns the protocol number the operator gives the batch. The attendance date falls back
        /// to the current time when DataAutorizacao is null.
        /// </summary>
        public GuiaConsultaVm LoteGuiaConsulta(GuiaConsulta guiaConsulta)
        {
            var vm = new GuiaConsultaVm();

            var req = new loteGuiasWS()
            {
                cabecalho = Util.RetornaCabecalhoTransacao(dm_tipoTransacao.ENVIO_LOTE_GUIAS, guiaConsulta.SequencialTransacao, guiaConsulta.ContratadoConvenio.CodigoNaOperadora, guiaConsulta.ContratadoConvenio.Convenio.RegistroAns, ItemChoiceType.codigoPrestadorNaOperadora),
                loteGuias = new ctm_guiaLote()
                {
                    numeroLote = guiaConsulta.NumeroLote,
                    guiasTISS = new ctm_guiaLoteGuiasTISS()
                    {
                        Items = new object[] {
                            new ctm_consultaGuia()
                   {
                       // The guide carries both the provider and the operator guide numbers;
                       // accident indication, consultation type, council, UF, CBO and table code
                       // are converted from domain values through the Parse and IntToEnum
                       // extension methods.
                       cabecalhoConsulta = new ct_guiaCabecalho()
                       {
                           numeroGuiaPrestador = guiaConsulta.NumeroGuiaPrestador,
                           registroANS = guiaConsulta.ContratadoConvenio.Convenio.RegistroAns
                       },
                       numeroGuiaOperadora = guiaConsulta.NumeroGuiaOperadora,
                       dadosBeneficiario = new ct_beneficiarioDados()
                       {
                           numeroCarteira = guiaConsulta.BeneficiarioConvenio.NumeroCartao,
                           atendimentoRN = guiaConsulta.AtendimentoRn.BoolToSimNao(),
                           nomeBeneficiario = guiaConsulta.Beneficiario.Nome,
                           numeroCNS = guiaConsulta.Beneficiario.NumeroCns
                       },
                       contratadoExecutante = new ctm_consultaGuiaContratadoExecutante()
                       {
                           Item = guiaConsulta.ContratadoConvenio.CodigoNaOperadora,
                           ItemElementName = ItemChoiceType1.codigoPrestadorNaOperadora,
                           nomeContratado = guiaConsulta.ContratadoConvenio.Contratado.Nome,
                           CNES = guiaConsulta.ContratadoConvenio.Contratado.Cnes
                       },
                       profissionalExecutante = new ct_contratadoProfissionalDados()
                       {
                           nomeProfissional = guiaConsulta.ProfissionalExecutante.Nome,
                           conselhoProfissional = guiaConsulta.ProfissionalExecutante.ConselhoProfissional.Codigo.IntToEnumConselhoProfissional(),
                           numeroConselhoProfissional = guiaConsulta.ProfissionalExecutante.NumeroConselhoProfissional,
                           UF = guiaConsulta.ProfissionalExecutante.UfConselho.Codigo.IntToEnumUf(),
                           CBOS = guiaConsulta.CboProfissionalExecutante.Codigo.IntToEnumCbo()
                       },
                       indicacaoAcidente = ((int)guiaConsulta.IndicacaoAcidente).IndicacaoAcidenteParse(),
                       dadosAtendimento = new ctm_consultaAtendimento()
                       {
                            dataAtendimento = guiaConsulta.DataAutorizacao??DateTime.Now,
                           tipoConsulta = ((int)guiaConsulta.TipoConsulta).TipoConsultaParse(),
                           procedimento = new ctm_consultaAtendimentoProcedimento()
                           {
                               codigoTabela = guiaConsulta.Procedimento.TabelaProcedimento.Codigo.IntToEnumTabela(),
                               codigoProcedimento = guiaConsulta.Procedimento.Codigo
                           }
                       }
                   }
                       }
                    }
                }
            };

            var ws = new WsDratarel30201.LoteGuias.tissLoteGuias
            {
                Url = guiaConsulta.ContratadoConvenio.Convenio.RetornaUrlTissLoteGuias(VersaoTiss.V30201)
            };

            var reqEnvio = Ans.Tiss.Dominio.Entidades.TissV30201.Util.Serialize<WsDratarel30201.LoteGuias.loteGuiasWS>(req, out var xmlReq);
            vm.XmlEnvio = xmlReq;
            var resp = ws.tissLoteGuias_Operation(reqEnvio);

            var respRetorno = resp.SerializePadraoTiss<protocoloRecebimentoWS>(out var xmlResp);
            vm.XmlRetorno = xmlResp;

            // A glosa here refuses the whole batch; otherwise only the protocol number is read,
            // and no per-guide detail is examined, unlike LoteGuiaSpSadt.
            respRetorno.GetDados(out ct_motivoGlosa erroMotivoGlosa, out ct_protocoloRecebimento protocoloRecebimento);
            if (erroMotivoGlosa != null)
            {
                vm.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(erroMotivoGlosa.codigoGlosa.ToInt(), erroMotivoGlosa.descricaoGlosa);
                return vm;
            }

            vm.NumeroProtocolo = protocoloRecebimento.detalheProtocolo.numeroProtocolo;

            return vm;
        }

        /// <summary>
        /// Requests authorization for every procedure on an SP/SADT guide and returns the overall
        /// status plus one ServicoAutorizadoVm per service in the reply.
        /// contratadoConvenioExecutante is optional: when given it identifies the provider in the
        /// header and solicitante block and is also sent as executant; when null the guide's
        /// requesting provider is used.
        /// </summary>
        public GuiaSpSadtVm SolicitacaoGuiaSpSadt(GuiaSpSadt guiaSpSadt, ContratadoConvenio contratadoConvenioExecutante)
        {
            var vm = new GuiaSpSadtVm();

            // This choice drives the header, guide header and solicitante block below; the
            // endpoint URL, however, always comes from the requesting provider's convenio.
            var contratadoConvenio = contratadoConvenioExecutante ?? guiaSpSadt.ContratadoConvenioSolicitante;

            var req = new solicitacaoProcedimentoWS()
            {
                cabecalho = Util.RetornaCabecalhoTransacao(dm_tipoTransacao.SOLICITACAO_PROCEDIMENTOS, guiaSpSadt.SequencialTransacao, contratadoConvenio.CodigoNaOperadora, contratadoConvenio.Convenio.RegistroAns, ItemChoiceType.codigoPrestadorNaOperadora)
            };

            var ctGuiaCabecalho = Util.RetornaCt_guiaCabecalho(contratadoConvenio.Convenio.RegistroAns, guiaSpSadt.NumeroGuiaPrestador);

            var ctBeneficiarioDados = Util.RetornaCt_beneficiarioDados(guiaSpSadt.BeneficiarioConvenio.NumeroCartao, guiaSpSadt.Beneficiario.Nome, guiaSpSadt.Beneficiario.NumeroCns, guiaSpSadt.AtendimentoRn);

            var ctContratadoSolicitante = Util.RetornaCtm_spsadtSolicitacaoGuiaDadosSolicitante(contratadoConvenio.CodigoNaOperadora, contratadoConvenio.Contratado.Nome, guiaSpSadt.ProfissionalSolicitante.Nome, guiaSpSadt.ProfissionalSolicitante.ConselhoProfissional.Codigo, guiaSpSadt.ProfissionalSolicitante.NumeroConselhoProfissional, guiaSpSadt.ProfissionalSolicitante.UfConselho.Codigo, guiaSpSadt.CboProfissionalSolicitante.Codigo);

            // Each requested procedure becomes one item with table, code, description and
            // quantity; the quantity is formatted with the invariant culture, so no
            // locale-specific separator such as a comma reaches the XML.
            var ctProcedimentoSolicitado = guiaSpSadt.ProcedimentosSolicitados.Select(procedimentoSolicitado => new ctm_spsadtSolicitacaoGuiaProcedimentosSolicitados()
            {
                procedimento = new ct_procedimentoDados()
                {
                    codigoTabela = procedimentoSolicitado.Procedimento.TabelaProcedimento.Codigo.IntToEnumTabela(),
                    codigoProcedimento = procedimentoSolicitado.Procedimento.Codigo,
                    descricaoProcedimento = procedimentoSolicitado.Procedimento.Descricao
                },
                quantidadeSolicitada = procedimentoSolicitado.QuantidadeSolicitada.ToString(CultureInfo.InvariantCulture)
            }).ToList();

            // dataSolicitacao is stamped with the current time, not a value from the guide;
            // clinical attachment and notes are sent empty.
            req.solicitacaoProcedimento = new ct_solicitacaoProcedimento()
            {
                Item = new ctm_spsadtSolicitacaoGuia()
                {
                    cabecalhoSolicitacao = ctGuiaCabecalho,
                    numeroGuiaPrincipal = guiaSpSadt.NumeroGuiaPrincipal,
                    dadosBeneficiario = ctBeneficiarioDados,
                    dadosSolicitante = ctContratadoSolicitante,
                    caraterAtendimento = ((int)guiaSpSadt.CaraterAtendimento).CaraterAtendimentoParse(),
                    dataSolicitacao = DateTime.Now,
                    indicacaoClinica = guiaSpSadt.IndicacaoClinica,
                    procedimentosSolicitados = ctProcedimentoSolicitado.ToArray(),
                    anexoClinico = null,
                    observacao = null
                },
            };
            // The executant block is added only when a separate executant was passed. The type
            // check always passes, because Item was just set to a ctm_spsadtSolicitacaoGuia.
            if (contratadoConvenioExecutante != null)
            {
                var ctmSolicitacaoGuia = req.solicitacaoProcedimento.Item as ctm_spsadtSolicitacaoGuia;
                if (ctmSolicitacaoGuia != null)
                {
                    ctmSolicitacaoGuia.dadosExecutante = new ctm_spsadtSolicitacaoGuiaDadosExecutante
                    {
                        codigonaOperadora = contratadoConvenioExecutante.CodigoNaOperadora,
                        nomeContratado = contratadoConvenioExecutante.Contratado.Nome,
                        CNES = contratadoConvenioExecutante.Contratado.Cnes
                    };
                }
            }

            var ws = new WsDratarel30201.SolicitacaoProcedimento.tissSolicitacaoProcedimento
            {
                Url = guiaSpSadt.ContratadoConvenioSolicitante.Convenio.RetornaUrlTissSolicitacaoProcedimento(VersaoTiss.V30201)
            };

            var reqEnvio = Ans.Tiss.Dominio.Entidades.TissV30201.Util.Serialize<WsDratarel30201.SolicitacaoProcedimento.solicitacaoProcedimentoWS>(req, out var xmlReq);
            vm.XmlEnvio = xmlReq;
            var resp = ws.tissSolicitacaoProcedimento_Operation(reqEnvio);

            var respRetorno = resp.SerializePadraoTiss<autorizacaoProcedimentoWS>(out var xmlResp);
            vm.XmlRetorno = xmlResp;

            // Unlike the consultation flow, status and authorization data are copied before
            // refusals are examined, and a top-level refusal list ends the method before any
            // service is listed.
            respRetorno.GetDados(out ct_motivoGlosa erroMotivoGlosa, out ctm_autorizacaoServico respostaProcedimento);
            if (erroMotivoGlosa != null)
            {
                vm.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(erroMotivoGlosa.codigoGlosa.ToInt(), erroMotivoGlosa.descricaoGlosa);
                return vm;
            }

            vm.StatusSolicitacao = (StatusSolicitacao)respostaProcedimento.statusSolicitacao.ToInt();
            vm.NumeroGuiaOperadora = respostaProcedimento.dadosAutorizacao.numeroGuiaOperadora;
            vm.DataAutorizacao = respostaProcedimento.dadosAutorizacao.dataAutorizacao;
            vm.DataValidade = respostaProcedimento.dadosAutorizacao.dataValidadeSenha;

            // Only the first top-level refusal is kept as StatusGlosa; the services in the reply
            // are then not read.
            if (respostaProcedimento.motivosNegativa != null)
            {
                vm.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(respostaProcedimento.motivosNegativa.FirstOrDefault()?.codigoGlosa.ToInt(), respostaProcedimento.motivosNegativa.FirstOrDefault()?.descricaoGlosa);
                return vm;
            }
            // Each returned service becomes an entry with its table code as an integer, its code
            // and the authorized quantity. A service with its own refusals gets a StatusGlosa from
            // the first one, while the guide-level StatusGlosa stays unset: for two services where
            // only the second is refused, the list holds two entries and only the second has
            // StatusGlosa.
            foreach (var servicoAutorizado in respostaProcedimento.servicosAutorizados)
            {
                var servicoAutorizadoVm = new ServicoAutorizadoVm
                {
                    CodigoTabela = servicoAutorizado.procedimento.codigoTabela.ToInt(),
                    CodigoProcedimento = servicoAutorizado.procedimento.codigoProcedimento,
                    QuantidadeAutorizada = servicoAutorizado.quantidadeAutorizada
                };

                if (servicoAutorizado.motivosNegativa != null)
                {
                    servicoAutorizadoVm.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(servicoAutorizado.motivosNegativa.FirstOrDefault()?.codigoGlosa.ToInt(), servicoAutorizado.motivosNegativa.FirstOrDefault()?.descricaoGlosa);
                }

                vm.ServicosAutorizadosVm.Add(servicoAutorizadoVm);
            }


            return vm;
        }

        /// <summary>
        /// Queries the authorization state of an SP/SADT guide on behalf of its requesting provider
        /// and fills the view model as SolicitacaoGuiaSpSadt does, per-service entries included.
        /// </summary>
        public GuiaSpSadtVm StatusAutorizacaoGuiaSpSadt(GuiaSpSadt guiaSpSadt)
        {
            var vm = new GuiaSpSadtVm();

            var req = new solicitacaoStatusAutorizacaoWS()
            {
                cabecalho = Util.RetornaCabecalhoTransacao(dm_tipoTransacao.SOLICITA_STATUS_AUTORIZACAO, guiaSpSadt.SequencialTransacao, guiaSpSadt.ContratadoConvenioSolicitante.CodigoNaOperadora, guiaSpSadt.ContratadoConvenioSolicitante.Convenio.RegistroAns, ItemChoiceType.codigoPrestadorNaOperadora),
                solicitacaoStatusAutorizacao = new ct_autorizacaoSolicitaStatus()
                {
                    identificacaoSolicitacao = new ct_guiaCabecalho()
                    {
                        registroANS = guiaSpSadt.BeneficiarioConvenio.Convenio.RegistroAns,
                        numeroGuiaPrestador = guiaSpSadt.NumeroGuiaPrestador
                    },
                    dadosBeneficiario = new ct_beneficiarioDados()
                    {
                        numeroCarteira = guiaSpSadt.BeneficiarioConvenio.NumeroCartao,
                        atendimentoRN = guiaSpSadt.AtendimentoRn.BoolToSimNao(),
                        nomeBeneficiario = guiaSpSadt.BeneficiarioConvenio.Beneficiario.Nome,
                        numeroCNS = guiaSpSadt.BeneficiarioConvenio.Beneficiario.NumeroCns
                    },
                    dadosContratado = new ct_contratadoDados()
                    {
                        Item = guiaSpSadt.ContratadoConvenioSolicitante.CodigoNaOperadora,
                        ItemElementName = ItemChoiceType1.codigoPrestadorNaOperadora,
                        nomeContratado = guiaSpSadt.ContratadoConvenioSolicitante.Contratado.Nome
                    }
                }
            };
            var ws = new WsDratarel30201.SolicitacaoStatusAutorizacao.tissSolicitacaoStatusAutorizacao
            {
                Url = guiaSpSadt.ContratadoConvenioSolicitante.Convenio.RetornaUrlTissSolicitacaoStatusAutorizacao(VersaoTiss.V30201)
            };

            var reqEnvio = Ans.Tiss.Dominio.Entidades.TissV30201.Util.Serialize<WsDratarel30201.SolicitacaoStatusAutorizacao.solicitacaoStatusAutorizacaoWS>(req, out var xmlReq);
            vm.XmlEnvio = xmlReq;
            var resp = ws.tissSolicitacaoStatusAutorizacao_Operation(reqEnvio);

            var respRetorno = resp.SerializePadraoTiss<situacaoAutorizacaoWS>(out var xmlResp);
            vm.XmlRetorno = xmlResp;

            // Same order as SolicitacaoGuiaSpSadt: a transaction glosa returns first, then status
            // fields are set, then a top-level refusal list returns before services are read.
            respRetorno.GetDados(out ct_motivoGlosa erroMotivoGlosa, out ctm_autorizacaoServico solicitacaoStatus);
            if (erroMotivoGlosa != null)
            {
                vm.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(erroMotivoGlosa.codigoGlosa.ToInt(), erroMotivoGlosa.descricaoGlosa);
                return vm;
            }

            vm.StatusSolicitacao = (StatusSolicitacao)solicitacaoStatus.statusSolicitacao.ToInt();
            vm.NumeroGuiaOperadora = solicitacaoStatus.dadosAutorizacao.numeroGuiaOperadora;
            vm.DataAutorizacao = solicitacaoStatus.dadosAutorizacao.dataAutorizacao;
            vm.DataValidade = solicitacaoStatus.dadosAutorizacao.dataValidadeSenha;

            if (solicitacaoStatus.motivosNegativa != null)
            {
                vm.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(solicitacaoStatus.motivosNegativa.FirstOrDefault()?.codigoGlosa.ToInt(), solicitacaoStatus.motivosNegativa.FirstOrDefault()?.descricaoGlosa);
                return vm;
            }

            // Services are rebuilt from this reply alone; each call starts from a new view model,
            // so nothing from earlier queries is merged.
            foreach (var servicoAutorizado in solicitacaoStatus.servicosAutorizados)
            {
                var servicoAutorizadoVm = new ServicoAutorizadoVm
                {
                    CodigoTabela = servicoAutorizado.procedimento.codigoTabela.ToInt(),
                    CodigoProcedimento = servicoAutorizado.procedimento.codigoProcedimento,
                    QuantidadeAutorizada = servicoAutorizado.quantidadeAutorizada
                };

                if (servicoAutorizado.motivosNegativa != null)
                {
                    servicoAutorizadoVm.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(servicoAutorizado.motivosNegativa.FirstOrDefault()?.codigoGlosa.ToInt(), servicoAutorizado.motivosNegativa.FirstOrDefault()?.descricaoGlosa);
                }

                vm.ServicosAutorizadosVm.Add(servicoAutorizadoVm);
            }



            return vm;
        }

        /// <summary>
        /// Cancels an SP/SADT guide, choosing which provider speaks to the operator from the
        /// procedure named by procedimentoSolicitadoId. If an executed procedure refers to that
        /// requested procedure, its executant's contract supplies the header, prestador data and
        /// endpoint; otherwise the requesting provider's contract does.
        /// </summary>
        public GuiaSpSadtVm CancelaGuiaSpSadt(GuiaSpSadt guiaSpSadt, long procedimentoSolicitadoId)
        {
            var vm = new GuiaSpSadtVm();

            // Only the first matching executed procedure counts; a requested procedure never
            // executed matches nothing and falls back to the solicitante.
            var procedimentoExecutado = guiaSpSadt.ProcedimentosExecutados.FirstOrDefault(x => x.ProcedimentoSolicitado.Id == procedimentoSolicitadoId);
            var contratadoConvenioExecutante = procedimentoExecutado == null
                ? guiaSpSadt.ContratadoConvenioSolicitante
                : procedimentoExecutado.ContratadoConvenioExecutante;

            // tipoGuia and the empty protocol number are as in CancelaGuiaConsulta; only the
            // provider data differs.
            var req = new cancelaGuiaWS()
            {
                cabecalho = Util.RetornaCabecalhoTransacao(dm_tipoTransacao.CANCELA_GUIA, guiaSpSadt.SequencialTransacao, contratadoConvenioExecutante.CodigoNaOperadora, contratadoConvenioExecutante.Convenio.RegistroAns, ItemChoiceType.codigoPrestadorNaOperadora),
                cancelaGuia = new ct_guiaCancelamento()
                {
                    tipoGuia = dm_tipoGuia.Item1,
                    dadosPrestador = new ct_contratadoDados()
                    {
                        Item = contratadoConvenioExecutante.CodigoNaOperadora,
                        ItemElementName = ItemChoiceType1.codigoPrestadorNaOperadora,
                        nomeContratado = contratadoConvenioExecutante.Contratado.Nome
                    },
                    numeroProtocolo = "",
                    guiasCancelamento = new ct_guiaCancelamentoGuiasCancelamento[]
                    {
                        new ct_guiaCancelamentoGuiasCancelamento()
                        {
                            // The whole guide is named for cancellation; procedimentoSolicitadoId
                            // only selects the provider, not which procedure is cancelled.
                            numeroGuiaPrestador = guiaSpSadt.NumeroGuiaPrestador,
                            numeroGuiaOperadora = guiaSpSadt.NumeroGuiaOperadora
                        }
                    }
                }
            };
            var ws = new WsDratarel30201.CancelaGuia.tissCancelaGuia
            {
                Url = contratadoConvenioExecutante.Convenio.RetornaUrlTissCancelaGuia(VersaoTiss.V30201)
            };

            var reqEnvio = Ans.Tiss.Dominio.Entidades.TissV30201.Util.Serialize<WsDratarel30201.CancelaGuia.cancelaGuiaWS>(req, out var xmlReq);
            vm.XmlEnvio = xmlReq;
            var resp = ws.tissCancelaGuia_Operation(reqEnvio);

            var respRetorno = resp.SerializePadraoTiss<reciboCancelaGuiaWS>(out var xmlResp);
            vm.XmlRetorno = xmlResp;

            respRetorno.GetDados(out ct_motivoGlosa erroMotivoGlosa, out ct_guiaCancelamentoRecibo reciboCancelaGuia);
            if (erroMotivoGlosa != null)
            {
                vm.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(erroMotivoGlosa.codigoGlosa.ToInt(), erroMotivoGlosa.descricaoGlosa);
                return vm;
            }

            // Matched back by provider guide number as in CancelaGuiaConsulta; no match leaves
            // StatusCancelamento at its default.
            var dadosGuia = reciboCancelaGuia.guiasCanceladas.FirstOrDefault(x => x.numeroGuiaPrestador == guiaSpSadt.NumeroGuiaPrestador);
            if (dadosGuia != null)
            {
                vm.StatusCancelamento = (StatusCancelamento)dadosGuia.statusCancelamento.ToInt();
            }

            return vm;
        }

        /// <summary>
        /// Sends several SP/SADT guides in one batch under numeroLote for one executant provider,
        /// whose contract supplies the header, every guide's executant block and the endpoint.
        /// Returns the batch protocol number and one ServicoExecutadoVm per procedure the operator
        /// reports as realized, or a StatusGlosa when the batch or a guide is refused.
        /// </summary>
        public GuiaSpSadtVm LoteGuiaSpSadt(ContratadoConvenio contratadoConvenioExecutante, string sequencialTransacao, string numeroLote, IList<GuiaSpSadt> guiasSpSadt)
        {
            var vm = new GuiaSpSadtVm();

            // guiasTISS is left unset here and filled once every guide has been built.
            var req = new loteGuiasWS()
            {
                cabecalho = Util.RetornaCabecalhoTransacao(dm_tipoTransacao.ENVIO_LOTE_GUIAS, sequencialTransacao, contratadoConvenioExecutante.CodigoNaOperadora, contratadoConvenioExecutante.Convenio.RegistroAns, ItemChoiceType.codigoPrestadorNaOperadora),
                loteGuias = new ctm_guiaLote()
                {
                    numeroLote = numeroLote,
                }
            };

            // Guides are collected in input order and copied to an array once the loop ends.
            var ctmSpSadtGuias = new List<ctm_spsadtGuia>();
            foreach (var guiaSpSadt in guiasSpSadt)
            {
                // Each guide repeats the authorization data; when DataAutorizacao or DataValidade
                // is null the current time is sent instead.
                var ctmSpSadtGuia = new ctm_spsadtGuia()
                {
                    cabecalhoGuia = new ctm_spsadtGuiaCabecalhoGuia()
                    {
                        registroANS = guiaSpSadt.ContratadoConvenioSolicitante.Convenio.RegistroAns,
                        numeroGuiaPrestador = guiaSpSadt.NumeroGuiaPrestador
                    },
                    dadosAutorizacao = new ct_autorizacaoSADT()
                    {
                        numeroGuiaOperadora = guiaSpSadt.NumeroGuiaOperadora,
                        dataAutorizacao = guiaSpSadt.DataAutorizacao ?? DateTime.Now,
                        senha = guiaSpSadt.NumeroGuiaOperadora,
                        dataValidadeSenha = guiaSpSadt.DataValidade ?? DateTime.Now,
                    },
                    dadosBeneficiario = new ct_beneficiarioDados()
                    {
                        numeroCarteira = guiaSpSadt.BeneficiarioConvenio.NumeroCartao,
                        atendimentoRN = guiaSpSadt.AtendimentoRn.BoolToSimNao(),
                        nomeBeneficiario = guiaSpSadt.Beneficiario.Nome,
                        numeroCNS = guiaSpSadt.Beneficiario.NumeroCns,
                        identificadorBeneficiario = null
                    },
                    dadosSolicitante = new ctm_spsadtGuiaDadosSolicitante()
                    {
                        contratadoSolicitante = new ct_contratadoDados() { Item = guiaSpSadt.ContratadoConvenioSolicitante.CodigoNaOperadora, ItemElementName = ItemChoiceType1.codigoPrestadorNaOperadora, nomeContratado = guiaSpSadt.ContratadoConvenioSolicitante.Contratado.Nome },
                        profissionalSolicitante = new ct_contratadoProfissionalDados()
                        {
                            nomeProfissional = guiaSpSadt.ProfissionalSolicitante.Nome,
                            conselhoProfissional = guiaSpSadt.ProfissionalSolicitante.ConselhoProfissional.Codigo.IntToEnumConselhoProfissional(),
                            numeroConselhoProfissional = guiaSpSadt.ProfissionalSolicitante.NumeroConselhoProfissional,
                            UF = guiaSpSadt.ProfissionalSolicitante.UfConselho.Codigo.IntToEnumUf(),
                            CBOS = guiaSpSadt.CboProfissionalSolicitante.Codigo.IntToEnumCbo()
                        }
                    },
                    dadosSolicitacao = new ctm_spsadtGuiaDadosSolicitacao()
                    {
                        dataSolicitacao = guiaSpSadt.DataSolicitacao,
                        caraterAtendimento = ((int)guiaSpSadt.CaraterAtendimento).CaraterAtendimentoParse(),
                        indicacaoClinica = guiaSpSadt.IndicacaoClinica
                    },
                    dadosExecutante = new ctm_spsadtGuiaDadosExecutante()
                    {
                        contratadoExecutante = new ct_contratadoDados() { Item = contratadoConvenioExecutante.CodigoNaOperadora, ItemElementName = ItemChoiceType1.codigoPrestadorNaOperadora, nomeContratado = contratadoConvenioExecutante.Contratado.Nome },
                        CNES = contratadoConvenioExecutante.Contratado.Cnes
                    },
                    dadosAtendimento = new ctm_spsadtAtendimento()
                    {
                        tipoAtendimento = ((int)guiaSpSadt.TipoAtendimento).TipoAtendimentoParse(),
                        indicacaoAcidente = ((int)guiaSpSadt.IndicacaoAcidente).IndicacaoAcidenteParse()
                    }
                };

                var ctProcedimentoExecutado = new List<ct_procedimentoExecutadoSadt>();
                // Only executed procedures whose Id is 0 are included; others are left out, and a
                // guide with none gets an empty procedure array. For executed procedures with Ids
                // 0, 0 and 12, two items are sent.
                foreach (var procedimentoExecutado in guiaSpSadt.ProcedimentosExecutados.Where(x => x.Id == 0))
                {
                    // dataExecucao takes the date part of the start, while horaInicial and
                    // horaFinal take the full start and end values; the quantity uses the
                    // invariant culture.
                    ctProcedimentoExecutado.Add(new ct_procedimentoExecutadoSadt()
                    {
                        dataExecucao = procedimentoExecutado.DataExecucaoInicial.Date,
                        horaInicial = procedimentoExecutado.DataExecucaoInicial,
                        horaFinal = procedimentoExecutado.DataExecucaoFinal,
                        procedimento = new ct_procedimentoDados()
                        {
                            codigoTabela = procedimentoExecutado.ProcedimentoSolicitado.Procedimento.TabelaProcedimento.Codigo.IntToEnumTabela(),
                            codigoProcedimento = procedimentoExecutado.ProcedimentoSolicitado.Procedimento.Codigo,
                            descricaoProcedimento = procedimentoExecutado.ProcedimentoSolicitado.Procedimento.Descricao
                        },
                        quantidadeExecutada = procedimentoExecutado.QuantidadeExecutada.ToString(CultureInfo.InvariantCulture)
                    });
                }

                ctmSpSadtGuia.procedimentosExecutados = ctProcedimentoExecutado.ToArray();

                ctmSpSadtGuias.Add(ctmSpSadtGuia);
            }

            req.loteGuias.guiasTISS = new ctm_guiaLoteGuiasTISS()
            {
                Items = ctmSpSadtGuias.ToArray()
            };

            var ws = new WsDratarel30201.LoteGuias.tissLoteGuias()
            {
                Url = contratadoConvenioExecutante.Convenio.RetornaUrlTissLoteGuias(VersaoTiss.V30201)
            };

            var reqEnvio = Ans.Tiss.Dominio.Entidades.TissV30201.Util.Serialize<WsDratarel30201.LoteGuias.loteGuiasWS>(req, out var xmlReq);
            vm.XmlEnvio = xmlReq;
            var resp = ws.tissLoteGuias_Operation(reqEnvio);

            var respRetorno = resp.SerializePadraoTiss<protocoloRecebimentoWS>(out var xmlResp);
            vm.XmlRetorno = xmlResp;

            respRetorno.GetDados(out ct_motivoGlosa erroMotivoGlosa, out ct_protocoloRecebimento protocoloRecebimento);
            if (erroMotivoGlosa != null)
            {
                vm.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(erroMotivoGlosa.codigoGlosa.ToInt(), erroMotivoGlosa.descricaoGlosa);
                return vm;
            }

            // The protocol number is stored before guide details are checked, so it is kept even
            // if a guide glosa follows.
            vm.NumeroProtocolo = protocoloRecebimento.detalheProtocolo.numeroProtocolo;

            // A protocol without per-guide data ends the method with only the protocol number set.
            if (protocoloRecebimento.detalheProtocolo.dadosGuiasProtocolo.Items == null)
            {
                return vm;
            }

            // The explicit element type in this foreach casts each item of Items to ct_guiaDados.
            foreach (ct_guiaDados guiaDados in protocoloRecebimento.detalheProtocolo.dadosGuiasProtocolo.Items)
            {
                // Null entries in the guide list are skipped.
                if (guiaDados == null)
                {
                    continue;
                }

                // The first guide with a guide glosa stops the loop: StatusGlosa gets its first
                // glosa and later guides are not read, but services already collected stay. With
                // guides A (two procedures), B (glosa) and C, the result holds A's two services
                // and B's glosa.
                if (guiaDados.glosaGuia != null)
                {
                    vm.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(guiaDados.glosaGuia[0].codigoGlosa.ToInt(), guiaDados.glosaGuia[0].descricaoGlosa);
                    return vm;
                }

                // A guide without realized procedures adds nothing to the list.
                if (guiaDados.procedimentosRealizados == null)
                {
                    continue;
                }

                // Every realized procedure is recorded with its guide's provider number so the
                // caller can map it back to the guide it came from.
                foreach (ct_guiaDadosProcedimentoRealizado procedimentoRealizado in guiaDados.procedimentosRealizados)
                {
                    vm.ServicosExecutadosVm.Add(new ServicoExecutadoVm()
                    {
                        NumeroGuiaPrestador = guiaDados.numeroGuiaPrestador,
                        CodigoTabela = procedimentoRealizado.procedimento.codigoTabela.ToInt(),
                        CodigoProcedimento = procedimentoRealizado.procedimento.codigoProcedimento,
                        QuantidadeExecutada = procedimentoRealizado.quantidadeExecutada
                    });
                }
            }

            return vm;
        }
    }
}
