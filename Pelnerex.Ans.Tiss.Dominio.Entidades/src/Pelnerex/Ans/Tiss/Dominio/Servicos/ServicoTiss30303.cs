/*
 * Checks a TISS guide-batch XML, and later the receipt-protocol reply for that batch, using the
 * TissV30303 entity classes. ValidaXmlLoteGuia accepts either a loteGuiasWS document or a bare
 * mensagemTISS envelope, which it rebuilds into a loteGuiasWS. It then checks the batch number and
 * each guide through ValidaDados, and returns the batch serialized again. Each guide that passes
 * is recorded in GuiasLoteVm. ValidaXmlProtocoloRecebimentoWs later reads that list to attach
 * operator guide numbers or denial reasons from the reply, so the two calls must run in that order
 * on the same instance. Failures and denial reasons are reported as text in Mensagens.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30303;
using Pelnerex.Ans.Tiss.Dominio.ViewModels;
using Fenbetec.Dominio.Extensoes;

namespace Pelnerex.Ans.Tiss.Dominio.Servicos
{
    public class ServicoTiss30303
    {
        /// <summary>
        /// Collects error texts and, from the protocol reply, denial reasons. No method here clears
        /// it, so messages from earlier calls on the same instance remain.
        /// </summary>
        public IList<string> Mensagens { get; set; }
        /// <summary>
        /// Set only after the batch number passes its non-blank check; it stays unchanged if
        /// validation stops earlier.
        /// </summary>
        public string NumeroLote { get; set; }
        /// <summary>
        /// Holds one entry per guide that passed ValidaDados, in document order, and is matched
        /// against the reply by provider guide number. Guides checked before a failing one stay in
        /// the list even when the batch is rejected.
        /// </summary>
        public List<GuiaLoteVm> GuiasLoteVm { get; set; }

        /// <summary>
        /// Protocol number taken from the reply's detail block; null when that block is absent.
        /// </summary>
        public string NumeroProtocolo { get; set; }

        /// <summary>
        /// Both lists start empty so the validation methods can add to them without null checks.
        /// </summary>
        public ServicoTiss30303()
        {
            Mensagens = new List<string>();
            GuiasLoteVm = new List<GuiaLoteVm>();
        }

        /// <summary>
        /// Returns true with loteGuiasWsXml set to the serialized batch, or false with
        /// loteGuiasWsXml left null and a reason in Mensagens. Checking stops at the first failing
        /// guide.
        /// </summary>
        public bool ValidaXmlLoteGuia(string xml, out string loteGuiasWsXml)
        {
            loteGuiasWsXml = null;

            // O XML pode começar sem a tag do serviço, nesse caso, tenta o cabeçalho direto
            loteGuiasWS loteGuiasWS;
            try
            {
                // Any exception from this first attempt is discarded. When both forms fail, only
                // the envelope parse error reaches Mensagens.
                loteGuiasWS = xml.XmlToObject<loteGuiasWS>();
            }
            catch
            {
                // Tenta converter para o Xml somente do Cabeçalho
                try
                {
                    var mensagemTiss = xml.XmlToObject<mensagemTISS>();
                    // A null header or null transaction identification throws here, and the catch
                    // below reports it as "XML inválido!".
                    if (mensagemTiss.cabecalho.identificacaoTransacao.tipoTransacao != dm_tipoTransacao.ENVIO_LOTE_GUIAS)
                    {
                        Mensagens.Add(
                            $"O Xml deve ser da transação ENVIO_LOTE_GUIAS e não: {mensagemTiss.cabecalho.identificacaoTransacao.tipoTransacao}");
                        return false;
                    }

                    prestadorOperadora prestadorOperadora;
                    // The envelope body must hold the provider-to-operator part, and that part
                    // must in turn hold a guide batch. Any other content ends with a conversion
                    // message.
                    if (!mensagemTiss.Item.TryParseTo(out prestadorOperadora))
                    {
                        Mensagens.Add($"Não foi possível converter para 'prestadorOperadora'");
                        return false;
                    }

                    ctm_guiaLote guiaLote;
                    if (!prestadorOperadora.Item.TryParseTo(out guiaLote))
                    {
                        Mensagens.Add($"Não foi possível converter para 'ctm_guiaLote'");
                        return false;
                    }

                    // Rebuilds the envelope as a loteGuiasWS so the checks below and the final
                    // serialization work on one shape, whichever form came in. The hash is read
                    // from the envelope's epilogue, so an envelope without an epilogue throws and
                    // is reported as invalid XML.
                    loteGuiasWS = new loteGuiasWS
                    {
                        cabecalho = mensagemTiss.cabecalho,
                        Signature = CopiaAssinatura(mensagemTiss.Signature),
                        loteGuias = guiaLote,
                        hash = mensagemTiss.epilogo.hash
                    };
                }
                catch (Exception ex)
                {
                    Mensagens.Add("XML inválido! " + ex.Message);
                    return false;
                }
            }


            // IsNullOrWhiteSpace rejects null, empty and blank batch numbers such as "   ".
            if (string.IsNullOrWhiteSpace(loteGuiasWS.loteGuias.numeroLote))
            {
                Mensagens.Add($"Nº do lote é obrigatório!");
                return false;
            }

            NumeroLote = loteGuiasWS.loteGuias.numeroLote;


            ctm_guiaLoteGuiasTISS guiasTISS;
            if (!loteGuiasWS.loteGuias.guiasTISS.TryParseTo(out guiasTISS))
            {
                Mensagens.Add($"Não foi possível converter para 'ct_guiasGuiaFaturamento'");
                return false;
            }

            // An empty guide list is rejected here, before Items[0] is read below.
            if (guiasTISS.Items == null || guiasTISS.Items.Length == 0)
            {
                Mensagens.Add($"Não foi encontrado nenhuma guia de faturamento");
                return false;
            }

            // The runtime type of the first item alone picks the guide kind for the whole batch.
            // If it matches none of the four kinds below, no guide is checked and the batch is
            // still serialized and accepted.
            if (guiasTISS.Items[0].GetType() == typeof(ctm_consultaGuia))
            {
                // Guia de consulta (01)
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
                // Guia de SP/SADT (02)
                var guias = guiasTISS.Items.ParseArray<ctm_spsadtGuia>();
                foreach (var guia in guias)
                {
                    // dadosAutorizacao may be missing. The operator guide number then reaches
                    // ValidaDados as null, which that method accepts.
                    if (!ValidaDados(guia.dadosAutorizacao?.numeroGuiaOperadora, guia.cabecalhoGuia.numeroGuiaPrestador,
                            guia.dadosBeneficiario))
                    {
                        return false;
                    }
                }
            }
            else if (guiasTISS.Items[0].GetType() == typeof(ctm_internacaoResumoGuia))
            {
                // Guia de Internação (05)
                var guias = guiasTISS.Items.ParseArray<ctm_internacaoResumoGuia>();
                foreach (var guia in guias)
                {
                    if (!ValidaDados(guia.dadosAutorizacao?.numeroGuiaOperadora, guia.cabecalhoGuia.numeroGuiaPrestador,
                            guia.dadosBeneficiario))
                    {
                        return false;
                    }
                }
            }
            else if (guiasTISS.Items[0].GetType() == typeof(ctm_honorarioIndividualGuia))
            {
                // Guia de Honorários (06)
                var guias = guiasTISS.Items.ParseArray<ctm_honorarioIndividualGuia>();
                foreach (var guia in guias)
                {
                    // Fee guides carry the beneficiary in a different type, so its card number and
                    // name are copied into a ct_beneficiarioDados to reuse the same check.
                    var ctBeneficiario = new ct_beneficiarioDados
                    {
                        numeroCarteira = guia.beneficiario.numeroCarteira,
                        nomeBeneficiario = guia.beneficiario.nomeBeneficiario
                    };
                    if (!ValidaDados(guia.numeroGuiaOperadora, guia.cabecalhoGuia.numeroGuiaPrestador, ctBeneficiario))
                    {
                        return false;
                    }
                }
            }

            // Serialization happens only after the checks, so a rejected batch never produces an
            // output string.
            loteGuiasWsXml = loteGuiasWS.ToXmlOmitXmlDeclaration(true, true, true);
            return true;
        }

        /// <summary>
        /// Checks one guide in a fixed order (operator number, provider number, then beneficiary)
        /// and stops with a message at the first problem. On success it appends the guide to
        /// GuiasLoteVm.
        /// </summary>
        private bool ValidaDados(string numeroGuiaOperadora, string numeroGuiaPrestador,
            ct_beneficiarioDados ctBeneficiario)
        {
            // Valida o atributo 'Nº Guia Operadora'
            if (numeroGuiaOperadora != null && !numeroGuiaOperadora.IsNumeric())
            {
                // The operator number is optional: null skips the check, while any value present
                // must pass IsNumeric.
                Mensagens.Add($"Nº Guia Operadora: {numeroGuiaOperadora} inválido!");
                return false;
            }

            // Valida o atributo 'Nº Guia Prestador'
            if (string.IsNullOrWhiteSpace(numeroGuiaPrestador))
            {
                Mensagens.Add($"Nº Guia Prestador é obrigatório!");
                return false;
            }

            // A provider number containing an asterisk, such as "12*34", is rejected.
            if (numeroGuiaPrestador.Contains("*"))
            {
                Mensagens.Add($"Nº Guia Prestador: {numeroGuiaPrestador}  com caracter inválido!");
                return false;
            }


            if (ctBeneficiario == null)
            {
                Mensagens.Add($"Dados do Beneficiário são obrigatórios!");
                return false;
            }

            // Name and card use IsNullOrEmpty, so a value made only of spaces passes these two
            // checks, unlike the provider number above.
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

            // Only reached when every check passed, so GuiasLoteVm never holds a guide that failed
            // here.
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
        /// Returns false only when the reply can't be read or lacks the expected structure. A reply
        /// that reports denials still returns true, with the reasons placed in Mensagens or on the
        /// matching guides.
        /// </summary>
        public bool ValidaXmlProtocoloRecebimentoWs(string protocoloRecebimentoWsXml)
        {
            protocoloRecebimentoWS protocoloRecebimentoWS;

            try
            {
                protocoloRecebimentoWS = protocoloRecebimentoWsXml.XmlToObject<protocoloRecebimentoWS>();
            }
            catch (Exception ex)
            {
                Mensagens.Add("O arquivo XML de retorno está mal formado, " + ex.Message);
                return false;
            }

            // A batch-level denial comes in place of a protocol. Its code and description become
            // one message joined by " - ", and no guide is updated.
            if (protocoloRecebimentoWS.recebimentoLote.Item.GetType() == typeof(ct_motivoGlosa))
            {
                var item = protocoloRecebimentoWS.recebimentoLote.Item as ct_motivoGlosa;
                // Removes every "Item" substring from the enum member name before showing the
                // code.
                Mensagens.Add(item?.codigoGlosa.ToString().Replace("Item", "") + " - " + item?.descricaoGlosa);
                return true;
            }

            if (protocoloRecebimentoWS.recebimentoLote.Item.GetType() != typeof(ct_protocoloRecebimento))
            {
                Mensagens.Add($"Não foi possível converter para 'ct_protocoloRecebimento'");
                return false;
            }

            // Número do Protocolo
            var protocoloRecebimento = protocoloRecebimentoWS.recebimentoLote.Item as ct_protocoloRecebimento;
            var detalheProtocolo = protocoloRecebimento?.detalheProtocolo;
            // Set before the denial check, so a protocol that carries denial reasons still records
            // its number.
            NumeroProtocolo = detalheProtocolo?.numeroProtocolo;
            if (detalheProtocolo?.glosaProtocolo != null && detalheProtocolo.glosaProtocolo.motivosGlosa.Any())
            {
                // Only the first protocol-level reason is reported, and the recorded guides are
                // left untouched.
                var motivoGlosa = detalheProtocolo.glosaProtocolo.motivosGlosa.FirstOrDefault();
                Mensagens.Add(motivoGlosa?.codigoGlosa.ToString().Replace("Item", "") + " - " +
                              motivoGlosa?.descricaoGlosa);
                return true;
            }

            // Deve ter Nº da Guia Operadora para cada Guia informada
            var items = protocoloRecebimento?.detalheProtocolo?.dadosGuiasProtocolo?.Items;
            // A missing guide list makes items?[0] null, which differs from typeof(ct_guiaDados)
            // and leads to the message below.
            if (items?[0].GetType() != typeof(ct_guiaDados))
            {
                Mensagens.Add($"Não foi encontrado 'ct_guiaDados'");
                return false;
            }

            var guias = items.ParseArray<ct_guiaDados>();
            foreach (var guia in guias)
            {
                // Pairs each returned guide with the one recorded by ValidaXmlLoteGuia, using the
                // provider guide number. Returned guides with no match are skipped, and if two
                // recorded guides share a number only the first is updated.
                var guiaLoteVm = GuiasLoteVm.FirstOrDefault(x => x.NumeroGuiaPrestador == guia.numeroGuiaPrestador);
                if (guiaLoteVm != null)
                {
                    // A guide with denial reasons keeps its earlier operator number and gets each
                    // reason added to Glosas. A guide without reasons takes the operator number
                    // sent back in the reply.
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
            }

            return true;
        }

        /// <summary>
        /// O envelope traz a assinatura como ds:SignatureType; o loteGuiasWS espera a subclasse Signature.
        /// </summary>
        private static Signature CopiaAssinatura(SignatureType assinatura)
        {
            // A null input gives a null result, so an envelope without a signature yields a batch
            // whose Signature is null.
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
