/*
 * Sends TISS V30500 web-service requests for a contracted provider and turns the operator's
 * replies into view models: an eligibility check, a consultation authorization request, an
 * authorization status query and a guide cancellation. Each public method follows the same path.
 * It builds the request object with a header from Util.RetornaCabecalhoTransacao, keeps its
 * serialized XML as XmlEnvio, resolves the Convenio's URL for V30500 and posts it through the
 * shared ServicoSoap. It then deserializes ResponseContentBody, keeps it as XmlRetorno and maps an
 * error, denial reasons or the result. Each method reads ServicoSoap's Mensagens and
 * ResponseContentBody right after its own SoapRequest, so it relies on no other call using the
 * same ServicoSoap in between. Problems go either to a caller-supplied Retorno list (eligibility)
 * or to a StatusGlosa computed by ServicoGlosa (the three guide methods).
 */
using Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30500;
using Pelnerex.LorlaTec.Dominio.Entidades;
using Pelnerex.LorlaTec.Dominio.ObjetosValor;
using Pelnerex.LorlaTec.Dominio.Servicos;
using Pelnerex.LorlaTec.Integracao.ViewModels;
using Pelnerex.WebService.Dominio.ObjetosValor;
using Pelnerex.WebService.Dominio.Servicos;
using Fenbetec.Dominio.ViewModels;
using System.Linq;
using System.Collections.Generic;
using Fenbetec.Dominio.Extensoes;
using System;
using System.Xml.Serialization;
using System.Net;
using Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30500;
using System.Security.Cryptography.X509Certificates;


namespace Pelnerex.LorlaTec.Integracao.Dratarel
{
    public partial class Dratarel30500
    {
        /// <summary>
        /// Turns a glosa code and description into the value stored in GuiaConsultaVm.StatusGlosa;
        /// it is called with a null code when only ServicoSoap's messages are available.
        /// </summary>
        private readonly ServicoGlosa _servicoGlosa;
        /// <summary>
        /// Performs the SOAP posts; after each call its Mensagens and ResponseContentBody hold the
        /// outcome that the methods read back.
        /// </summary>
        private readonly ServicoSoap _servicoSoap;
        public IList<string> Mensagens { get; set; }
        /// <summary>
        /// SOAP 1.2 envelope namespace, passed to every SoapRequest call in this class.
        /// </summary>
        private string _xmlnSoap = "http://www.w3.org/2003/05/soap-envelope";

        /// <summary>
        /// Both services are injected, and Mensagens starts as an empty list rather than null.
        /// </summary>
        public Dratarel30500(ServicoGlosa servicoGlosa,ServicoSoap servicoSoap)
        {
            Mensagens = new List<string>();
            _servicoGlosa = servicoGlosa;
            _servicoSoap = servicoSoap;
   }

