/*
 * Sends beneficiary, provider and company requests for a health plan convênio to the operator's
 * SOAP web service and turns the replies into view models. Each public method builds a request
 * object with a Cabecalho header and serializes it with ToXmlOmitXmlDeclaration. It posts that
 * through the shared ServicoSoap to one of three URLs the Convenio gives (beneficiário, prestador
 * or empresa), then deserializes ResponseContentBody with XmlToObject. Errors caught inside the
 * try blocks are appended to the public Mensagens list, and the method returns null, false or an
 * empty list, so callers must read Mensagens after each call. Some methods act only when
 * SistemaIntegracao is Dratarel, while others call the service for any convênio. Only RemoveLote
 * also stores the request and reply XML through ServicoXmlGuiaSpSadt.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Web;
using Pelnerex.LorlaTec.Dominio.Entidades;
using Pelnerex.LorlaTec.Dominio.ObjetosValor;
using Pelnerex.LorlaTec.Dominio.Servicos;
using Pelnerex.Dratarel.Integracao.ObjetosValor;
using Pelnerex.Dratarel.Integracao.ViewModels.Integracao;
using Pelnerex.Dratarel.Integracao.ViewModels.Integracao.Beneficiario.CancelamentoPlano;
using Pelnerex.Dratarel.Integracao.ViewModels.Integracao.Boleto;
using Pelnerex.Dratarel.Integracao.ViewModels.Integracao.Empresa;
using Pelnerex.Dratarel.Integracao.ViewModels.Integracao.Empresa.FinanceiroCobranca;
using Pelnerex.Dratarel.Integracao.ViewModels.Integracao.Financeiro;
using Pelnerex.Dratarel.Integracao.ViewModels.Integracao.Ir;
using Pelnerex.Dratarel.Integracao.ViewModels.Integracao.Prestador.Holerite;
using Pelnerex.Dratarel.Integracao.ViewModels.Integracao.Prestador.RemoveLote;
using Pelnerex.LorlaTec.Dominio.Integracao;
using Pelnerex.Ans.Tiss.Dominio.Entidades;
using Pelnerex.Ans.Tiss.Dominio.ViewModels;
using Pelnerex.WebService.Dominio.ObjetosValor;
using Pelnerex.WebService.Dominio.Servicos;
using Fenbetec.Dominio.Extensoes;
using Fenbetec.Dominio.Servicos;
using Fenbetec.Dominio.ViewModels;
using Pelnerex.Dratarel.Integracao.ViewModels.Integracao.Beneficiario.Pesquisa;
using Pelnerex.Dratarel.Integracao.ViewModels.Integracao.Beneficiario.Utilizacao;
using Pelnerex.Dratarel.Integracao.ViewModels.Integracao.Beneficiario.QuitacaoDebito;
using Pelnerex.Dratarel.Integracao.ViewModels.Integracao.Beneficiario.ProcedimentoSemExecucao;

namespace Pelnerex.LorlaTec.Integracao
{
    public class ServicoIntegracao: IServicoIntegracao
    {
        /// <summary>
        /// Shared by every method. SoapRequest only reports success or failure; the reply body, its
        /// error messages and the timeout flag are read back from this same instance right after
        /// the call.
        /// </summary>
        private readonly ServicoSoap _servicoSoap;
        /// <summary>
        /// Used only by RemoveLote, to store the cancellation request XML against the guia and
        /// later attach the reply XML to that stored record.
        /// </summary>
        private readonly ServicoXmlGuiaSpSadt _servicoXmlGuiaSpSadt;
        /// <summary>
        /// Collects every error this class reports, each added with an HTTP status (500 or 422)
        /// except the timeout notice in ExtratoPagamento. Nothing in this class clears the list, so
        /// messages from earlier calls on the same instance stay in it.
        /// </summary>
        public List<Retorno> Mensagens { get; set; }

        /// <summary>
        /// Both collaborators come from the caller. Mensagens starts empty here so that Add works
        /// on the first call.
        /// </summary>
        public ServicoIntegracao(ServicoXmlGuiaSpSadt servicoXmlGuiaSpSadt, ServicoSoap servicoSoap)
        {
            Mensagens = new List<Retorno>();
            _servicoXmlGuiaSpSadt = servicoXmlGuiaSpSadt;
            _servicoSoap = servicoSoap;
        }

        /// <summary>
        /// Remove Lote
        /// </summary>
        /// <param name="procedimentoExecutado">Procedimento Executado de um lote</param>
        /// <param name="usuarioLogin">Usuario que está executando o procedimento</param>
        /// <param name="statusCancelamento">Status do cancelamento</param>
        public void RemoveLote(ProcedimentoExecutado procedimentoExecutado, string usuarioLogin, out StatusCancelamento statusCancelamento)
        {
            // This is the result on every path except the single success return further down.
            statusCancelamento = StatusCancelamento.NaoCancelado;
            // Only Dratarel convênios are sent to the operator. Every other integration value
            // skips straight to the message at the end.
            if (procedimentoExecutado.ContratadoConvenioExecutante.Convenio.SistemaIntegracao == SistemaIntegracao.Dratarel)
            {
                try
                {
                    // The lote is identified by the provider's code at the operator, the
                    // provider's name and the lote number. The login is a fixed value, and no
                    // password is set here.
                    var solicitarCancelaLoteWS = new SolicitarCancelaLoteWS
                    {
                        DadosCancelaLote = new SolicitarCancelaLote
                        {
                            DadosPrestador = new SolicitarCancelaLoteDadosPrestador
                            {
                                codigoPrestadorNaOperadora = procedimentoExecutado.ContratadoConvenioExecutante.CodigoNaOperadora,
                                nomePrestador = procedimentoExecutado.ContratadoConvenioExecutante.Contratado.Nome
                            },
                            LoginSenhaPrestador = new SolicitarCancelaLoteLoginSenhaPrestador
                            {
                                loginPrestador = "ANMED"
                            },
                            numeroLote = procedimentoExecutado.NumeroLote
                        }

                    };

                    // This serialization keeps the XML declaration, unlike the body actually
                    // posted below. It is only the copy kept for the record.
                    var requestString = solicitarCancelaLoteWS.ToXmlString();
                    // The request is stored before it is sent, so a record exists even when the
                    // call fails. Inclui returns that record, and the reply is attached to it
                    // later.
                    var xmlGuiaSpSadt = _servicoXmlGuiaSpSadt.Inclui(procedimentoExecutado.GuiaSpSadt, requestString, usuarioLogin);

                    // Uses a SOAP 1.2 envelope namespace, the "RemoveLote" action and a timeOut
                    // argument of 100 * 1000 = 100000. Unlike the other methods, the URL is the
                    // prestador one.
                    if (!_servicoSoap.SoapRequest(procedimentoExecutado.ContratadoConvenioExecutante.Convenio.RetornaUrlIntegracaoPrestador(), null, body: solicitarCancelaLoteWS.ToXmlOmitXmlDeclaration(), contentType: ContentType.TextXml, certificado: null, soapAction: "RemoveLote", xmlnSoap: "http://www.w3.org/2003/05/soap-envelope", encoding: null, timeOut: 100 * 1000))
                    {
                        // The failure text is whatever ServicoSoap collected, joined by
                        // ToStringList. The stored record keeps no XmlRetorno in this case, and
                        // the return skips the closing message.
                        Mensagens.Add(new Exception(_servicoSoap.Mensagens.ToStringList()), HttpStatusCode.InternalServerError, null);
                        return;
                    }

                    var respostaCancelaLote = _servicoSoap.ResponseContentBody.XmlToObject<RespostaCancelaLoteWS>();

                    // The reply is saved before its erros are checked, so rejected cancellations
                    // are stored as well as accepted ones.
                    xmlGuiaSpSadt.XmlRetorno = respostaCancelaLote.ToXmlString();
                    _servicoXmlGuiaSpSadt.Altera(xmlGuiaSpSadt, usuarioLogin);

                    // A non-null erros block means the operator refused the cancellation, whatever
                    // else the reply holds.
                    if (respostaCancelaLote.RetornoCancelaLote.erros != null)
                    {
                        statusCancelamento = StatusCancelamento.NaoCancelado;
                        // Only the first motivoGlosa is reported, as "code - description". If the
                        // list is empty, both parts are null and the message is just " - ".
                        Mensagens.Add(new Exception(respostaCancelaLote.RetornoCancelaLote.erros.motivoGlosa.FirstOrDefault()?.codigoGlosa + " - " + respostaCancelaLote.RetornoCancelaLote.erros.motivoGlosa.FirstOrDefault()?.descricaoGlosa), HttpStatusCode.InternalServerError, null);
                        return;
                    }

                    // A reply without erros is the only way statusCancelamento becomes Cancelado.
                    statusCancelamento = StatusCancelamento.Cancelado;
                    return;
                }
                catch (System.Web.Services.Protocols.SoapException exception)
                {
                    // The three catches differ only in the type they match. Each records just the
                    // exception text, and control then falls through to the closing message, so a
                    // thrown error leaves two entries.
                    Mensagens.Add(new Exception(exception.Message), HttpStatusCode.InternalServerError, null);
                }
                catch (WebException exception)
                {
                    Mensagens.Add(new Exception(exception.Message), HttpStatusCode.InternalServerError, null);
                }
                catch (Exception exception)
                {
                    Mensagens.Add(new Exception(exception.Message), HttpStatusCode.InternalServerError, null);
                }
            }

            // Reached whenever the method has not returned earlier: for a convênio not integrated
            // with Dratarel, and also after any of the catches above. statusCancelamento is then
            // still Falha.
            Mensagens.Add(new Exception(procedimentoExecutado.ContratadoConvenioExecutante.Convenio.RetornaVersaoNaoHomologada()), HttpStatusCode.InternalServerError, null);
        }

        /// <summary>
        /// Asks only for registration data: ano is 0 and both flags are true.
        /// </summary>
        public RespostaUtilizacaoBeneficiario RetornaDadosCadastraisBeneficiario(string numeroCartao, Convenio convenio)
        {
            // With somenteDadosCadastrais true, the year sent is "0", so no year filter is
            // intended.
            return RetornaDadosBeneficiario(numeroCartao, convenio, 0, true, true);
        }

        /// <summary>
        /// Asks for usage data for one year. somenteDadosCadastrais is fixed to false, and the
        /// caller chooses whether only valued guias come back.
        /// </summary>
        public RespostaUtilizacaoBeneficiario RetornaDadosUtilizacaoBeneficiario(string numeroCartao, Convenio convenio, int ano, bool somenteGuiasValoradas)
        {
            return RetornaDadosBeneficiario(numeroCartao, convenio, ano, false, somenteGuiasValoradas);
        }

        /// <summary>
        /// Returns null when SistemaIntegracao is Nenhum, for any value not listed in the switch,
        /// and on every failure. Only Mensagens tells these cases apart, and Nenhum adds nothing to
        /// it.
        /// </summary>
        private RespostaUtilizacaoBeneficiario RetornaDadosBeneficiario(string numeroCartao, Convenio convenio, int ano = 0, bool somenteDadosCadastrais = true, bool somenteGuiasValoradas = true)
        {
            switch (convenio.SistemaIntegracao)
            {
                case SistemaIntegracao.Nenhum:
                    break;
                case SistemaIntegracao.Dratarel:
                    try
                    {
                        // The flags are sent as bool.ToString() text, that is "True" or "False",
                        // and ano as its decimal text. DataTransacao is the local time formatted
                        // in the current culture, so its format depends on the server's culture
                        // settings.
                        var solicitacaoUtilizacaoBeneficiario = new SolicitacaoUtilizacaoBeneficiario
                        {
                            Cabecalho = new Cabecalho
                            {
                                DataTransacao = DateTime.Now.ToString(CultureInfo.CurrentCulture),
                                NomeOperadora = convenio.Nome,
                                NomeSistema = "AnMed",
                                RegistroANS = convenio.RegistroAns
                            },
                            DadosBeneficiario = new DadosBeneficiario
                            {
                                Ano = ano.ToString(),
                                NumeroCartao = numeroCartao.RemoveMascara(),
                                SomenteDadosCadastrais = somenteDadosCadastrais.ToString(),
                                SomenteGuiasValoradas = somenteGuiasValoradas.ToString()
                            }
                        };

                        // Beneficiary data goes to the beneficiário URL with the
                        // "SolicitacaoUtilizacao" action.
                        if (!_servicoSoap.SoapRequest(convenio.RetornaUrlIntegracaoBeneficiario(), null, body: solicitacaoUtilizacaoBeneficiario.ToXmlOmitXmlDeclaration(), contentType: ContentType.TextXml, certificado: null, soapAction: "SolicitacaoUtilizacao", xmlnSoap: "http://www.w3.org/2003/05/soap-envelope", encoding: null, timeOut: 100 * 1000))
                        {
                            Mensagens.Add(new Exception(_servicoSoap.Mensagens.ToStringList()), HttpStatusCode.InternalServerError, null);
                            return null;
                        }

                        // No Erro check is made on this reply; it is returned as deserialized.
                        return _servicoSoap.ResponseContentBody.XmlToObject<RespostaUtilizacaoBeneficiario>();
                    }
                    catch (System.Web.Services.Protocols.SoapException exception)
                    {
                        // After recording the message, control reaches the break and the method
                        // returns null.
                        Mensagens.Add(new Exception(exception.Message), HttpStatusCode.InternalServerError, null);
                    }
                    catch (WebException exception)
                    {
                        Mensagens.Add(new Exception(exception.Message), HttpStatusCode.InternalServerError, null);
                    }
                    catch (Exception exception)
                    {
                        Mensagens.Add(new Exception(exception.Message), HttpStatusCode.InternalServerError, null);
                    }

                    break;
            }

            return null;
        }

        /// <summary>
        /// Runs for any convênio, without checking SistemaIntegracao. It never returns null: every
        /// failure path returns an empty list and adds a 422 message.
        /// </summary>
        public IList<BoletoAberto> ConsultaBoletosAbertos(string numeroCartao, string cnpjContratante, string codigoNaOperadora, Convenio convenio)
        {
            var retorno = new List<BoletoAberto>();

            //INTEGRACAO COM WEBSERVICE
            try
            {
                // numeroCartao and cnpjContratante go out as given, without RemoveMascara.
                // NomeOperadora uses RazaoSocial here, where the beneficiary methods use Nome.
                var solicitacaoFinanceiro = new SolicitacaoFinanceiro
                {
                    Cabecalho = new Cabecalho()
                    {
                        DataTransacao = DateTime.Now.ToString(CultureInfo.CurrentCulture),
                        NomeOperadora = convenio.RazaoSocial,
                        NomeSistema = "ANMED",
                        RegistroANS = convenio.RegistroAns
                    },
                    CodigoNaOperadora = codigoNaOperadora,
                    NumeroCartao = numeroCartao,
                    CnpjContratante = cnpjContratante
                };
                var urlIntegracao = convenio.RetornaUrlIntegracaoBeneficiario();

                if (!_servicoSoap.SoapRequest(urlIntegracao, null, body: solicitacaoFinanceiro.ToXmlOmitXmlDeclaration(), contentType: ContentType.TextXml, certificado: null, soapAction: "SolicitacaoFinanceiro", xmlnSoap: "http://www.w3.org/2003/05/soap-envelope", encoding: null, timeOut: 100 * 1000))
                {
                    // Transport failures are reported with status 422 here, while the beneficiary
                    // methods use 500.
                    Mensagens.Add(new Exception(_servicoSoap.Mensagens.ToStringList()), (HttpStatusCode)422, null);
                    return retorno;
                }

                // Fully qualified because the Empresa namespace imported above also defines a
                // RespostaFinanceiro type.
                var resposta = _servicoSoap.ResponseContentBody.XmlToObject<Pelnerex.Dratarel.Integracao.ViewModels.Integracao.Financeiro.RespostaFinanceiro>();

                //Se ocorrer erro no momento da consulta.
                if (resposta.Item.GetType() == typeof(Erro))
                {
                    // The check above compares exact types. If Item is null, GetType throws and
                    // the catch below reports it. A subclass of Erro would not match here and
                    // would end as "Erro no XML".
                    var erro = resposta.Item as Erro;
                    if (erro != null)
                    {
                        Mensagens.Add(new Exception(erro.DescricaoCompleta()), (HttpStatusCode)422, null);
                    }
                    return retorno;
                }

                //não houve erro
                var sucesso = resposta.Item as DadosPagador;
                // Item is neither Erro nor DadosPagador, so the reply does not fit either expected
                // shape.
                if (sucesso == null)
                {
                    Mensagens.Add(new Exception("Erro no XML"), (HttpStatusCode)422, null);
                    return retorno;
                }

                // Ids are positions in this reply only, starting at 1. Three titles get Ids 1, 2
                // and 3, whatever their NumeroTitulo.
                var i = 0;
                retorno = new List<BoletoAberto>();
                
                // If Titulos is null, the foreach throws and the catch returns the still-empty
                // list.
                foreach (var titulo in sucesso.Titulos)
                {
                    i++;
                    // CodigoNaOperadora, PodeAlterarVencimento and MaximoDiasVencimento come from
                    // the payer and are copied onto every title. A null QuantidadeDias converts to
                    // 0, and non-numeric text throws on the first title, before anything is added.
                    retorno.Add(new BoletoAberto()
                    {
                        Id = i,
                        NumeroTitulo = titulo.NumeroTitulo,
                        Situacao = titulo.Situacao,
                        DataVencimento = titulo.DataVencimento,
                        ValorTitulo = titulo.ValorTitulo,
                        CodigoNaOperadora = sucesso.CodigoNaOperadora,
                        PodeAlterarVencimento = sucesso.PodeRecalculaVencimento(),
                        MaximoDiasVencimento = Convert.ToInt32(sucesso.QuantidadeDias)
                    });
                }
                return retorno;
            }
            catch (Exception ex)
            {
                // The message names convenio.UrlWebServiceIntegracao, not the beneficiário URL the
                // request was sent to.
                Mensagens.Add(new Exception("Erro na integração com " + convenio.UrlWebServiceIntegracao + " erro: " + ex.Message), (HttpStatusCode)422, null);
                return retorno;
            }
        }

        /// <summary>
        /// Fetches one title's print data. It returns the Boleto on success and null on every
        /// failure, with a 422 message in each failure case.
        /// </summary>
        public Boleto ConsultaDadosImpressaoBoleto(Convenio convenio, string numeroTitulo, string codigoPessoa, string dataVencimento)
        {
            try
            {
                // Only the separators of dataVencimento change: "dd/MM/yyyy" becomes "dd-MM-yyyy",
                // keeping the order of its parts. codigoPessoa is sent as CodigoNaOperadora.
                var solicitacaoBoleto = new SolicitacaoBoleto()
                {
                    Cabecalho = new Cabecalho()
                    {
                        DataTransacao = DateTime.Now.ToString(CultureInfo.CurrentCulture),
                        NomeOperadora = convenio.RazaoSocial,
                        NomeSistema = "ANMED",
                        RegistroANS = convenio.RegistroAns
                    },
                    DadosTitulo = new DadosTitulo()
                    {
                        NumeroTitulo = numeroTitulo,
                        CodigoNaOperadora = codigoPessoa,
                        VencimentoTitulo = dataVencimento.Replace("/", "-")
                    }
                };

                var urlIntegracao = convenio.RetornaUrlIntegracaoBeneficiario();

                // Goes to the beneficiário URL with the "SolicitacaoBoleto" action.
                if (!_servicoSoap.SoapRequest(urlIntegracao, null, body: solicitacaoBoleto.ToXmlOmitXmlDeclaration(), contentType: ContentType.TextXml, certificado: null, soapAction: "SolicitacaoBoleto", xmlnSoap: "http://www.w3.org/2003/05/soap-envelope", encoding: null, timeOut: 100 * 1000))
                {
                    Mensagens.Add(new Exception(_servicoSoap.Mensagens.ToStringList()), (HttpStatusCode)422, null);
                    return null;
                }

                var resposta = _servicoSoap.ResponseContentBody.XmlToObject<RespostaBoleto>();

                //Se ocorrer erro no momento da consulta.
                if (resposta.Item.GetType() == typeof(Erro))
                {
                    // As in ConsultaBoletosAbertos, a null Item makes GetType throw into the
                    // catch.
                    var erro = resposta.Item as Erro;
                    if (erro != null)
                    {
                        Mensagens.Add(new Exception(erro.DescricaoCompleta()), (HttpStatusCode)422, null);
                    }
                    return null;
                }

                //não houve erro
                var sucesso = resposta.Item as Boleto;
                // Any Item type other than Erro or Boleto is reported as "Erro no XML".
                if (sucesso == null)
                {
                    Mensagens.Add(new Exception("Erro no XML"), (HttpStatusCode)422, null);
                    return null;
                }
                return sucesso;
            }
            catch (Exception ex)
            {
                Mensagens.Add(new Exception("Erro na integração com " + convenio.UrlWebServiceIntegracao + " erro: " + ex.Message), (HttpStatusCode)422, null);
                return null;
            }
        }


        /// <summary>
        /// Only the Year of anoCalendario is sent; its month, day and time are ignored.
        /// </summary>
        public RespostaIR ConsultaDemonstrativoIr(DateTime anoCalendario, string numeroCartao, string cnpjContratante, Convenio convenio)
        {
            try
            {
                // NomeSistema is "APS" here, where the beneficiary methods send "AnMed".
                var solicitacaoIR = new SolicitacaoIR
                {
                    Cabecalho = new Cabecalho
                    {
                        NomeSistema = "APS",
                        DataTransacao = DateTime.Now.ToString(CultureInfo.CurrentCulture),
                        RegistroANS = convenio.RegistroAns,
                        NomeOperadora = convenio.Nome
                    },
                    CnpjContratante = cnpjContratante,
                    NumeroCartao = numeroCartao,
                    Ano = anoCalendario.Year.ToString()
                };

                var urlIntegracao = convenio.RetornaUrlIntegracaoBeneficiario();

                if (!_servicoSoap.SoapRequest(urlIntegracao, null, body: solicitacaoIR.ToXmlOmitXmlDeclaration(), contentType: ContentType.TextXml, certificado: null, soapAction: "SolicitacaoIR", xmlnSoap: "http://www.w3.org/2003/05/soap-envelope", encoding: null, timeOut: 100 * 1000))
                {
                    Mensagens.Add(new Exception(_servicoSoap.Mensagens.ToStringList()), (HttpStatusCode)422, null);
                    return null;
                }

                // The whole RespostaIR is returned, not its Item, so callers must read the success
                // content from Item themselves.
                var resposta = _servicoSoap.ResponseContentBody.XmlToObject<RespostaIR>();

                //Se ocorrer erro no momento da consulta.
                if (resposta.Item.GetType() == typeof(Erro))
                {
                    // A null Item throws on GetType and ends in the catch with a null result.
                    var erro = resposta.Item as Erro;
                    if (erro != null)
                    {
                        Mensagens.Add(new Exception(erro.DescricaoCompleta()), (HttpStatusCode)422, null);
                    }

                    return null;
                }
                // Any Item that is not an Erro counts as success, with no further type check.
                return resposta;
            }
            catch (Exception ex)
            {
                Mensagens.Add(new Exception("Erro na integração com " + convenio.UrlWebServiceIntegracao + " erro: " + ex.Message), (HttpStatusCode)422, null);
                return null;
            }
        }

        /// <summary>
        /// Returns the provider's financial statement for anoMesPagamento, which is passed through
        /// unchanged as MesAnoPagamento.
        /// </summary>
        public DadosPrestador ExtratoFinanceiro(ContratadoConvenio contratadoConvenio, string anoMesPagamento)
        {
            try
            {
                // The header names the convênio of the contratado, and the provider is identified
                // by its code at the operator.
                var solicitacaoFinanceiroHolerite = new SolicitacaoFinanceiroHolerite
                {
                    Cabecalho = new Cabecalho
                    {
                        NomeOperadora = contratadoConvenio.Convenio.Nome,
                        RegistroANS = contratadoConvenio.Convenio.RegistroAns,
                        NomeSistema = "APS",
                        DataTransacao = DateTime.Now.ToString(CultureInfo.CurrentCulture)
                    },
                    DadosHolerite = new DadosHolerite
                    {
                        CodigoPrestadorNaOperadora = contratadoConvenio.CodigoNaOperadora,
                        MesAnoPagamento = anoMesPagamento
                    }
                };

                // Provider requests use the prestador URL, not the beneficiário one.
                var urlIntegracao = contratadoConvenio.Convenio.RetornaUrlIntegracaoPrestador();

                if (!_servicoSoap.SoapRequest(urlIntegracao, null, body: solicitacaoFinanceiroHolerite.ToXmlOmitXmlDeclaration(), contentType: ContentType.TextXml, certificado: null, soapAction: "SolicitacaoFinanceiroHolerite", xmlnSoap: "http://www.w3.org/2003/05/soap-envelope", encoding: null, timeOut: 100 * 1000))
                {
                    Mensagens.Add(new Exception(_servicoSoap.Mensagens.ToStringList()), (HttpStatusCode)422, null);
                    return null;
                }

                // Here the Item sits one level down, inside respostaFinanceiro. A null
                // respostaFinanceiro or Item throws into the catch.
                var respostaFinanceiroHolerite = _servicoSoap.ResponseContentBody.XmlToObject<RespostaFinanceiroHolerite>();

                //Se ocorrer erro no momento da consulta.
                if (respostaFinanceiroHolerite.respostaFinanceiro.Item.GetType() == typeof(Erro))
                {
                    var erro = respostaFinanceiroHolerite.respostaFinanceiro.Item as Erro;
                    if (erro != null) Mensagens.Add(new Exception(erro.DescricaoCompleta()), (HttpStatusCode)422, null);
                    return null;
                }
                // Returns null, with no message, when Item is neither Erro nor DadosPrestador.
                return respostaFinanceiroHolerite.respostaFinanceiro.Item as DadosPrestador;
            }
            catch (Exception exception)
            {
                // Every exception in the block, network errors included, is reported with this
                // serialization prefix.
                Mensagens.Add(new Exception("Erro na serialização do XML: " + exception.Message), (HttpStatusCode)422, null);
                return null;
            }
        }

        /// <summary>
        /// Returns one payment's payslip detail. dataPagamentoString must be parseable as a date,
        /// and numeroTitulo identifies the payment.
        /// </summary>
        public ct_holerite ExtratoPagamento(ContratadoConvenio contratadoConvenio, string dataPagamentoString, string numeroTitulo)
        {
            // Parsed outside the try and in the current culture, so unparseable text throws to the
            // caller without any message in Mensagens.
            var dataPagamento = DateTime.Parse(dataPagamentoString);
            try
            {
                // The date is re-sent as "yyyy-MM-dd" whatever format the input used, so the
                // operator always gets one fixed layout.
                var holeriteSolicitacaoWS = new holeriteSolicitacaoWS
                {
                    solicitaHolerite = new ct_solicitaHolerite
                    {
                        DataPagamento = dataPagamento.ToString("yyyy-MM-dd"),
                        NumeroTitulo = numeroTitulo,
                        codigoPrestadorNaOperadora = contratadoConvenio.CodigoNaOperadora
                    }
                };

                var urlIntegracao = contratadoConvenio.Convenio.RetornaUrlIntegracaoPrestador();

                // The same request and "SolicitacaoHoleriteDetalhe" action as
                // ComprovanteRetencaoInss; the two methods differ in what they return.
                if (!_servicoSoap.SoapRequest(urlIntegracao, null, body: holeriteSolicitacaoWS.ToXmlOmitXmlDeclaration(), contentType: ContentType.TextXml, certificado: null, soapAction: "SolicitacaoHoleriteDetalhe", xmlnSoap: "http://www.w3.org/2003/05/soap-envelope", encoding: null, timeOut: 100 * 1000))
                {
                    // A timeout is treated as work still running on the operator's side. The user
                    // is told to retry later instead of being shown an error.
                    if (_servicoSoap.ExceptionIsTimeOut)
                    {
                        // This overload records only text, without the HTTP status the other
                        // entries carry.
                        Mensagens.Add("Dados em processamento. Tente novamente em 15 minutos");
                        return null;
                    }
                    Mensagens.Add(new Exception(_servicoSoap.Mensagens.ToStringList()), (HttpStatusCode)422, null);
                    return null;
                }

                var holeriteRetornoDetalheWS = _servicoSoap.ResponseContentBody.XmlToObject<holeriteRetornoDetalheWS>();

                // In this reply an error comes as a plain string in Item rather than an Erro
                // object.
                var erro = holeriteRetornoDetalheWS.Item as string;
                if (erro != null)
                {
                    Mensagens.Add(new Exception(erro), (HttpStatusCode)422, null);
                    return null;
                }

                // Returns null, with no message, when Item is neither a string nor a ct_holerite.
                return holeriteRetornoDetalheWS.Item as ct_holerite;
            }
            catch (Exception exception)
            {
                Mensagens.Add(new Exception("Erro na serialização do XML: " + exception.Message), (HttpStatusCode)422, null);
                return null;
            }
        }

        /// <summary>
        /// Sends the same payslip request as ExtratoPagamento but returns the whole reply wrapper.
        /// A timeout is reported like any other transport failure.
        /// </summary>
        public holeriteRetornoDetalheWS ComprovanteRetencaoInss(ContratadoConvenio contratadoConvenio, string dataPagamentoString, string numeroTitulo)
        {
            // As in ExtratoPagamento, a bad date string throws to the caller before the try.
            var dataPagamento = DateTime.Parse(dataPagamentoString);
            try
            {
                var holeriteSolicitacaoWS = new holeriteSolicitacaoWS
                {
                    solicitaHolerite = new ct_solicitaHolerite
                    {
                        DataPagamento = dataPagamento.ToString("yyyy-MM-dd"),
                        NumeroTitulo = numeroTitulo,
                        codigoPrestadorNaOperadora = contratadoConvenio.CodigoNaOperadora
                    }
                };

                var urlIntegracao = contratadoConvenio.Convenio.RetornaUrlIntegracaoPrestador();

                if (!_servicoSoap.SoapRequest(urlIntegracao, null, body: holeriteSolicitacaoWS.ToXmlOmitXmlDeclaration(), contentType: ContentType.TextXml, certificado: null, soapAction: "SolicitacaoHoleriteDetalhe", xmlnSoap: "http://www.w3.org/2003/05/soap-envelope", encoding: null, timeOut: 100 * 1000))
                {
                    Mensagens.Add(new Exception(_servicoSoap.Mensagens.ToStringList()), (HttpStatusCode)422, null);
                    return null;
                }

                var holeriteRetornoDetalheWS = _servicoSoap.ResponseContentBody.XmlToObject<holeriteRetornoDetalheWS>();

                var erro = holeriteRetornoDetalheWS.Item as string;
                if (erro != null)
                {
                    Mensagens.Add(new Exception(erro), (HttpStatusCode)422, null);
                    return null;
                }

                // The wrapper is returned, so callers take the payslip from its Item.
                return holeriteRetornoDetalheWS;
            }
            catch (Exception exception)
            {
                Mensagens.Add(new Exception("Erro na serialização do XML: " + exception.Message), (HttpStatusCode)422, null);
                return null;
            }
        }

        /// <summary>
        /// Returns true and fills respostaFinanceiro only when the reply is not an Erro.
        /// respostaFinanceiro stays null on every false path.
        /// </summary>
        public bool FinanceiroCobranca(EmpresaContratante empresaContratante, Convenio convenio, string anoMesPagamento, out Pelnerex.Dratarel.Integracao.ViewModels.Integracao.Empresa.RespostaFinanceiro respostaFinanceiro)
        {
            respostaFinanceiro = null;

            try
            {
                // The header carries the company's RazaoSocial as NomeOperadora and no
                // RegistroANS. The CNPJ goes through RemoveMascara before being sent.
                var financeiroCobranca = new SolicitacaoFinanceiroCobranca
                {
                    Cabecalho = new Cabecalho
                    {
                        NomeOperadora = empresaContratante.RazaoSocial,
                        NomeSistema = "APS",
                        DataTransacao = DateTime.Now.ToString(CultureInfo.CurrentCulture)
                    },
                    CpfCnpjContratante = empresaContratante.Cnpj.RemoveMascara(),
                    MesAnoPagamento = anoMesPagamento
                };
                // Company requests use the empresa URL.
                var urlIntegracao = convenio.RetornaUrlIntegracaoEmpresa();

                if (!_servicoSoap.SoapRequest(urlIntegracao, null, body: financeiroCobranca.ToXmlOmitXmlDeclaration(), contentType: ContentType.TextXml, certificado: null, soapAction: "SolicitacaoFinanceiroCobranca", xmlnSoap: "http://www.w3.org/2003/05/soap-envelope", encoding: null, timeOut: 100 * 1000))
                {
                    Mensagens.Add(new Exception(_servicoSoap.Mensagens.ToStringList()), (HttpStatusCode)422, null);
                    return false;
                }
                
                var respostaFinanceiroCobranca = _servicoSoap.ResponseContentBody.XmlToObject<RespostaFinanceiroCobranca>();

                //Se ocorrer erro no momento da consulta.
                if (respostaFinanceiroCobranca.Item.GetType() == typeof(Erro))
                {
                    var erro = respostaFinanceiroCobranca.Item as Erro;

                    if (erro != null)
                        Mensagens.Add(new Exception(erro.DescricaoCompleta()), (HttpStatusCode)422, null);

                    return false;
                }

                // Fully qualified because the Financeiro namespace imported above also has a
                // RespostaFinanceiro. If Item is of another type, this is null while the method
                // still returns true.
                respostaFinanceiro = respostaFinanceiroCobranca.Item as Pelnerex.Dratarel.Integracao.ViewModels.Integracao.Empresa.RespostaFinanceiro;

                return true;
            }
            catch (Exception exception)
            {
                Mensagens.Add(new Exception("Erro na serialização do XML: " + exception.Message), (HttpStatusCode)422, null);
                return false;
            }
        }

        /// <summary>
        /// On success, xml holds the whole reply serialized with its declaration. On some failures
        /// it holds the exception text instead, so xml must be read together with the return value.
        /// </summary>
        public bool SolicitacaoDemonstrativoCobranca(Convenio convenio, string codigoContratante, string numeroTitulo, out string xml)
        {
            // Empty is the value callers see on the Nenhum path and on failures that do not set
            // it.
            xml = string.Empty;

            switch (convenio.SistemaIntegracao)
            {
                // Nenhum breaks out to the final return false, adding no message.
                case SistemaIntegracao.Nenhum:
                    break;
                case SistemaIntegracao.Dratarel:
                    try
                    {
                        var solicitacaoDemonstrativoCobranca = new SolicitacaoDemonstrativoCobranca
                        {
                            Cabecalho = new Cabecalho
                            {
                                DataTransacao = DateTime.Now.ToString(CultureInfo.CurrentCulture),
                                NomeOperadora = convenio.Nome,
                                NomeSistema = "AnMed",
                                RegistroANS = convenio.RegistroAns
                            },
                            CodigoContratante = codigoContratante,
                            NumeroTitulo = numeroTitulo
                        };

                        var urlIntegracao = convenio.RetornaUrlIntegracaoEmpresa();

                        // A transport failure is reported with 500, while an Erro reply below uses
                        // 422.
                        if (!_servicoSoap.SoapRequest(urlIntegracao, null, body: solicitacaoDemonstrativoCobranca.ToXmlOmitXmlDeclaration(), contentType: ContentType.TextXml, certificado: null, soapAction: "SolicitacaoDemonstrativoCobranca", xmlnSoap: "http://www.w3.org/2003/05/soap-envelope", encoding: null, timeOut: 100 * 1000))
                        {
                            Mensagens.Add(new Exception(_servicoSoap.Mensagens.ToStringList()), HttpStatusCode.InternalServerError, null);
                            return false;
                        }

                        var respostaDemonstrativoCobranca = _servicoSoap.ResponseContentBody.XmlToObject<RespostaDemonstrativoCobranca>();

                        //Se ocorrer erro no momento da consulta.
                        if (respostaDemonstrativoCobranca.Item.GetType() == typeof(Erro))
                        {
                            var erro = respostaDemonstrativoCobranca.Item as Erro;

                            if (erro != null)
                                Mensagens.Add(new Exception(erro.DescricaoCompleta()), (HttpStatusCode)422, null);

                            return false;
                        }

                        // The reply is re-serialized in full, Item included, not only its content.
                        xml = respostaDemonstrativoCobranca.ToXmlString();
                        return true;
                    }
                    catch (System.Web.Services.Protocols.SoapException exception)
                    {
                        // Only this catch also adds a message to Mensagens. The two catches below
                        // put the text only into xml.
                        Mensagens.Add(new Exception(exception.Message), HttpStatusCode.InternalServerError, null);
                        xml = exception.Message;
                        return false;
                    }
                    catch (WebException exception)
                    {
                        // No Mensagens entry is made here, so the error text reaches the caller
                        // only through xml.
                        xml = exception.Message;
                        return false;
                    }
                    catch (Exception exception)
                    {
                        xml = exception.Message;
                        return false;
                    }
                // Any integration value other than Nenhum and Dratarel returns false without a
                // message.
                default:
                    return false;
            }
            
            // Reached only from the Nenhum case.
            return false;
        }

        /// <summary>
        /// The result is typed as object: it holds the Beneficiarios from the reply, or null when
        /// SistemaIntegracao is not Dratarel or the call fails.
        /// </summary>
        public object PesquisaBeneficiario(TipoPesquisaBeneficiario tipoPesquisaBeneficiario, string filtro, Convenio convenio)
        {
            switch (convenio.SistemaIntegracao)
            {
                case SistemaIntegracao.Nenhum:
                    break;
                case SistemaIntegracao.Dratarel:
                    try
                    {
                        // Only the field matching tipoPesquisaBeneficiario carries filtro, and the
                        // other two are sent as string.Empty. A Cpf search fills just
                        // CpfBeneficiario, card and CPF values pass through RemoveMascara, and a
                        // name is sent as typed.
                        var solicitacaoPesquisaBeneficiario = new SolicitacaoPesquisaBeneficiario
                        {
                            Cabecalho = new Cabecalho
                            {
                                DataTransacao = DateTime.Now.ToString(CultureInfo.CurrentCulture),
                                NomeOperadora = convenio.Nome,
                                NomeSistema = "AnMed",
                                RegistroANS = convenio.RegistroAns
                            },
                            FiltroPesquisa = new FiltroPesquisa()
                            {
                                NumeroCartaoBeneficiario = tipoPesquisaBeneficiario == TipoPesquisaBeneficiario.NumeroCartao? filtro.RemoveMascara():string.Empty,
                                CpfBeneficiario = tipoPesquisaBeneficiario == TipoPesquisaBeneficiario.Cpf ? filtro.RemoveMascara() : string.Empty,
                                Nome = tipoPesquisaBeneficiario == TipoPesquisaBeneficiario.Nome ? filtro : string.Empty,
                            }
                        };

                        // Searches go to the beneficiário URL with the "SolicitacaoPesquisa"
                        // action.
                        var urlIntegracao = convenio.RetornaUrlIntegracaoBeneficiario();

                        if (!_servicoSoap.SoapRequest(urlIntegracao, null, body: solicitacaoPesquisaBeneficiario.ToXmlOmitXmlDeclaration(), contentType: ContentType.TextXml, certificado: null, soapAction: "SolicitacaoPesquisa", xmlnSoap: "http://www.w3.org/2003/05/soap-envelope", encoding: null, timeOut: 100 * 1000))
                        {
                            Mensagens.Add(new Exception(_servicoSoap.Mensagens.ToStringList()), HttpStatusCode.InternalServerError, null);
                            return null;
                        }

                        // No Erro check is made here; the Beneficiarios are returned as
                        // deserialized.
                        return _servicoSoap.ResponseContentBody.XmlToObject<RespostaPesquisaBeneficiario>().Beneficiarios;
                    }
                    catch (System.Web.Services.Protocols.SoapException exception)
                    {
                        Mensagens.Add(new Exception(exception.Message), HttpStatusCode.InternalServerError, null);
                    }
                    catch (WebException exception)
                    {
                        Mensagens.Add(new Exception(exception.Message), HttpStatusCode.InternalServerError, null);
                    }
                    catch (Exception exception)
                    {
                        Mensagens.Add(new Exception(exception.Message), HttpStatusCode.InternalServerError, null);
                    }
                    // Every catch above falls through to here, so failures return null after their
                    // message.
                    break;
            }

            return null;
        }

        /// <summary>
        /// Returns the operator's Sucesso flag. Nenhum, and any value other than Dratarel, return
        /// false without a message.
        /// </summary>
        public bool SolicitacaoCancelamentoPlano(Convenio convenio, CancelamentoPlano cancelamentoPlano)
        {

            switch (convenio.SistemaIntegracao)
            {
                case SistemaIntegracao.Nenhum:
                    return false;
                case SistemaIntegracao.Dratarel:
                    try
                    {
                        // cancelamentoPlano is sent as received, wrapped with the convênio header.
                        var solicitacaoCancelamentoPlano = new SolicitacaoCancelamentoPlano
                        {
                            Cabecalho = new Cabecalho
                            {
                                DataTransacao = DateTime.Now.ToString(CultureInfo.CurrentCulture),
                                NomeOperadora = convenio.Nome,
                                NomeSistema = "AnMed",
                                RegistroANS = convenio.RegistroAns
                            },
                            CancelamentoPlano = cancelamentoPlano
                        };

                        var urlIntegracao = convenio.RetornaUrlIntegracaoBeneficiario();

                        if (!_servicoSoap.SoapRequest(urlIntegracao, null, body: solicitacaoCancelamentoPlano.ToXmlOmitXmlDeclaration(), contentType: ContentType.TextXml, certificado: null, soapAction: "SolicitacaoCancelamentoPlano", xmlnSoap: "http://www.w3.org/2003/05/soap-envelope", encoding: null, timeOut: 100 * 1000))
                        {
                            Mensagens.Add(new Exception(_servicoSoap.Mensagens.ToStringList()), HttpStatusCode.InternalServerError, null);
                            return false;
                        }
                        // A reply that deserializes is trusted as is: its Sucesso is the result,
                        // with no Erro check.
                        return _servicoSoap.ResponseContentBody.XmlToObject<RespostaCancelamentoPlano>().Sucesso;
                    }
                    catch (System.Web.Services.Protocols.SoapException exception)
                    {
                        Mensagens.Add(new Exception(exception.Message), HttpStatusCode.InternalServerError, null);
                        return false;
                    }
                    catch (WebException exception)
                    {
                        Mensagens.Add(new Exception(exception.Message), HttpStatusCode.InternalServerError, null);
                        return false;
                    }
                    catch (Exception exception)
                    {
                        Mensagens.Add(new Exception(exception.Message), HttpStatusCode.InternalServerError, null);
                        return false;
                    }
            }

            // Reached only for integration values other than Nenhum and Dratarel.
            return false;
        }

        /// <summary>
        /// The year goes out as its decimal text. respostaQuitacaoDebito is null on every false
        /// path and holds the deserialized reply on true.
        /// </summary>
        public bool ConsultaQuitacaoDebito(Convenio convenio, string numeroCartao, int ano, out RespostaQuitacaoDebito respostaQuitacaoDebito)
        {
            respostaQuitacaoDebito = null;
            switch (convenio.SistemaIntegracao)
            {
                case SistemaIntegracao.Nenhum:
                    // Unlike most of the other switch methods, Nenhum here is reported to the
                    // caller, not silently skipped.
                    Mensagens.Add(new Exception("Convênio sem integração!"), HttpStatusCode.InternalServerError, null);
                    return false;
                case SistemaIntegracao.Dratarel:
                    try
                    {
                        var solicitacaoQuitacaoDebito = new SolicitacaoQuitacaoDebito
                        {
                            Cabecalho = new Cabecalho
                            {
                                DataTransacao = DateTime.Now.ToString(CultureInfo.CurrentCulture),
                                NomeOperadora = convenio.Nome,
                                NomeSistema = "AnMed",
                                RegistroANS = convenio.RegistroAns
                            },
                            NumeroCartao = numeroCartao,
                            Ano = ano.ToString()
                        };

                        var urlIntegracao = convenio.RetornaUrlIntegracaoBeneficiario();

                        // numeroCartao is sent as given, without RemoveMascara.
                        if (!_servicoSoap.SoapRequest(urlIntegracao, null, body: solicitacaoQuitacaoDebito.ToXmlOmitXmlDeclaration(), contentType: ContentType.TextXml, certificado: null, soapAction: "SolicitacaoQuitacaoDebito", xmlnSoap: "http://www.w3.org/2003/05/soap-envelope", encoding: null, timeOut: 100 * 1000))
                        {
                            Mensagens.Add(new Exception(_servicoSoap.Mensagens.ToStringList()), HttpStatusCode.InternalServerError, null);
                            return false;
                        }
                        // Returns true whenever the reply deserializes, without checking it for an
                        // error content.
                        respostaQuitacaoDebito = _servicoSoap.ResponseContentBody.XmlToObject<RespostaQuitacaoDebito>();
                        return true;
                    }
                    catch (System.Web.Services.Protocols.SoapException exception)
                    {
                        Mensagens.Add(new Exception(exception.Message), HttpStatusCode.InternalServerError, null);
                        return false;
                    }
                    catch (WebException exception)
                    {
                        Mensagens.Add(new Exception(exception.Message), HttpStatusCode.InternalServerError, null);
                        return false;
                    }
                    catch (Exception exception)
                    {
                        Mensagens.Add(new Exception(exception.Message), HttpStatusCode.InternalServerError, null);
                        return false;
                    }
            }

            // Values other than Nenhum and Dratarel reach here without a message.
            return false;
        }

        /// <summary>
        /// Lists the procedures for numeroCartao that have no execution, as reported by the
        /// operator, and returns true only when the call and deserialization succeed.
        /// </summary>
        public bool ConsultaProcedimentosSemExecucao(Convenio convenio, string numeroCartao, out RespostaProcedimentoSemExecucao respostaProcedimentoSemExecucao)
        {
            // Starts as an empty object rather than null, so on every false path the caller still
            // gets a non-null instance.
            respostaProcedimentoSemExecucao = new RespostaProcedimentoSemExecucao();
            
            switch (convenio.SistemaIntegracao)
            {
                // As in ConsultaQuitacaoDebito, Nenhum adds the "no integration" message before
                // returning false.
                case SistemaIntegracao.Nenhum:
                    Mensagens.Add(new Exception("Convênio sem integração!"), HttpStatusCode.InternalServerError, null);
                    return false;
                case SistemaIntegracao.Dratarel:
                    try
                    {
                        var solicitacaoProcedimentoSemExecucao = new SolicitacaoProcedimentoSemExecucao
                        {
                            Cabecalho = new Cabecalho
                            {
                                DataTransacao = DateTime.Now.ToString(CultureInfo.CurrentCulture),
                                NomeOperadora = convenio.Nome,
                                NomeSistema = "AnMed",
                                RegistroANS = convenio.RegistroAns
                            },
                            NumeroCartao = numeroCartao
                        };

                        var urlIntegracao = convenio.RetornaUrlIntegracaoBeneficiario();

                        // Goes to the beneficiário URL with the
                        // "SolicitacaoProcedimentoSemExecucao" action.
                        if (!_servicoSoap.SoapRequest(urlIntegracao, null, body: solicitacaoProcedimentoSemExecucao.ToXmlOmitXmlDeclaration(), contentType: ContentType.TextXml, certificado: null, soapAction: "SolicitacaoProcedimentoSemExecucao", xmlnSoap: "http://www.w3.org/2003/05/soap-envelope", encoding: null, timeOut: 100 * 1000))
                        {
                            Mensagens.Add(new Exception(_servicoSoap.Mensagens.ToStringList()), HttpStatusCode.InternalServerError, null);
                            return false;
                        }
                        // Replaces the empty instance with the deserialized reply. No Erro check
                        // is made.
                        respostaProcedimentoSemExecucao = _servicoSoap.ResponseContentBody.XmlToObject<RespostaProcedimentoSemExecucao>();
                        return true;
                    }
                    catch (System.Web.Services.Protocols.SoapException exception)
                    {
                        Mensagens.Add(new Exception(exception.Message), HttpStatusCode.InternalServerError, null);
                        return false;
                    }
                    catch (WebException exception)
                    {
                        Mensagens.Add(new Exception(exception.Message), HttpStatusCode.InternalServerError, null);
                        return false;
                    }
                    catch (Exception exception)
                    {
                        Mensagens.Add(new Exception(exception.Message), HttpStatusCode.InternalServerError, null);
                        return false;
                    }
            }

            // Values other than Nenhum and Dratarel return false here, still holding the empty
            // instance and adding no message.
            return false;
        }
    }
}
