/*
 * Validates a TISS 4.1.0 lot-of-guides XML and then reads the operator's receipt protocol back
 * against it. ValidaXmlLoteGuia accepts either a bare loteGuiasWS or a full mensagemTISS envelope,
 * checks each guide of the supported kinds, records each accepted guide in GuiasLoteVm and returns
 * the lot re-serialized as loteGuiasWS. ValidaXmlProtocoloRecebimentoWs is meant to run afterwards
 * on the same instance, because it matches returned guides to GuiasLoteVm by provider guide
 * number. Errors surface as false plus text in Mensagens.
 */
using Pelnerex.Ans.Tiss.Dominio.Entidades.TissV40100;
using Pelnerex.Ans.Tiss.Dominio.ViewModels;
using Fenbetec.Dominio.Extensoes;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Pelnerex.Ans.Tiss.Dominio.Servicos
{
    /// <summary>
    /// Servico TISS 4.1.0
    /// </summary>
    public class ServicoTiss40100
    {
        /// <summary>
        /// Grows across calls and is not cleared by this class, so messages from the lot validation
        /// and from the protocol reading share one list.
        /// </summary>
        public IList<string> Mensagens { get; set; }
        public string NumeroLote { get; set; }
        /// <summary>
        /// Filled only by ValidaDados, with one entry per guide that passed, in lot order. The
        /// protocol reading then updates these entries in place.
        /// </summary>
        public List<GuiaLoteVm> GuiasLoteVm { get; set; }
        public string NumeroProtocolo { get; set; }

        public ServicoTiss40100()
        {
            Mensagens = new List<string>();
            GuiasLoteVm = new List<GuiaLoteVm>();
        }

        /// <summary>
        /// Validar o xml do lote de guias
        /// </summary>
        public bool ValidaXmlLoteGuia(string xml, out string loteGuiasWsXml)
        {
            // Stays null on every failure path, so the output is only meaningful when the method
            // returns true.
            loteGuiasWsXml = null;


            loteGuiasWS loteGuiasWs;

            try
            {
                loteGuiasWs = xml.XmlToObject<loteGuiasWS>();
            }
            catch (Exception)
            {
                // This is the fallback for a full message envelope. It must be an ENVIO_LOTE_GUIAS
                // transaction whose body unwraps to prestadorOperadora and then to ctm_guiaLote.
                // The pieces are then reassembled into a loteGuiasWS with the envelope's header,
                // signature and epilogue hash.
                try
                {
                    var mensagemTiss = xml.XmlToObject<mensagemTISS>();

                    if (mensagemTiss.cabecalho.identificacaoTransacao.tipoTransacao !=
                        dm_tipoTransacao.ENVIO_LOTE_GUIAS)
                    {
                        Mensagens.Add(string.Format("O Xml deve ser da transação ENVIO_LOTE_GUIAS e não: {0}",
                            mensagemTiss.cabecalho.identificacaoTransacao.tipoTransacao));
                        return false;
                    }

                    if (!mensagemTiss.Item.TryParseTo(out prestadorOperadora prestadorOperadora))
                    {
                        Mensagens.Add("Não foi possível converter para 'prestadorOperadora'");
                        return false;
                    }

                    if (!prestadorOperadora.Item.TryParseTo(out ctm_guiaLote guiaLote))
                    {
                        Mensagens.Add("Não foi possível converter para 'ctm_guiaLote'");
                        return false;
                    }

                    loteGuiasWs = new loteGuiasWS
                    {
                        cabecalho = mensagemTiss.cabecalho,
                        Signature = CopiaAssinatura(mensagemTiss.Signature),
                        loteGuias = guiaLote,
                        hash = mensagemTiss.epilogo.hash
                    };
                }
                catch (Exception e)
                {
                    Mensagens.Add("XML inválido! " + e.Message);
                    return false;
                }
            }

           

            if (string.IsNullOrWhiteSpace(loteGuiasWs.loteGuias.numeroLote))
            {
                Mensagens.Add("Nº do lote é obrigatório!");
                return false;
            }

            // Set before the guide checks, so it holds the lot number even when a later check
            // fails.
            NumeroLote = loteGuiasWs.loteGuias.numeroLote;
            if (!(loteGuiasWs.loteGuias.guiasTISS as object).TryParseTo(out ctm_guiaLoteGuiasTISS guiasTISS))
            {
                Mensagens.Add("Não foi possível converter para 'ct_guiasGuiaFaturamento'");
                return false;
            }

            if (guiasTISS.Items == null || guiasTISS.Items.Length == 0)
            {
                Mensagens.Add("Não foi encontrado nenhuma guia de faturamento");
                return false;
            }
           
            // The first item's type picks the guide kind for the whole lot. Every branch feeds
            // ValidaDados and stops at the first guide that fails, leaving the guides already
            // accepted in GuiasLoteVm.
            if (guiasTISS.Items[0].GetType() == typeof(ctm_consultaGuia))
            {
                var guias = guiasTISS.Items.ParseArray<ctm_consultaGuia>();

                foreach (var guia in guias)
                {
                    if (!ValidaDados(guia.numeroGuiaOperadora, guia.cabecalhoConsulta.numeroGuiaPrestador,
                        guia.dadosBeneficiario))
                    {
                        return false;
                    }
                }
            }
            else if (guiasTISS.Items[0].GetType() == typeof(ctm_spsadtGuia))
            {
                var guias = guiasTISS.Items.ParseArray<ctm_spsadtGuia>();

                foreach (var guia in guias)
                {
                    // An SP/SADT guide may lack dadosAutorizacao. In that case the
                    // null-conditional passes a null operator number, which ValidaDados accepts.
                    if (!ValidaDados(guia.dadosAutorizacao?.numeroGuiaOperadora, guia.cabecalhoGuia.numeroGuiaPrestador,
                        guia.dadosBeneficiario))
                    {
                        return false;
                    }
                }
            }
            else if (guiasTISS.Items[0].GetType() == typeof(ctm_internacaoResumoGuia))
            {
                var guias = guiasTISS.Items.ParseArray<ctm_internacaoResumoGuia>();

                foreach (var guia in guias)
                {
                    if (!ValidaDados(guia.dadosAutorizacao?.numeroGuiaOperadora,
                        guia.cabecalhoGuia.numeroGuiaPrestador, guia.dadosBeneficiario))
                    {
                        return false;
                    }
                }
            }
            else if (guiasTISS.Items[0].GetType() == typeof(ctm_honorarioIndividualGuia))
            {
                var guias = guiasTISS.Items.ParseArray<ctm_honorarioIndividualGuia>();

                foreach (var guia in guias)
                {
                    // Only the card number is carried into a ct_beneficiarioDados, so that the
                    // shared ValidaDados can check it.
                    var dadosBeneficiario = new ct_beneficiarioDados
                    {
                        numeroCarteira = guia.beneficiario.numeroCarteira
                    };

                    if (!ValidaDados(guia.numeroGuiaOperadora, guia.cabecalhoGuia.numeroGuiaPrestador, dadosBeneficiario))
                    {
                        return false;
                    }
                }
            }

            loteGuiasWsXml = loteGuiasWs.ToXmlOmitXmlDeclaration(true, true, true);

            return true;
        }

        /// <summary>
        /// Checks run in this order: the operator number is optional but must pass IsNumeric when
        /// present; the provider number is required and must not contain '*'; the beneficiary and
        /// the card number are required. The first failure adds one message and returns false. Only
        /// a guide that passes all checks is appended to GuiasLoteVm.
        /// </summary>
        private bool ValidaDados(string numeroGuiaOperadora, string numeroGuiaPrestador,
            ct_beneficiarioDados ctBeneficiario)
        {
            if (numeroGuiaOperadora != null && !numeroGuiaOperadora.IsNumeric())
            {
                Mensagens.Add("Nº Guia Operadora: " + numeroGuiaOperadora + " inválido!");
                return false;
            }

            if (string.IsNullOrWhiteSpace(numeroGuiaPrestador))
            {
                Mensagens.Add("Nº Guia Prestador é obrigatório!");
                return false;
            }

            if (numeroGuiaPrestador.Contains("*"))
            {
                Mensagens.Add("Nº Guia Prestador: " + numeroGuiaPrestador + "  com caracter inválido!");
                return false;
            }

            if (ctBeneficiario == null)
            {
                Mensagens.Add("Dados do Beneficiário são obrigatórios!");
                return false;
            }

            if (string.IsNullOrEmpty(ctBeneficiario.numeroCarteira))
            {
                Mensagens.Add("Nº Guia Prestador: " + numeroGuiaPrestador + " sem número cartão beneficiário");
                return false;
            }

            GuiasLoteVm.Add(new GuiaLoteVm
            {
                NumeroGuiaOperadora = numeroGuiaOperadora,
                NumeroGuiaPrestador = numeroGuiaPrestador,
                NumeroCartaoBeneficiario = ctBeneficiario.numeroCarteira
            });

            return true;
        }

        /// <summary>
        /// Validar o xml do protocolo de recebimento
        /// </summary>
        public bool ValidaXmlProtocoloRecebimentoWs(string protocoloRecebimentoWsXml)
        {
            protocoloRecebimentoWS protocoloRecebimentoWs;

            try
            {
                protocoloRecebimentoWs = protocoloRecebimentoWsXml.XmlToObject<protocoloRecebimentoWS>();
            }
            catch (Exception e)
            {
                Mensagens.Add("O arquivo XML de retorno está mal formado, " + e.Message);
                return false;
            }

            // A lot-level glosa means the whole lot was rejected. Its code, with any "Item" text
            // removed, and its description go to Mensagens, and true is returned because the
            // response itself was read.
            if (protocoloRecebimentoWs.recebimentoLote.Item.GetType() == typeof(ct_motivoGlosa))
            {
                var item = protocoloRecebimentoWs.recebimentoLote.Item as ct_motivoGlosa;
                Mensagens.Add(item?.codigoGlosa.ToString().Replace("Item", "") + " - " + item?.descricaoGlosa);  
                return true;
            }

            if (protocoloRecebimentoWs.recebimentoLote.Item.GetType() != typeof(ct_protocoloRecebimento))
            {
                Mensagens.Add("Não foi possível converter para 'ct_protocoloRecebimento'");
                return false;
            }

            var protocoloRecebimento = protocoloRecebimentoWs.recebimentoLote.Item as ct_protocoloRecebimento;
            var protocoloDetalhe = protocoloRecebimento?.detalheProtocolo;

            // Recorded before the glosa checks, so it is set even when the protocol carries a
            // rejection.
            NumeroProtocolo = protocoloDetalhe?.numeroProtocolo;

            // Only the first protocol-level reason is reported, and the method still returns true.
            if (protocoloDetalhe?.glosaProtocolo != null &&
                protocoloDetalhe.glosaProtocolo.motivosGlosa.Any())
            {
                var glosaProtocolo = protocoloDetalhe.glosaProtocolo.motivosGlosa.FirstOrDefault();
                Mensagens.Add(glosaProtocolo?.codigoGlosa.ToString().Replace("Item", "") + " - " +
                              glosaProtocolo?.descricaoGlosa);
                return true;
            }

            var dadosGuiasProtocoloItems = protocoloRecebimento?.detalheProtocolo?.dadosGuiasProtocolo?.Items;
            // When the guide list is missing, the null-conditional yields null, which fails this
            // type test and returns false.
            if (dadosGuiasProtocoloItems?[0].GetType() != typeof(ct_guiaDados))
            {
                Mensagens.Add("Não foi encontrado 'ct_guiaDados'");
                return false;
            }

            var guiaDados = dadosGuiasProtocoloItems.ParseArray<ct_guiaDados>();

            foreach (var guia in guiaDados)
            {
                // Returned guides are matched to the accepted guides by provider number. A guide
                // not in this instance's GuiasLoteVm is skipped, and when provider numbers repeat
                // only the first entry is updated.
                var guiaLoteVm =
                    GuiasLoteVm.FirstOrDefault(x => x.NumeroGuiaPrestador == guia.numeroGuiaPrestador);

                if (guiaLoteVm == null)
                {
                    continue;
                }

                // A guide with glosas gets one "code - description" line per reason. A guide
                // without glosas takes the operator guide number returned in the response.
                if (guia.glosaGuia != null && guia.glosaGuia.Any())
                {
                    foreach (var motivoGlosa in guia.glosaGuia)
                    {
                        guiaLoteVm.Glosas.Add(motivoGlosa?.codigoGlosa.ToString().Replace("Item", "") + " - " +
                                              motivoGlosa?.descricaoGlosa);
                    }
                }
                else
                {
                    guiaLoteVm.NumeroGuiaOperadora = guia.numeroGuiaOperadora;
                }
            }

            return true;
        }

        /// <summary>
        /// O envelope traz a assinatura como ds:SignatureType; o loteGuiasWS espera a subclasse Signature.
        /// </summary>
        private static Signature CopiaAssinatura(SignatureType assinatura)
        {
            // Null in gives null out; otherwise the five members are carried over into a new
            // Signature.
            return assinatura == null ? null : new Signature
            {
                SignedInfo = assinatura.SignedInfo,
                SignatureValue = assinatura.SignatureValue,
                KeyInfo = assinatura.KeyInfo,
                Object = assinatura.Object,
                Id = assinatura.Id
            };
        }
    }
}
