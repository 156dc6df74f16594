/*
 * Checks an incoming TISS 3.5.0 batch of billing forms and later reads the insurer's receipt for
 * that batch. ValidaXmlLoteGuia accepts either the web-service envelope or the full message form,
 * checks the batch number and each form, and records one GuiaLoteVm per accepted form.
 * ValidaXmlProtocoloRecebimentoWs then matches the receipt's forms to those records by provider
 * form number, so both calls must run in that order on the same instance. Errors are reported
 * through the return value plus text appended to Mensagens, and the state in the instance
 * properties persists between calls.
 */
using Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30500;
using Pelnerex.Ans.Tiss.Dominio.ViewModels;
using Fenbetec.Dominio.Extensoes;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Pelnerex.Ans.Tiss.Dominio.Servicos
{
    /// <summary>
    /// Servico TISS 3.5.0
    /// </summary>
    public class ServicoTiss30500
    {
        /// <summary>
        /// Grows across calls and is never cleared here; each failing check adds exactly one entry
        /// before returning false.
        /// </summary>
        public IList<string> Mensagens { get; set; }
        public string NumeroLote { get; set; }
        /// <summary>
        /// Filled by ValidaDados and read back by the receipt method; nothing resets it, so
        /// validating a second batch on the same instance appends to the first.
        /// </summary>
        public List<GuiaLoteVm> GuiasLoteVm { get; set; }
        /// <summary>
        /// Taken from the receipt detail and can stay null when the receipt has no detail.
        /// </summary>
        public string NumeroProtocolo { get; set; }

        public ServicoTiss30500()
        {
            Mensagens = new List<string>();
            GuiasLoteVm = new List<GuiaLoteVm>();
        }

        /// <summary>
        /// Validar o xml do lote de guias
        /// </summary>
        public bool ValidaXmlLoteGuia(string xml, out string loteGuiasWsXml)
        {
            // Cleared first so every false return leaves the out value null.
            loteGuiasWsXml = null;


            loteGuiasWS loteGuiasWs;

            try
            {
                // Any exception here is swallowed and only the message-form attempt's error can
                // reach Mensagens.
                loteGuiasWs = xml.XmlToObject<loteGuiasWS>();
            }
            catch (Exception)
            {
                try
                {
                    // A body of another kind fails one of the two TryParseTo steps below rather
                    // than throwing.
                    var mensagemTiss = xml.XmlToObject<mensagemTISS>();

                    // Same flow as the 4.1.0 service, with the 3.5.0 schema types.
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

                    // Any null in the header path or epilogue throws inside this try and is
                    // reported as invalid XML.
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

           

            // A value made only of spaces counts as missing.
            if (string.IsNullOrWhiteSpace(loteGuiasWs.loteGuias.numeroLote))
            {
                Mensagens.Add("Nº do lote é obrigatório!");
                return false;
            }

            NumeroLote = loteGuiasWs.loteGuias.numeroLote;
            // Cast to object so the TryParseTo extension can be applied to the batch's forms
            // element.
            if (!(loteGuiasWs.loteGuias.guiasTISS as object).TryParseTo(out ctm_guiaLoteGuiasTISS guiasTISS))
            {
                Mensagens.Add("Não foi possível converter para 'ct_guiasGuiaFaturamento'");
                return false;
            }

            // An empty or absent forms list fails, even though the batch number was already
            // stored.
            if (guiasTISS.Items == null || guiasTISS.Items.Length == 0)
            {
                Mensagens.Add("Não foi encontrado nenhuma guia de faturamento");
                return false;
            }
           
            // The form type is taken from the first item only; a type not listed here skips
            // per-form checks and still passes.
            if (guiasTISS.Items[0].GetType() == typeof(ctm_consultaGuia))
            {
                var guias = guiasTISS.Items.ParseArray<ctm_consultaGuia>();

                // Stops at the first invalid form; forms checked before it stay in GuiasLoteVm.
                foreach (var guia in guias)
                {
                    // Consultation forms carry the insurer number directly rather than inside
                    // authorisation data.
                    if (!ValidaDados(guia.numeroGuiaOperadora, guia.cabecalhoConsulta.numeroGuiaPrestador,
                        guia.dadosBeneficiario))
                    {
                        return false;
                    }
                }
            }
            else if (guiasTISS.Items[0].GetType() == typeof(ctm_spsadtGuia))
            {
                // ParseArray converts every item as this form type, based on the first item alone.
                var guias = guiasTISS.Items.ParseArray<ctm_spsadtGuia>();

                foreach (var guia in guias)
                {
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
                // These forms have a separate patient block, so a patient record is built for
                // ValidaDados.
                var guias = guiasTISS.Items.ParseArray<ctm_honorarioIndividualGuia>();

                foreach (var guia in guias)
                {
                    // The patient name is copied as well because this version's ValidaDados
                    // requires it.
                    var dadosBeneficiario = new ct_beneficiarioDados
                    {
                        numeroCarteira = guia.beneficiario.numeroCarteira,
                        nomeBeneficiario = guia.beneficiario.nomeBeneficiario
                    };

                    if (!ValidaDados(guia.numeroGuiaOperadora, guia.cabecalhoGuia.numeroGuiaPrestador, dadosBeneficiario))
                    {
                        return false;
                    }
                }
            }

            // The batch that passed is serialised again, so a full-message input comes back in
            // envelope form.
            loteGuiasWsXml = loteGuiasWs.ToXmlOmitXmlDeclaration(true, true, true);

            return true;
        }

        /// <summary>
        /// As in 4.1.0, but the patient name is also required and is checked before the card
        /// number.
        /// </summary>
        private bool ValidaDados(string numeroGuiaOperadora, string numeroGuiaPrestador,
            ct_beneficiarioDados ctBeneficiario)
        {
            // Null is allowed; only a present insurer number must be numeric.
            if (numeroGuiaOperadora != null && !numeroGuiaOperadora.IsNumeric())
            {
                // For example "12A" fails here while null skips this check.
                Mensagens.Add("Nº Guia Operadora: " + numeroGuiaOperadora + " inválido!");
                return false;
            }

            // Required and checked before the asterisk test so Contains never runs on null.
            if (string.IsNullOrWhiteSpace(numeroGuiaPrestador))
            {
                Mensagens.Add("Nº Guia Prestador é obrigatório!");
                return false;
            }

            if (numeroGuiaPrestador.Contains("*"))
            {
                // For example "123*4" is rejected.
                Mensagens.Add("Nº Guia Prestador: " + numeroGuiaPrestador + "  com caracter inválido!");
                return false;
            }

            if (ctBeneficiario == null)
            {
                Mensagens.Add("Dados do Beneficiário são obrigatórios!");
                return false;
            }

            // Unlike the provider number, a name of only spaces passes because this uses
            // IsNullOrEmpty.
            if (string.IsNullOrEmpty(ctBeneficiario.nomeBeneficiario))
            {
                Mensagens.Add("Nº Guia Prestador: " + numeroGuiaPrestador + " sem nome beneficiário");
                return false;
            }

            if (string.IsNullOrEmpty(ctBeneficiario.numeroCarteira))
            {
                Mensagens.Add("Nº Guia Prestador: " + numeroGuiaPrestador + " sem número cartão beneficiário");
                return false;
            }

            // Appended without a duplicate check, so a repeated provider number yields two records
            // and the receipt step updates only the first.
            GuiasLoteVm.Add(new GuiaLoteVm
            {
                NumeroGuiaOperadora = numeroGuiaOperadora,
                NumeroGuiaPrestador = numeroGuiaPrestador,
                NumeroCartaoBeneficiario = ctBeneficiario.numeroCarteira,
                NomeBeneficiario = ctBeneficiario.nomeBeneficiario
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
                // On failure NumeroProtocolo keeps its earlier value.
                protocoloRecebimentoWs = protocoloRecebimentoWsXml.XmlToObject<protocoloRecebimentoWS>();
            }
            catch (Exception e)
            {
                Mensagens.Add("O arquivo XML de retorno está mal formado, " + e.Message);
                return false;
            }

            // A bare rejection reason rejects the whole batch; it is reported but the method
            // returns true.
            if (protocoloRecebimentoWs.recebimentoLote.Item.GetType() == typeof(ct_motivoGlosa))
            {
                var item = protocoloRecebimentoWs.recebimentoLote.Item as ct_motivoGlosa;
                // The "Item" prefix the serializer adds to enum names starting with a digit is
                // removed.
                Mensagens.Add(item?.codigoGlosa.ToString().Replace("Item", "") + " - " + item?.descricaoGlosa);
                return true;
            }

            // Any receipt item that is neither a rejection reason nor a protocol stops here.
            if (protocoloRecebimentoWs.recebimentoLote.Item.GetType() != typeof(ct_protocoloRecebimento))
            {
                Mensagens.Add("Não foi possível converter para 'ct_protocoloRecebimento'");
                return false;
            }

            var protocoloRecebimento = protocoloRecebimentoWs.recebimentoLote.Item as ct_protocoloRecebimento;
            var protocoloDetalhe = protocoloRecebimento?.detalheProtocolo;

            // Stored before the rejection checks, so it is set even when the batch is rejected
            // below.
            NumeroProtocolo = protocoloDetalhe?.numeroProtocolo;

            // Only the first batch-level reason is reported, and per-form data is then not read.
            if (protocoloDetalhe?.glosaProtocolo != null &&
                protocoloDetalhe.glosaProtocolo.motivosGlosa.Any())
            {
                // Further batch-level reasons after the first are not added to Mensagens.
                var glosaProtocolo = protocoloDetalhe.glosaProtocolo.motivosGlosa.FirstOrDefault();
                Mensagens.Add(glosaProtocolo?.codigoGlosa.ToString().Replace("Item", "") + " - " +
                              glosaProtocolo?.descricaoGlosa);
                return true;
            }

            var dadosGuiasProtocoloItems = protocoloRecebimento?.detalheProtocolo?.dadosGuiasProtocolo?.Items;
            // A null items list makes the left side null, which differs from the type and so
            // fails.
            if (dadosGuiasProtocoloItems?[0].GetType() != typeof(ct_guiaDados))
            {
                Mensagens.Add("Não foi encontrado 'ct_guiaDados'");
                return false;
            }

            // Items are converted as the type of the first one.
            var guiaDados = dadosGuiasProtocoloItems.ParseArray<ct_guiaDados>();

            foreach (var guia in guiaDados)
            {
                // Matching is by provider form number only; with duplicates, the earliest record
                // wins.
                var guiaLoteVm =
                    GuiasLoteVm.FirstOrDefault(x => x.NumeroGuiaPrestador == guia.numeroGuiaPrestador);

                if (guiaLoteVm == null)
                {
                    continue;
                }

                if (guia.glosaGuia != null && guia.glosaGuia.Any())
                {
                    foreach (var motivoGlosa in guia.glosaGuia)
                    {
                        // Replace removes every "Item" in the enum name, so a member like
                        // "Item123" becomes "123"; a null reason still adds " - ".
                        guiaLoteVm.Glosas.Add(motivoGlosa?.codigoGlosa.ToString().Replace("Item", "") + " - " +
                                              motivoGlosa?.descricaoGlosa);
                    }
                }
                else
                {
                    // The insurer's number is taken over only for forms without rejection reasons.
                    guiaLoteVm.NumeroGuiaOperadora = guia.numeroGuiaOperadora;
                }
            }

            // True means the receipt was read, not that every form was accepted; callers read
            // Glosas per record.
            return true;
        }

        /// <summary>
        /// O envelope traz a assinatura como ds:SignatureType; o loteGuiasWS espera a subclasse Signature.
        /// </summary>
        private static Signature CopiaAssinatura(SignatureType assinatura)
        {
            // Null stays null so an unsigned message yields an unsigned envelope; the copied parts
            // are the same references, not copies.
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