        /// <summary>
        /// Asks the operator whether card numeroCarteira is eligible. Failures go into the caller's
        /// mensagens list with InternalServerError, and the returned view model then holds only
        /// what was filled before the failure. After a transport failure that is XmlEnvio alone;
        /// after an unexpected reply item it is XmlEnvio and XmlRetorno.
        /// </summary>
        public VerificaElegibilidadeVm VerificaElegibilidade(string numeroCarteira,
                                                                string sequencialTransacao,
                                                                ContratadoConvenio contratadoConvenio,
                                                                List<Retorno> mensagens)
        {

            var _verificaElegibilidadeVm = new VerificaElegibilidadeVm();

            // The provider code is sent in the codigoPrestadorNaOperadora choice of dadosPrestador,
            // and the header identifies the provider by the same code.
            pedidoElegibilidadeWS obj = new pedidoElegibilidadeWS
            {
                cabecalho = Util.RetornaCabecalhoTransacao(
                    dm_tipoTransacao.VERIFICA_ELEGIBILIDADE,
                    sequencialTransacao,
                    contratadoConvenio.CodigoNaOperadora,
                    contratadoConvenio.Convenio.RegistroAns,
                     ItemChoiceType.codigoPrestadorNaOperadora, true),

                pedidoElegibilidade = new ct_elegibilidadeVerifica
                {
                    dadosPrestador = new ct_contratadoDados()
                    {
                        Item = contratadoConvenio.CodigoNaOperadora,
                        ItemElementName = ItemChoiceType1.codigoPrestadorNaOperadora,
                        nomeContratado = contratadoConvenio.Contratado.Nome
                    },
                    nomeBeneficiario = string.Empty,
                    numeroCarteira = numeroCarteira,
                    validadeCarteira = System.DateTime.Now
                }
            };

            // Serialized before sending, so the caller gets the request XML even when the request
            // fails.
            _verificaElegibilidadeVm.XmlEnvio = obj.ToXmlString();

            // Resolved from the Convenio for version V30500, matching the message classes used in
            // this method.
            string url = contratadoConvenio.Convenio.RetornaUrlTissVerificaElegibilidade(VersaoTiss.V30500);

            // Only this method checks the return value of SoapRequest; the other three check the
            // messages that ServicoSoap collected.
            if (!_servicoSoap.SoapRequest(url,
                                null,
                                obj.ToXmlOmitXmlDeclaration(true, true, true),
                                ContentType.TextXml,
                                null,
                                string.Empty, _xmlnSoap, null, 100000))
            {

                // The error text names the Convenio and appends ServicoSoap's collected messages
                // joined by ToStringList.
                mensagens.Add(new Exception($"Erro na tentativa de integração com o convênio { contratadoConvenio.Convenio.Nome} - {_servicoSoap.Mensagens.ToStringList()}"), HttpStatusCode.InternalServerError);
                return _verificaElegibilidadeVm;
            }

            // Instancia de objetos para fazer a leitura da resposta

            var respostaElegibilidadeTissVerificacaoElegibilidade = _servicoSoap.ResponseContentBody.XmlToObject<respostaElegibilidadeWS>();

            _verificaElegibilidadeVm.XmlRetorno = _servicoSoap.ResponseContentBody;


            // An exact type comparison: the reply item is either a single glosa or an eligibility
            // receipt. A glosa reply fills only MotivosNegativa and leaves the card and
            // beneficiary fields empty.
            if (respostaElegibilidadeTissVerificacaoElegibilidade.respostaElegibilidade.Item.GetType() == typeof(ct_motivoGlosa))
            {
                var itemTipoErroMotivoGlosa = respostaElegibilidadeTissVerificacaoElegibilidade.respostaElegibilidade.Item as ct_motivoGlosa;

                _verificaElegibilidadeVm.MotivosNegativa = Util.MotivoGlosaToString(itemTipoErroMotivoGlosa);
                return _verificaElegibilidadeVm;
            }


            // Any item that is neither a glosa nor a ct_elegibilidadeRecibo is reported as a
            // serialization error; the pattern also binds elegibilidadeRecibo for the mapping
            // below.
            if (!(respostaElegibilidadeTissVerificacaoElegibilidade.respostaElegibilidade.Item is ct_elegibilidadeRecibo elegibilidadeRecibo))
            {
                mensagens.Add(new Exception($"Erro na serialização do recibo de elegibilidade!"), HttpStatusCode.InternalServerError);
                return _verificaElegibilidadeVm;
            }

            _verificaElegibilidadeVm.NumeroCarteira = elegibilidadeRecibo.numeroCarteira;
            _verificaElegibilidadeVm.ValidadeCarteira = elegibilidadeRecibo.validadeCarteira;
            _verificaElegibilidadeVm.NomeBeneficiario = elegibilidadeRecibo.nomeBeneficiario;
            _verificaElegibilidadeVm.NumeroCns = elegibilidadeRecibo.numeroCNS;
            // A receipt carries a list of denial reasons, unlike the single ct_motivoGlosa above,
            // hence MotivosGlosaToString instead of MotivoGlosaToString.
            _verificaElegibilidadeVm.MotivosNegativa = Util.MotivosGlosaToString(elegibilidadeRecibo.motivosNegativa);

            return _verificaElegibilidadeVm;


        }

