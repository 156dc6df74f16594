/*
 * Static factories that build typed TISS 3.05.00 request objects for the web service tests. Each
 * request gets its header from Cabecalho, so type, sequential and provider are set in one place.
 * RegrasTests names its reply files after transaction type, provider and sequential, so each test
 * passes its own sequential to keep files apart.
 */
using System;
using Pelnerex.Ans.Tiss.Domain.Model.Entities.V30500;

namespace Pelnerex.Ans.Tiss.WebService.Tests
{
    // Builds the TISS 3.05.00 requests the tests send: provider "123" (or the one given), guide "555", card "0012345".
    public static class Pedidos
    {
        /// <summary>
        /// The date and time come from the clock when the header is built. ItemElementName picks
        /// which XML element the choice Item is written as, here codigoPrestadorNaOperadora. The
        /// destination is fixed at "999999".
        /// </summary>
        public static cabecalhoTransacao Cabecalho(dm_tipoTransacao tipo, string sequencial, string prestador = "123")
        {
            return new cabecalhoTransacao
            {
                identificacaoTransacao = new cabecalhoTransacaoIdentificacaoTransacao
                {
                    tipoTransacao = tipo, sequencialTransacao = sequencial,
                    dataRegistroTransacao = DateTime.Today, horaRegistroTransacao = DateTime.Now
                },
                origem = new cabecalhoTransacaoOrigem
                {
                    Item = new cabecalhoTransacaoOrigemIdentificacaoPrestador { Item = prestador, ItemElementName = ItemChoiceType.codigoPrestadorNaOperadora }
                },
                destino = new cabecalhoTransacaoDestino { Item = "999999" },
                Padrao = dm_versao.Item30500
            };
        }

        /// <summary>
        /// The provider inside cancelaGuia is always "123", whatever the header uses, and a single
        /// guide, 555, is listed for cancellation.
        /// </summary>
        public static cancelaGuiaWS Cancelamento(string sequencial)
        {
            return new cancelaGuiaWS
            {
                cabecalho = Cabecalho(dm_tipoTransacao.CANCELA_GUIA, sequencial),
                cancelaGuia = new ct_guiaCancelamento
                {
                    dadosPrestador = new ct_contratadoDados { Item = "123", ItemElementName = ItemChoiceType1.codigoPrestadorNaOperadora, nomeContratado = "Clinica" },
                    guiasCancelamento = new[] { new ct_guiaCancelamentoGuiasCancelamento { numeroGuiaPrestador = "555" } }
                }
            };
        }

        /// <summary>
        /// guia is typed object because guiasTISS.Items accepts any guide type; null gives the
        /// default consultation guide. prestador reaches only the header, and the executing
        /// contractor stays "123". The default guide's provider, guide number, card, table and
        /// procedure code are the fields RegrasTests expects to find in the request line it checks.
        /// </summary>
        public static loteGuiasWS Lote(string sequencial, object guia = null, string prestador = "123")
        {
            return new loteGuiasWS
            {
                cabecalho = Cabecalho(dm_tipoTransacao.ENVIO_LOTE_GUIAS, sequencial, prestador),
                loteGuias = new ctm_guiaLote
                {
                    numeroLote = "1",
                    guiasTISS = new ctm_guiaLoteGuiasTISS
                    {
                        Items = new[]
                        {
                            guia ?? new ctm_consultaGuia
                            {
                                cabecalhoConsulta = new ct_guiaCabecalho { registroANS = "999999", numeroGuiaPrestador = "555" },
                                dadosBeneficiario = new ct_beneficiarioDados { numeroCarteira = "0012345" },
                                contratadoExecutante = new ctm_consultaGuiaContratadoExecutante { Item = "123", ItemElementName = ItemChoiceType1.codigoPrestadorNaOperadora, nomeContratado = "Clinica" },
                                dadosAtendimento = new ctm_consultaAtendimento
                                {
                                    dataAtendimento = DateTime.Today,
                                    procedimento = new ctm_consultaAtendimentoProcedimento { codigoTabela = dm_tabela.Item22, codigoProcedimento = "10101012" }
                                }
                            }
                        }
                    }
                }
            };
        }

        /// <summary>
        /// One SP/SADT request for guide 555, card 0012345, with one procedure.
        /// </summary>
        public static solicitacaoProcedimentoWS SolicitacaoSpSadt(string sequencial)
        {
            return new solicitacaoProcedimentoWS
            {
                cabecalho = Cabecalho(dm_tipoTransacao.SOLICITACAO_PROCEDIMENTOS, sequencial),
                solicitacaoProcedimento = new ct_solicitacaoProcedimento
                {
                    Item = new ctm_spsadtSolicitacaoGuia
                    {
                        cabecalhoSolicitacao = new ct_guiaCabecalho { registroANS = "999999", numeroGuiaPrestador = "555" },
                        dadosBeneficiario = new ct_beneficiarioDados { numeroCarteira = "0012345" },
                        procedimentosSolicitados = new[]
                        {
                            new ctm_spsadtSolicitacaoGuiaProcedimentosSolicitados
                            {
                                // Same table as the consultation guide; the quantity is written as
                                // the string "3".
                                procedimento = new ct_procedimentoDados { codigoTabela = dm_tabela.Item22, codigoProcedimento = "40301010" },
                                quantidadeSolicitada = "3"
                            }
                        }
                    }
                }
            };
        }
    }
}
