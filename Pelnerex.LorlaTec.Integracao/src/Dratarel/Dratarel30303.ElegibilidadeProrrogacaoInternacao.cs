/*
 * Builds TISS 3.03.03 SOAP requests for two operations, sends each one through the shared
 * _servicoSoap client, and maps the XML reply into a view model. PedidoElegibilidade checks a
 * beneficiary card and fills in either the refusal reasons or the card data from the receipt; it
 * reports transport and receipt failures in the caller's message list.
 * SolicitacaoProrrogacaoGuiaInternacao turns an inpatient guide into an extension request and
 * passes errors, glosas and per-service results through _servicoGlosa. Each method reads
 * _servicoSoap's response body and messages only after its own request has been sent.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using Pelnerex.LorlaTec.Dominio.Servicos;
using Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30303;
using Pelnerex.LorlaTec.Dominio.Entidades;
using Pelnerex.LorlaTec.Dominio.ObjetosValor;
using Pelnerex.LorlaTec.Dominio.ViewModels.Tiss;
using Pelnerex.LorlaTec.Integracao.ViewModels;
using Pelnerex.WebService.Dominio.ObjetosValor;
using Pelnerex.WebService.Dominio.Servicos;
using Fenbetec.Dominio.Extensoes;
using Fenbetec.Dominio.ViewModels;

namespace Pelnerex.LorlaTec.Integracao.Dratarel
{
    public partial class Dratarel30303
    {
        /// <summary>
        ///     Elegibildiade para utilizar em atendimento
        /// </summary>
        /// <param name="numeroCarteira"></param>
        /// <param name="sequencialTransacao"></param>
        /// <param name="contratadoConvenio"></param>
        public VerificaElegibilidadeVm PedidoElegibilidade(string numeroCarteira, string sequencialTransacao, ContratadoConvenio contratadoConvenio, List<Retorno> mensagens)
        {
            // The same instance is returned on every path, so a failed call still carries the
            // fields already set, such as XmlEnvio.
            VerificaElegibilidadeVm elegibilidadeVm = new VerificaElegibilidadeVm();

            // The provider's code at the operator appears in both the header and dadosPrestador.
            // The beneficiary name is sent empty, and the card validity is set to the current
            // time.
            var req = new pedidoElegibilidadeWS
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

            // The request is serialized before sending, so the outgoing XML is kept even when the
            // call fails.
            elegibilidadeVm.XmlEnvio = req.ToXmlString();


            // The endpoint comes from the operator's own configuration for version 3.03.03.
            var url = contratadoConvenio.Convenio.RetornaUrlTissVerificaElegibilidade(VersaoTiss.V30303);

            // A false result means the request failed. The body sent leaves out the XML
            // declaration, unlike the copy kept in XmlEnvio.
            if (!_servicoSoap.SoapRequest(url, default, req.ToXmlOmitXmlDeclaration(), ContentType.TextXml, default, string.Empty, _xmlnSoap))
            {
                // The error text combines the operator's name with the client's collected messages
                // and is recorded as status 500. Only XmlEnvio is filled at this point.
                mensagens.Add(new Exception("Erro na tentativa de integração com o convênio " + contratadoConvenio.Convenio.Nome + " - " + _servicoSoap.Mensagens.ToStringList()), System.Net.HttpStatusCode.InternalServerError);
                return elegibilidadeVm;
            }

            var res = _servicoSoap.ResponseContentBody.XmlToObject<respostaElegibilidadeWS>();
            elegibilidadeVm.XmlRetorno = _servicoSoap.ResponseContentBody;

            // The response Item is a choice between a glosa and a receipt. A glosa means the whole
            // request was refused, so only its reasons are returned and the card fields stay
            // empty.
            if (res.respostaElegibilidade.Item.GetType() == typeof(ct_motivoGlosa))
            {
                var motivoGlosa = res.respostaElegibilidade.Item as ct_motivoGlosa;
                elegibilidadeVm.MotivosNegativa = motivoGlosa.MotivoGlosaToString();
                return elegibilidadeVm;
            }

            // The as cast gives null for any Item type other than a receipt, and that case is
            // reported as a serialization error.
            var recibo = res.respostaElegibilidade.Item as ct_elegibilidadeRecibo;
            if (recibo == null)
            {
                mensagens.Add(new Exception("Erro na serialização do recibo de elegibilidade!"), HttpStatusCode.InternalServerError);
                return elegibilidadeVm;
            }

            elegibilidadeVm.NumeroCarteira = recibo.numeroCarteira;
            elegibilidadeVm.ValidadeCarteira = recibo.validadeCarteira;
            elegibilidadeVm.NomeBeneficiario = recibo.nomeBeneficiario;
            elegibilidadeVm.NumeroCns = recibo.numeroCNS;
            // A receipt can carry refusal reasons along with the card data, so both are copied.
            elegibilidadeVm.MotivosNegativa = recibo.motivosNegativa.MotivosGlosaToString();
            return elegibilidadeVm;
        }

        /// <summary>
        ///     Solicitação de prorrogação da guia de internação
        /// </summary>
        /// <param name="guiaInternacao"></param>
        public GuiaInternacaoVm SolicitacaoProrrogacaoGuiaInternacao(GuiaInternacao guiaInternacao)
        {
            // This instance is returned on every path, with only the fields reached before the
            // exit filled in.
            var guiaInternacaoVm = new GuiaInternacaoVm();

            // The header takes the transaction sequence from the guide and identifies the
            // requesting provider by its operator code and the operator's ANS registry.
            var reqPrincipal = new solicitacaoProcedimentoWS
            {
                cabecalho = Util.RetornaCabecalhoTransacao(dm_tipoTransacao.SOLICITACAO_PROCEDIMENTOS, guiaInternacao.SequencialTransacao, guiaInternacao.ContratadoConvenioSolicitante.CodigoNaOperadora,
                    guiaInternacao.ContratadoConvenioSolicitante.Convenio.RegistroAns)
            };

            // nrGuiaReferenciada ties this extension to the original inpatient guide.
            var solicitacaoGuiaAdicional = new ctm_prorrogacaoSolicitacaoGuia
            {
                registroANS = guiaInternacao.ContratadoConvenioSolicitante.Convenio.RegistroAns,
                numeroGuiaPrestador = guiaInternacao.NumeroGuiaPrestador,
                nrGuiaReferenciada = guiaInternacao.NumeroGuiaReferenciada
            };

            solicitacaoGuiaAdicional.dadosBeneficiario = new ctm_prorrogacaoSolicitacaoGuiaDadosBeneficiario
            {
                numeroCarteira = guiaInternacao.BeneficiarioConvenio.NumeroCartao,
                nomeBeneficiario = guiaInternacao.BeneficiarioConvenio.Beneficiario.Nome
            };

            solicitacaoGuiaAdicional.dadosContratadoSolicitante = new ct_contratadoDados
            {
                Item = guiaInternacao.ContratadoConvenioSolicitante.CodigoNaOperadora,
                ItemElementName = ItemChoiceType1.codigoPrestadorNaOperadora,
                nomeContratado = guiaInternacao.ContratadoConvenioSolicitante.Contratado.Nome
            };

            // The council, state and CBO numeric codes are converted to TISS enum values through
            // the IntToEnum extensions.
            solicitacaoGuiaAdicional.dadosProfissionalSolicitante = new ct_contratadoProfissionalDados
            {
                nomeProfissional = guiaInternacao.ProfissionalSolicitante.Nome,
                conselhoProfissional = guiaInternacao.ProfissionalSolicitante.ConselhoProfissional.Codigo.IntToEnumConselhoProfissional(),
                numeroConselhoProfissional = guiaInternacao.ProfissionalSolicitante.NumeroConselhoProfissional,
                UF = guiaInternacao.ProfissionalSolicitante.UfConselho.Codigo.IntToEnumUf(),
                CBOS = guiaInternacao.CboProfissionalSolicitante.Codigo.IntToEnumCbo()
            };

            solicitacaoGuiaAdicional.dadosInternacao = new ctm_prorrogacaoSolicitacaoGuiaDadosInternacao()
            {
                qtDiariasAdicionais = guiaInternacao.QuantidadeDiariaSolicitada.ToString(),
                indicacaoClinica = guiaInternacao.IndicacaoClinica,
            };

            // Each procedure in the guide becomes one additional-procedure entry, and an empty
            // list gives an empty array. Quantities are formatted with the invariant culture so
            // the text does not depend on the server's culture.
            solicitacaoGuiaAdicional.procedimentosAdicionais = guiaInternacao.Procedimentos.Select(x => new ctm_prorrogacaoSolicitacaoGuiaProcedimentosAdicionais
            {
                procedimento = new ct_procedimentoDados()
                {
                    codigoTabela = x.Procedimento.TabelaProcedimento.Codigo.IntToEnumTabela(),
                    descricaoProcedimento = x.Procedimento.Descricao,
                    codigoProcedimento = x.Procedimento.Codigo
                },
                quantidadeSolicitada = x.QuantidadeSolicitada.ToString(CultureInfo.InvariantCulture)
            }).ToArray();

            solicitacaoGuiaAdicional.observacao = guiaInternacao.Observacao;
            solicitacaoGuiaAdicional.dataSolicitacao = guiaInternacao.DataSolicitacao;

            // The extension request is placed in the Item choice of the generic procedure
            // solicitation.
            reqPrincipal.solicitacaoProcedimento = new ct_solicitacaoProcedimento
            {
                Item = solicitacaoGuiaAdicional
            };


            var url = guiaInternacao.ContratadoConvenioSolicitante.Convenio.RetornaUrlTissSolicitacaoProcedimento(VersaoTiss.V30303);
            // The XML is stored before sending so it is available even if the call fails.
            guiaInternacaoVm.XmlEnvio = reqPrincipal.ToXmlString();

            // Success is judged below from the client's message list, not from this call's return
            // value.
            _servicoSoap.SoapRequest(url, default, reqPrincipal.ToXmlOmitXmlDeclaration(), ContentType.TextXml, default, string.Empty, _xmlnSoap);

            if (_servicoSoap.Mensagens.Any())
            {
                // A transport failure has no glosa code, so only the message text is passed to the
                // glosa service.
                guiaInternacaoVm.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(default, _servicoSoap.Mensagens.ToStringList());
                return guiaInternacaoVm;
            }

            var res = _servicoSoap.ResponseContentBody.XmlToObject<autorizacaoProcedimentoWS>();
            guiaInternacaoVm.XmlRetorno = _servicoSoap.ResponseContentBody;

            // Splits the reply into either a glosa or an authorization; the glosa check below
            // decides which one is used.
            res.GetDadosProrrogacao(out var glosa, out var autorizacao);

            if (glosa != null)
            {
                // The glosa code arrives as text and is converted to int before the status lookup.
                guiaInternacaoVm.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(glosa.codigoGlosa.ToInt(), glosa.descricaoGlosa);
                return guiaInternacaoVm;
            }

            // The status text is cast directly to the enum, so "1" becomes the member whose value
            // is 1.
            guiaInternacaoVm.StatusSolicitacao = (StatusSolicitacao)autorizacao.autorizacaoDosServicos.statusSolicitacao.ToInt();

            guiaInternacaoVm.NumeroGuiaOperadora = autorizacao.autorizacaoDosServicos.dadosAutorizacao.numeroGuiaOperadora;
            guiaInternacaoVm.DataAutorizacao = autorizacao.autorizacaoDosServicos.dadosAutorizacao.dataAutorizacao;
            guiaInternacaoVm.DataValidade = autorizacao.autorizacaoDosServicos.dadosAutorizacao.dataValidadeSenha;

            // If there are guide-level refusal reasons, only the first is turned into the status,
            // and no services are listed.
            if (autorizacao.autorizacaoDosServicos.motivosNegativa != null)
            {
                guiaInternacaoVm.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(autorizacao.autorizacaoDosServicos.motivosNegativa.FirstOrDefault()?.codigoGlosa.ToInt(),
                    autorizacao.autorizacaoDosServicos.motivosNegativa.FirstOrDefault()?.descricaoGlosa);
                return guiaInternacaoVm;
            }

            // Each service the operator returns is added, including refused ones; a service with
            // its own refusal reasons keeps the first of them as its status.
            foreach (var x in autorizacao.autorizacaoDosServicos.servicosAutorizados)
            {
                var servico = new ServicoAutorizadoVm
                {
                    CodigoTabela = x.procedimento.codigoTabela.ToInt(),
                    CodigoProcedimento = x.procedimento.codigoProcedimento,
                    QuantidadeAutorizada = x.quantidadeAutorizada
                };

                if (x.motivosNegativa != null)
                    servico.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(x.motivosNegativa.FirstOrDefault()?.codigoGlosa.ToInt(), x.motivosNegativa.FirstOrDefault()?.descricaoGlosa);

                guiaInternacaoVm.ServicosAutorizadosVm.Add(servico);
            }

            return guiaInternacaoVm;
        }
    }
}