        /// <summary>
        /// Requests authorization of the consultation procedure in guiaConsulta and reports every
        /// problem through resultado.StatusGlosa. A denial reason does not stop the method: status,
        /// operator guide number and dates are still filled from the reply.
        /// </summary>
        public GuiaConsultaVm SolicitacaoConsulta(GuiaConsulta guiaConsulta)
        {

            var resultado = new GuiaConsultaVm();



            solicitacaoProcedimentoWS solicitarAutorizacaoXml = new solicitacaoProcedimentoWS();

            solicitarAutorizacaoXml.cabecalho = Util.RetornaCabecalhoTransacao(
                dm_tipoTransacao.SOLICITACAO_PROCEDIMENTOS,
                guiaConsulta.SequencialTransacao,
                guiaConsulta.ContratadoConvenio.CodigoNaOperadora,
                guiaConsulta.ContratadoConvenio.Convenio.RegistroAns,
                ItemChoiceType.codigoPrestadorNaOperadora, true);


            // Guide header built from the Convenio's ANS register and the provider's own guide
            // number.
            var _cptGuiaCabecalho = Util.RetornaCt_guiaCabecalho(guiaConsulta.ContratadoConvenio.Convenio.RegistroAns, guiaConsulta.NumeroGuiaPrestador);

            var _cptBeneficiarioDados = Util.RetornaCt_beneficiarioDados(guiaConsulta.BeneficiarioConvenio.NumeroCartao, guiaConsulta.Beneficiario.Nome,guiaConsulta.Beneficiario.NumeroCns, guiaConsulta.AtendimentoRn);

            // The requester is the contracted provider, while council, council number, council UF
            // and CBO come from the executing professional.
            var _ctmSpsadtSolicitacaoGuiaDadosSolicitante = Util.RetornaCtm_spsadtSolicitacaoGuiaDadosSolicitante(
                                                                        guiaConsulta.ContratadoConvenio.CodigoNaOperadora,
                                                                        guiaConsulta.ContratadoConvenio.Contratado.Nome,
                                                                        guiaConsulta.ProfissionalExecutante.Nome,
                                                                        guiaConsulta.ProfissionalExecutante.ConselhoProfissional.Codigo,
                                                                        guiaConsulta.ProfissionalExecutante.NumeroConselhoProfissional,
                                                                        guiaConsulta.ProfissionalExecutante.UfConselho.Codigo,
                                                                        guiaConsulta.CboProfissionalExecutante.Codigo);

            // Only the first attendance is used: its CaraterAtendimento, cast to int, is the
            // character of care sent in the request.
            var atendimento = guiaConsulta.GetPrimeiroAtendimento();



            solicitarAutorizacaoXml.solicitacaoProcedimento = Util.RetornaCt_solicitacaoProcedimento(_cptGuiaCabecalho, _cptBeneficiarioDados, _ctmSpsadtSolicitacaoGuiaDadosSolicitante, guiaConsulta.Procedimento.TabelaProcedimento.Codigo,
                                                                                                        guiaConsulta.Procedimento.Codigo, guiaConsulta.Procedimento.Descricao, guiaConsulta.ContratadoConvenio.CodigoNaOperadora,guiaConsulta.ContratadoConvenio.Contratado.Nome,
                                                                                                        guiaConsulta.ContratadoConvenio.Contratado.Cnes, (int)atendimento.CaraterAtendimento);

            resultado.XmlEnvio = solicitarAutorizacaoXml.ToXmlString();


            string url = guiaConsulta.ContratadoConvenio.Convenio.RetornaUrlTissSolicitacaoProcedimento(VersaoTiss.V30500);

            _servicoSoap.SoapRequest(url,
                null,
                solicitarAutorizacaoXml.ToXmlOmitXmlDeclaration(true, true, true),
                ContentType.TextXml,
                null,
                string.Empty, _xmlnSoap, null, 100000);

            if (_servicoSoap.Mensagens.Any())
            {
               
                // The joined transport messages become the glosa description.
                resultado.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(null, _servicoSoap.Mensagens.ToStringList());
                return resultado;
            }

            var autorizarProcedimentoTiss = _servicoSoap.ResponseContentBody.XmlToObject<autorizacaoProcedimentoWS>();

            resultado.XmlRetorno = _servicoSoap.ResponseContentBody;

           


            // GetDados splits the reply into an operator error or an authorization; when erro is
            // null, resposta is read below without a null check.
            autorizarProcedimentoTiss.GetDados(out ct_motivoGlosa erro, out ctm_autorizacaoServico resposta);


            // An operator error ends the call with only StatusGlosa and the two XML strings
            // filled.
            if (erro != null)
            {
                resultado.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(Util.ToInt(erro.codigoGlosa), erro.descricaoGlosa);
                return resultado;
            }

            // Denial reasons are looked for at request level first, then in the first authorized
            // service, and only the first reason of that list is reported. An empty list yields a
            // null code and a null description; for example, motivosNegativa = [] leads to
            // RetornaStatusGlosa(null, null).
            if (resposta.motivosNegativa != null)
            {
                var motivoNegativa = resposta.motivosNegativa.FirstOrDefault();
                resultado.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(motivoNegativa != null ? Util.ToInt(motivoNegativa.codigoGlosa) : (int?)null, resposta.motivosNegativa.FirstOrDefault()?.descricaoGlosa);
            }
            else
            {
                // When servicosAutorizados is empty, or its first entry has no motivosNegativa,
                // StatusGlosa stays unset.
                var servicoAutorizado = resposta.servicosAutorizados.FirstOrDefault();

                if (servicoAutorizado?.motivosNegativa != null)
                {
                    var motivoNegativa = servicoAutorizado.motivosNegativa.FirstOrDefault();
                    resultado.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(motivoNegativa != null ? Util.ToInt(motivoNegativa.codigoGlosa) : (int?)null, servicoAutorizado.motivosNegativa.FirstOrDefault()?.descricaoGlosa);
                }


            }

            var dataAtual = DateTime.Now;
            var dataAutorizacao = resposta.dadosAutorizacao.dataAutorizacao;

            // The status code string goes through Util.ToInt and is cast to the enum. A C# enum
            // cast also accepts numbers with no named member, so an unknown code passes through
            // unchanged.
            resultado.StatusSolicitacao = (StatusSolicitacao)Util.ToInt(resposta.statusSolicitacao);
            resultado.NumeroGuiaOperadora = resposta.dadosAutorizacao.numeroGuiaOperadora;
            // Keeps the operator's authorization day but takes the time from the local clock at
            // this moment. For example, a reply read at 14:05:09 gives the authorization day at
            // 14:05:09. StatusAutorizacaoGuiaConsulta instead copies dataAutorizacao unchanged.
            resultado.DataAutorizacao = new DateTime(dataAutorizacao.Year, dataAutorizacao.Month, dataAutorizacao.Day, dataAtual.Hour, dataAtual.Minute, dataAtual.Second);
            resultado.DataValidade = resposta.dadosAutorizacao.dataValidadeSenha;

            return resultado;


        }

