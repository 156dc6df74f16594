/*
 * Validates a batch of billing guides built from the TissV30302 entity types, then reads the
 * receipt protocol returned for that batch, with one instance carrying state between the two
 * calls. ValidaXmlLoteGuia reads the input as loteGuiasWS, or failing that as a mensagemTISS
 * envelope that it rebuilds into a loteGuiasWS, then checks the batch number and each guide with
 * ValidaDados, which stores a GuiaLoteVm for each accepted guide. ValidaXmlProtocoloRecebimentoWs
 * then parses the response, keeps the protocol number and updates those stored records by provider
 * guide number, so it must run after the batch validation.
 */
using Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30302;
using Pelnerex.Ans.Tiss.Dominio.ViewModels;
using Fenbetec.Dominio.Extensoes;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Pelnerex.Ans.Tiss.Dominio.Servicos
{
    /// <summary>
    /// Its whole state is the four public properties, which persist across calls.
    /// </summary>
    public class ServicoTiss30302
    {
        /// <summary>
        /// Both methods append failure and denial texts here, and nothing in this class removes
        /// them.
        /// </summary>
        public IList<string> Mensagens { get; set; }
        /// <summary>
        /// Set only once the batch number is known to be non-blank.
        /// </summary>
        public string NumeroLote { get; set; }
        /// <summary>
        /// Appended to by ValidaDados in guide order; records of guides accepted before a failing
        /// guide are not removed.
        /// </summary>
        public List<GuiaLoteVm> GuiasLoteVm { get; set; }
        /// <summary>
        /// Stays null when the response has no protocol detail.
        /// </summary>
        public string NumeroProtocolo { get; set; }

        /// <summary>
        /// Starting with empty lists lets every Add below run without null checks.
        /// </summary>
        public ServicoTiss30302()
        {
            Mensagens = new List<string>();
            GuiasLoteVm = new List<GuiaLoteVm>();
        }

        /// <summary>
        /// On success returns true and outputs the batch re-serialized without an XML declaration;
        /// on the first failure returns false with a null output and a reason in Mensagens.
        /// </summary>
        public bool ValidaXmlLoteGuia(string xml, out string loteGuiasWsXml)
        {
            loteGuiasWsXml = null;
            loteGuiasWS loteGuiasWs;
            try
            {
                // Every exception from this parse, whatever its cause, leads to the envelope
                // attempt.
                loteGuiasWs = xml.XmlToObject<loteGuiasWS>();
            }
            catch (Exception)
            {
                try
                {
                    // Fallback: the whole input is parsed as a mensagemTISS envelope.
                    var mensagemTiss = xml.XmlToObject<mensagemTISS>();

                    // Any transaction type other than the batch-sending one is rejected and named
                    // in the message.
                    if (mensagemTiss.cabecalho.identificacaoTransacao.tipoTransacao != dm_tipoTransacao.ENVIO_LOTE_GUIAS)
                    {
                        Mensagens.Add($"O Xml deve ser da transação ENVIO_LOTE_GUIAS e não: {mensagemTiss.cabecalho.identificacaoTransacao.tipoTransacao}");
                        return false;
                    }

                    // Item holds one of several alternative contents; only prestadorOperadora
                    // content leads to a guide batch.
                    if (!mensagemTiss.Item.TryParseTo(out prestadorOperadora prestadorOperadora))
                    {
                        Mensagens.Add("Não foi possível converter para 'prestadorOperadora'");
                        return false;
                    }

                    if (!prestadorOperadora.Item.TryParseTo(out ctm_guiaLote ct_guiaLote))
                    {
                        Mensagens.Add("Não foi possível converter para 'ctm_guiaLote'");
                        return false;
                    }

                    // Header and hash are taken from the envelope and the signature is converted,
                    // so the steps below handle this rebuilt object exactly like a parsed
                    // loteGuiasWS.
                    loteGuiasWs = new loteGuiasWS()
                    {
                        cabecalho = mensagemTiss.cabecalho,
                        Signature = CopiaAssinatura(mensagemTiss.Signature),
                        loteGuias = ct_guiaLote,
                        hash = mensagemTiss.epilogo.hash
                    };
                }
                catch (Exception ex)
                {
                    // Every exception in the envelope path, including null references from absent
                    // header or epilogo, is reported here together with its message.
                    Mensagens.Add("XML inválido! " + ex.Message);
                    return false;
                }
            }

            // A batch number that is null, empty or only whitespace ends validation before
            // NumeroLote is assigned.
            if (string.IsNullOrWhiteSpace(loteGuiasWs.loteGuias.numeroLote))
            {
                Mensagens.Add("Nº do lote é obrigatório!");
                return false;
            }

            NumeroLote = loteGuiasWs.loteGuias.numeroLote;

            // guiasTISS is converted to the type that exposes the Items array.
            if (!loteGuiasWs.loteGuias.guiasTISS.TryParseTo(out global::Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30302.ctm_guiaLoteGuiasTISS ctmGuiaLote))
            {
                Mensagens.Add("Não foi possível converter para 'ct_guiasGuiaFaturamento'");
                return false;
            }

            // Rejecting a null or empty array guarantees that Items[0] exists below.
            if (ctmGuiaLote.Items == null || ctmGuiaLote.Items.Length == 0)
            {
                Mensagens.Add("Não foi encontrado nenhuma guia de faturamento");
                return false;
            }
            // Only the first item's type decides which branch runs, and ParseArray reads every
            // item as that type; an item type outside these four skips all guide checks and the
            // batch is serialized anyway.
            if (ctmGuiaLote.Items[0].GetType() == typeof(ctm_consultaGuia))
            {
                // Consultation guides have the operator number on the guide and the provider
                // number under cabecalhoConsulta.
                foreach (var ctmConsultaGuia in ctmGuiaLote.Items.ParseArray<ctm_consultaGuia>())
                {
                    if (!ValidaDados(
                        ctmConsultaGuia.numeroGuiaOperadora,
                        ctmConsultaGuia.cabecalhoConsulta.numeroGuiaPrestador,
                        ctmConsultaGuia.dadosBeneficiario))
                    {
                        return false;
                    }
                }
            }
            else if (ctmGuiaLote.Items[0].GetType() == typeof(ctm_spsadtGuia))
            {
                foreach (var ctmSpSadtGuia in ctmGuiaLote.Items.ParseArray<ctm_spsadtGuia>())
                {
                    // When dadosAutorizacao is missing the operator number is null, which
                    // ValidaDados allows.
                    if (!ValidaDados(
                        ctmSpSadtGuia.dadosAutorizacao?.numeroGuiaOperadora,
                        ctmSpSadtGuia.cabecalhoGuia.numeroGuiaPrestador,
                        ctmSpSadtGuia.dadosBeneficiario))
                    {
                        return false;
                    }
                }
            }
            else if (ctmGuiaLote.Items[0].GetType() == typeof(ctm_internacaoResumoGuia))
            {
                foreach (var ctmInternacaoResumoGuia in ctmGuiaLote.Items.ParseArray<ctm_internacaoResumoGuia>())
                {
                    if (!ValidaDados(
                        ctmInternacaoResumoGuia.dadosAutorizacao?.numeroGuiaOperadora,
                        ctmInternacaoResumoGuia.cabecalhoGuia.numeroGuiaPrestador,
                        ctmInternacaoResumoGuia.dadosBeneficiario))
                    {
                        return false;
                    }
                }
            }
            else if (ctmGuiaLote.Items[0].GetType() == typeof(ctm_honorarioIndividualGuia))
            {
                foreach (var ctmHonorarioIndividualGuia in ctmGuiaLote.Items.ParseArray<ctm_honorarioIndividualGuia>())
                {
                    // The fee guide's beneficiary has a different type, so its card number and
                    // name are copied into a ct_beneficiarioDados to share the same checks.
                    var ctBeneficiario = new ct_beneficiarioDados()
                    {
                        numeroCarteira = ctmHonorarioIndividualGuia.beneficiario.numeroCarteira,
                        nomeBeneficiario = ctmHonorarioIndividualGuia.beneficiario.nomeBeneficiario
                    };

                    if (!ValidaDados(
                        ctmHonorarioIndividualGuia.numeroGuiaOperadora,
                        ctmHonorarioIndividualGuia.cabecalhoGuia.numeroGuiaPrestador,
                        ctBeneficiario))
                    {
                        return false;
                    }
                }
            }

            // The result is always a loteGuiasWS document, including when the input arrived as an
            // envelope.
            loteGuiasWsXml = loteGuiasWs.ToXmlOmitXmlDeclaration(true);

            return true;
        }

        /// <summary>
        /// Checks run in order and the first failure returns false; for example, operator "7B"
        /// fails, a null operator number passes, and provider "9*" fails.
        /// </summary>
        private bool ValidaDados(string numeroGuiaOperadora, string numeroGuiaPrestador, ct_beneficiarioDados ctBeneficiario)
        {
            // Null is accepted for the operator number, while any other value must satisfy
            // IsNumeric.
            if (numeroGuiaOperadora != null && !numeroGuiaOperadora.IsNumeric())
            {
                Mensagens.Add($"Nº Guia Operadora: {numeroGuiaOperadora} inválido!");
                return false;
            }

            // Required because the provider number is the key used to match the protocol response.
            if (string.IsNullOrWhiteSpace(numeroGuiaPrestador))
            {
                Mensagens.Add("Nº Guia Prestador é obrigatório!");
                return false;
            }

            if (numeroGuiaPrestador.Contains("*"))
            {
                Mensagens.Add($"Nº Guia Prestador: {numeroGuiaPrestador}  com caracter inválido!");
                return false;
            }


            // IsNullOrEmpty is used for name and card number, so values made only of spaces pass.
            if (ctBeneficiario == null)
            {
                Mensagens.Add($"Dados do Beneficiário são obrigatórios!");
                return false;
            }
            else if (string.IsNullOrEmpty(ctBeneficiario.nomeBeneficiario))
            {
                Mensagens.Add($"Nº Guia Prestador: {numeroGuiaPrestador} sem nome beneficiário");
                return false;
            }
            else if (string.IsNullOrEmpty(ctBeneficiario.numeroCarteira))
            {
                Mensagens.Add($"Nº Guia Prestador: {numeroGuiaPrestador} sem número cartão beneficiário");
                return false;
            }

            // Added only after all checks have passed.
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
        /// Returns false for a malformed response, an unexpected item type or absent guide data;
        /// denials still return true, so the caller has to inspect Mensagens.
        /// </summary>
        public bool ValidaXmlProtocoloRecebimentoWs(string protocoloRecebimentoWsXml)
        {
            protocoloRecebimentoWS protocoloRecebimentoWs;

            try
            {
                protocoloRecebimentoWs = protocoloRecebimentoWsXml.XmlToObject<protocoloRecebimentoWS>();
            }
            catch (Exception ex)
            {
                Mensagens.Add($"O arquivo XML de retorno está mal formado, {ex.Message}");
                return false;
            }

            // A batch-level denial: "Item" is removed from the code's enum text, turning ItemNNNN
            // into "NNNN", followed by the description.
            if (protocoloRecebimentoWs.recebimentoLote.Item.GetType() == typeof(ct_motivoGlosa))
            {
                var ctMotivoGlosa = protocoloRecebimentoWs.recebimentoLote.Item as ct_motivoGlosa;
                Mensagens.Add($"{ctMotivoGlosa?.codigoGlosa.ToString().Replace("Item", "")} - {ctMotivoGlosa?.descricaoGlosa}");
                // falha de schema ou retorno não no protocolo
                return true;
            }

            // Anything other than a denial or a receipt protocol is rejected.
            if (protocoloRecebimentoWs.recebimentoLote.Item.GetType() != typeof(ct_protocoloRecebimento))
            {
                Mensagens.Add("Não foi possível converter para 'ct_protocoloRecebimento'");
                return false;
            }

            var ctProtocoloRecebimento = protocoloRecebimentoWs.recebimentoLote.Item as ct_protocoloRecebimento;

            var detalheProtocolo = ctProtocoloRecebimento?.detalheProtocolo;

            // Assigned before the denial check, so a denied protocol still leaves its number here.
            NumeroProtocolo = detalheProtocolo?.numeroProtocolo;

            // Only the first protocol-level denial is reported.
            if (detalheProtocolo?.glosaProtocolo != null && detalheProtocolo.glosaProtocolo.motivosGlosa.Any())
            {
                var ctMotivoGlosa = detalheProtocolo.glosaProtocolo.motivosGlosa.FirstOrDefault();
                Mensagens.Add($"{ctMotivoGlosa?.codigoGlosa.ToString().Replace("Item", "")} - {ctMotivoGlosa?.descricaoGlosa}");
                return true;
            }

            // The type of the first item decides; a null anywhere in the chain yields null, which
            // fails the comparison.
            if (ctProtocoloRecebimento?.detalheProtocolo?.dadosGuiasProtocolo?.Items?[0].GetType() != typeof(ct_guiaDados))
            {
                Mensagens.Add("Não foi encontrado 'ct_guiaDados'");
                return false;
            }

            var guiasDados = ctProtocoloRecebimento.detalheProtocolo.dadosGuiasProtocolo.Items.ParseArray<ct_guiaDados>();

            foreach (var guia in guiasDados)
            {
                // The first record with the same provider number is used; response guides without
                // a match are skipped.
                var vm = GuiasLoteVm.FirstOrDefault(x => x.NumeroGuiaPrestador == guia.numeroGuiaPrestador);
                if (vm != null)
                {
                    // verifica se tem glosas
                    if (guia.glosaGuia != null && guia.glosaGuia.Any())
                    {
                        foreach (var ctMotivoGlosa in guia.glosaGuia)
                        {
                            // Each denial of the guide is appended to the record's Glosas in the
                            // same "code - description" form.
                            vm.Glosas.Add($"{ctMotivoGlosa?.codigoGlosa.ToString().Replace("Item", "")} - {ctMotivoGlosa?.descricaoGlosa}");
                        }
                    }
                    else // caso não tenha glosas atualiza com retorno de recebimento
                    {
                        // Overwrites the operator number sent in the batch with the one returned,
                        // which may be null.
                        vm.NumeroGuiaOperadora = guia.numeroGuiaOperadora;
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
            // Null passes through; otherwise a new Signature receives the five members of the
            // given one.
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