        /// <summary>
        /// Queries the current authorization status of the guide identified by NumeroGuiaPrestador
        /// and maps the reply the same way as SolicitacaoConsulta.
        /// </summary>
        public GuiaConsultaVm StatusAutorizacaoGuiaConsulta(GuiaConsulta guiaConsulta)
        {

            var resultado = new GuiaConsultaVm();

            // identificacaoSolicitacao takes the ANS register from the beneficiary's Convenio,
            // while the header uses the contracted provider's Convenio. The beneficiary name and
            // CNS are read through BeneficiarioConvenio.Beneficiario.
            var consultarGuiaXml = new solicitacaoStatusAutorizacaoWS
            {
                cabecalho = Util.RetornaCabecalhoTransacao(
                dm_tipoTransacao.SOLICITA_STATUS_AUTORIZACAO,
                guiaConsulta.SequencialTransacao,
                guiaConsulta.ContratadoConvenio.CodigoNaOperadora,
                guiaConsulta.ContratadoConvenio.Convenio.RegistroAns,
                ItemChoiceType.codigoPrestadorNaOperadora, true),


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

           

            resultado.XmlEnvio = consultarGuiaXml.ToXmlString();

            string url = guiaConsulta.ContratadoConvenio.Convenio.RetornaUrlTissSolicitacaoStatusAutorizacao(VersaoTiss.V30500);





            _servicoSoap.SoapRequest(url,
                null,
                consultarGuiaXml.ToXmlOmitXmlDeclaration(true, true, true),
                ContentType.TextXml,
                null,
                string.Empty, _xmlnSoap, null, 100000);

            // As in SolicitacaoConsulta, a transport failure is reported as a denial status with
            // no code, and XmlRetorno stays unset.
            if (_servicoSoap.Mensagens.Any())
            {
                resultado.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(null, _servicoSoap.Mensagens.ToStringList());
                return resultado;
            }

            var gerenciarSituacaoAutorizacaoTiss = _servicoSoap.ResponseContentBody.XmlToObject<situacaoAutorizacaoWS>();
            resultado.XmlRetorno = _servicoSoap.ResponseContentBody;

            // GetDadosAutorizacaoServico yields either an operator error or the authorization
            // data, as GetDados does for the authorization request.
            gerenciarSituacaoAutorizacaoTiss.GetDadosAutorizacaoServico(out ct_motivoGlosa erro, out ctm_autorizacaoServico resposta);


            if (erro != null)
            {

                resultado.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(Util.ToInt(erro.codigoGlosa), erro.descricaoGlosa);
                return resultado;
            }

            // Same order as in SolicitacaoConsulta: request-level reasons first, then the first
            // authorized service's reasons, first reason only. A denial does not skip the mapping
            // below.
            if(resposta.motivosNegativa != null)
            {
                var motivoNegativa = resposta.motivosNegativa.FirstOrDefault();
                resultado.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(motivoNegativa != null ? Util.ToInt(motivoNegativa.codigoGlosa) : (int?)null, resposta.motivosNegativa.FirstOrDefault()?.descricaoGlosa);

            }
            else
            {
                var servicoAutorizado = resposta.servicosAutorizados.FirstOrDefault();

                if (servicoAutorizado?.motivosNegativa != null)
                {
                    var motivoNegativa = servicoAutorizado.motivosNegativa.FirstOrDefault();
                    resultado.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(motivoNegativa != null ? Util.ToInt(motivoNegativa.codigoGlosa) : (int?)null, servicoAutorizado.motivosNegativa.FirstOrDefault()?.descricaoGlosa);
                }



            }


            resultado.StatusSolicitacao = (StatusSolicitacao) Util.ToInt(resposta.statusSolicitacao);
            resultado.NumeroGuiaOperadora = resposta.dadosAutorizacao.numeroGuiaOperadora;
            // Copied unchanged from the reply, with no time-of-day adjustment.
            resultado.DataAutorizacao = resposta.dadosAutorizacao.dataAutorizacao;
            resultado.DataValidade = resposta.dadosAutorizacao.dataValidadeSenha;

            return resultado;

        }

        /// <summary>
        /// Asks the operator to cancel one guide, identified by both the provider's and the
        /// operator's guide numbers, with an empty protocol number. On a transport failure or
        /// operator error the result carries StatusGlosa; otherwise it carries the
        /// StatusCancelamento reported for this guide.
        /// </summary>
        public GuiaConsultaVm CancelaGuiaConsulta(GuiaConsulta guiaConsulta)
        {
           var resultado = new GuiaConsultaVm();
           
           cancelaGuiaWS cancelarGuiaXml = new cancelaGuiaWS();

            cancelarGuiaXml.cabecalho = Util.RetornaCabecalhoTransacao(
                dm_tipoTransacao.CANCELA_GUIA,
                guiaConsulta.SequencialTransacao,
               guiaConsulta.ContratadoConvenio.CodigoNaOperadora,
                guiaConsulta.ContratadoConvenio.Convenio.RegistroAns,
                ItemChoiceType.codigoPrestadorNaOperadora, true);

            // tipoGuia is fixed to dm_tipoGuia.Item1, and guiasCancelamento lists exactly one
            // guide.
            cancelarGuiaXml.cancelaGuia = new ct_guiaCancelamento()
                {
                    tipoGuia = dm_tipoGuia.Item1,
                    dadosPrestador = new ct_contratadoDados()
                    {
                        Item = guiaConsulta.ContratadoConvenio.CodigoNaOperadora,
                        ItemElementName = ItemChoiceType1.codigoPrestadorNaOperadora,
                        nomeContratado = guiaConsulta.ContratadoConvenio.Contratado.Nome
                    },
                    numeroProtocolo = "",
                    guiasCancelamento = new ct_guiaCancelamentoGuiasCancelamento[]
                    {
                        new ct_guiaCancelamentoGuiasCancelamento()
                        {
                            numeroGuiaPrestador = guiaConsulta.NumeroGuiaPrestador,
                            numeroGuiaOperadora = guiaConsulta.NumeroGuiaOperadora
                        }
                    }
                };


            string url = guiaConsulta.ContratadoConvenio.Convenio.RetornaUrlTissCancelaGuia(VersaoTiss.V30500);


            resultado.XmlEnvio = cancelarGuiaXml.ToXmlString();

            _servicoSoap.SoapRequest(url,
                null,
                cancelarGuiaXml.ToXmlOmitXmlDeclaration(true, true, true),
                ContentType.TextXml,
                null,
                string.Empty, _xmlnSoap, null, 100000);

            // As in SolicitacaoConsulta, a transport failure is reported as a denial status with
            // no code, and XmlRetorno stays unset.
            if (_servicoSoap.Mensagens.Any())
            {
                resultado.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(null, _servicoSoap.Mensagens.ToStringList());
                return resultado;
            }

            var encaminhaTissRecibo = _servicoSoap.ResponseContentBody.XmlToObject<reciboCancelaGuiaWS>();
            resultado.XmlRetorno = _servicoSoap.ResponseContentBody;


            // GetDados yields either an operator error or a cancellation receipt.
            encaminhaTissRecibo.GetDados(out ct_motivoGlosa erro, out ct_guiaCancelamentoRecibo resposta);


            if (erro != null)
            {
                resultado.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(Util.ToInt(erro.codigoGlosa), erro.descricaoGlosa);

                return resultado;
            }
 
            // The receipt can list several guides, so the one whose numeroGuiaPrestador equals
            // this guide's is picked with ==. If none matches, StatusCancelamento keeps its
            // default value and no StatusGlosa is set either.
            var guiaCancelada = resposta.guiasCanceladas.FirstOrDefault( x => x.numeroGuiaPrestador == guiaConsulta.NumeroGuiaPrestador);
            if(guiaCancelada != null)
                resultado.StatusCancelamento = (StatusCancelamento) Util.ToInt(guiaCancelada.statusCancelamento);

            return resultado;
   
        }
    }

}
