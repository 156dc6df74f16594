/*
 * Validates a TISS 3.02.01 batch of billing guides, then matches the operator's receipt protocol
 * against that batch. ValidaXmlLoteGuia reads the XML either as a bare loteGuiasWS or from a
 * mensagemTISS envelope, checks the batch number and every guide, records each accepted guide in
 * GuiasLoteVm, and returns the batch serialized again as XML. ValidaXmlProtocoloRecebimentoWs is
 * meant to run afterwards on the same instance, because it looks up each returned guide in
 * GuiasLoteVm by provider guide number. Both methods report problems by appending text to
 * Mensagens, and neither method clears Mensagens or GuiasLoteVm, so entries build up across calls.
 */
using Pelnerex.Ans.Tiss.Dominio.Entidades;
using Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30201;
using Pelnerex.Ans.Tiss.Dominio.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using Fenbetec.Dominio.Extensoes;
using ct_guiaDados = Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30201.ct_guiaDados;
using ct_motivoGlosa = Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30201.ct_motivoGlosa;
using ct_protocoloRecebimento = Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30201.ct_protocoloRecebimento;
using loteGuiasWS = Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30201.loteGuiasWS;
using prestadorOperadora = Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30201.prestadorOperadora;
using protocoloRecebimentoWS = Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30201.protocoloRecebimentoWS;

namespace Pelnerex.Ans.Tiss.Dominio.Servicos
{
    /// <summary>
    ///     Serviço tratamento TISS XML versão 3.02.01
    /// </summary>
    public class ServicoTiss30201
    {
        /// <summary>
        ///     Mensagens
        /// </summary>
        public IList<string> Mensagens { get; set; }

        /// <summary>
        ///     Número de Lote
        /// </summary>
        public string NumeroLote { get; set; }

        /// <summary>
        ///     Lista auxiliar para controle do processamento pela ANS do lote de guias
        /// </summary>
        public List<GuiaLoteVm> GuiasLoteVm { get; set; }

        /// <summary>
        ///     Número de Protocolo do Lote de guias processado pela ANS
        /// </summary>
        public string NumeroProtocolo { get; set; }


        /// <summary>
        ///     Método construtor
        /// </summary>
        public ServicoTiss30201()
        {
            // Both lists start empty so the validation methods can append to them without null
            // checks.
            Mensagens = new List<string>();
            GuiasLoteVm = new List<GuiaLoteVm>();
        }

        /// <summary>
        ///     Valida o Xml do lote de guias
        /// </summary>
        /// <param name="xml">Nome do arquivo</param>
        /// <param name="loteGuiasWsXml">Out XML 'limpo' do lotes de guias</param>
        /// <returns>Retorna 'true' se o arquivo é valido, caso contrário 'false'</returns>
        public bool ValidaXmlLoteGuia(string xml, out string loteGuiasWsXml)
        {
            // The out value must be assigned before any early return; it stays null on every
            // failure path.
            loteGuiasWsXml = null;

            loteGuiasWS loteGuiasWs;
            try
            {
                // First attempt: read the input as a bare loteGuiasWS document; any exception
                // moves on to the envelope attempt below.
                loteGuiasWs = xml.XmlToObject<loteGuiasWS>();
            }
            catch (Exception)
            {
                //Tenta desserializar TransacaoENVIO_LOTE_GUIAS
                try
                {
                    // ReSharper disable once PossibleNullReferenceException
                    var mensagemTiss = xml.XmlToObject<mensagemTISS>();

                    // The envelope is accepted only for the ENVIO_LOTE_GUIAS transaction, and the
                    // rejection message names the type that was actually received.
                    if (mensagemTiss.cabecalho.identificacaoTransacao.tipoTransacao !=
                        dm_tipoTransacao.ENVIO_LOTE_GUIAS)
                    {
                        Mensagens.Add(
                            $"O Xml deve ser da transação ENVIO_LOTE_GUIAS e não: {mensagemTiss.cabecalho.identificacaoTransacao.tipoTransacao}");
                        return false;
                    }

                    // The envelope body is unwrapped in two steps: first to prestadorOperadora,
                    // then its Item to ctm_guiaLote, and each step can fail on its own.
                    if (!mensagemTiss.Item.TryParseTo<prestadorOperadora>(out var prestadorOperadora))
                    {
                        Mensagens.Add("Não foi possível converter para 'prestadorOperadora'");
                        return false;
                    }

                    if (!prestadorOperadora.Item.TryParseTo<ctm_guiaLote>(out var ctGuiasGuiaFaturamento))
                    {
                        Mensagens.Add("Não foi possível converter para 'ctm_guiaLote'");
                        return false;
                    }

                    // Builds a loteGuiasWS from the parts of the envelope, with the hash taken
                    // from the epilogue, so the rest of the method treats both input shapes the
                    // same way.
                    loteGuiasWs = new loteGuiasWS
                    {
                        cabecalho = mensagemTiss.cabecalho,
                        assinaturaDigital = mensagemTiss.assinaturaDigital,
                        loteGuias = ctGuiasGuiaFaturamento,
                        hash = mensagemTiss.epilogo.hash
                    };
                }
                catch (Exception)
                {
                    // Any exception in the fallback produces this single generic message,
                    // including a failed deserialization or a missing part of the envelope.
                    Mensagens.Add("XML inválido!");

                    return false;
                }
            }

            //Tag Número lote
            // ReSharper disable once PossibleNullReferenceException
            if (string.IsNullOrWhiteSpace(loteGuiasWs.loteGuias.numeroLote))
            {
                // A missing or whitespace-only batch number rejects the batch before NumeroLote is
                // set.
                Mensagens.Add("Nº do lote é obrigatório!");
                return false;
            }

            // NumeroLote is kept even if a later check in this method fails.
            NumeroLote = loteGuiasWs.loteGuias.numeroLote;

            if (!loteGuiasWs.loteGuias.guiasTISS
                .TryParseTo<Entidades.TissV30201.ctm_guiaLoteGuiasTISS>(out var ctGuiasGuiaFaturamentoV201))
            {
                // guiasTISS must convert to ctm_guiaLoteGuiasTISS, whose Items array holds the
                // individual guides.
                Mensagens.Add("Não foi possível converter para 'ct_guiasGuiaFaturamento'");
                return false;
            }

            // ReSharper disable once PossibleNullReferenceException
            if (ctGuiasGuiaFaturamentoV201.Items == null || ctGuiasGuiaFaturamentoV201.Items.Length == 0)
            {
                // A null or empty Items array is rejected, so the checks below can safely read
                // Items[0].
                Mensagens.Add("Não foi encontrado nenhuma guia de faturamento");
                return false;
            }

            //start > todas tem o mesmo tipo na lista
            //CONSULTA
            if (ctGuiasGuiaFaturamentoV201.Items[0].GetType() == typeof(ctm_consultaGuia))
            {
                // The guide type is decided only by Items[0], and every item is then parsed as
                // that type. If Items[0] is none of the four handled types, no guide is checked,
                // none is added to GuiasLoteVm, and the method still returns true.
                foreach (var itemGuiaFaturamento in ctGuiasGuiaFaturamentoV201.Items.ParseArray<ctm_consultaGuia>())
                {
                    // The first guide that fails stops the whole batch. Guides validated before it
                    // stay in GuiasLoteVm.
                    if (!ValidaDados(itemGuiaFaturamento.numeroGuiaOperadora,
                        itemGuiaFaturamento.cabecalhoConsulta.numeroGuiaPrestador,
                        itemGuiaFaturamento.dadosBeneficiario)) return false;
                }
            }
            //SPSADT
            else if (ctGuiasGuiaFaturamentoV201.Items[0].GetType() == typeof(ctm_spsadtGuia))
            {
                foreach (var itemGuiaFaturamento in ctGuiasGuiaFaturamentoV201.Items.ParseArray<ctm_spsadtGuia>())
                {
                    // dadosAutorizacao may be absent. In that case the ?. operator passes a null
                    // operator number, which ValidaDados accepts.
                    if (!ValidaDados(itemGuiaFaturamento.dadosAutorizacao?.numeroGuiaOperadora,
                        itemGuiaFaturamento.cabecalhoGuia.numeroGuiaPrestador,
                        itemGuiaFaturamento.dadosBeneficiario)) return false;
                }
            }
            //INTERNAÇÃO
            else if (ctGuiasGuiaFaturamentoV201.Items[0].GetType() == typeof(ctm_internacaoResumoGuia))
            {
                foreach (var itemGuiaFaturamento in ctGuiasGuiaFaturamentoV201.Items
                    .ParseArray<ctm_internacaoResumoGuia>())
                {
                    // Hospital-stay guides follow the same rule as SP/SADT: a null operator number
                    // is allowed.
                    if (!ValidaDados(itemGuiaFaturamento.dadosAutorizacao?.numeroGuiaOperadora,
                        itemGuiaFaturamento.cabecalhoGuia.numeroGuiaPrestador,
                        itemGuiaFaturamento.dadosBeneficiario))
                        return false;
                }
            }
            //HONORÁRIO
            else if (ctGuiasGuiaFaturamentoV201.Items[0].GetType() == typeof(ctm_honorarioIndividualGuia))
            {
                foreach (var itemGuiaFaturamento in ctGuiasGuiaFaturamentoV201.Items
                    .ParseArray<ctm_honorarioIndividualGuia>())
                {
                    // Fee guides carry the beneficiary in a different type. The card number and
                    // name are copied into a ct_beneficiarioDados so that ValidaDados can take
                    // them.
                    var ctBeneficiario = new Entidades.TissV30201.ct_beneficiarioDados
                    {
                        numeroCarteira = itemGuiaFaturamento.beneficiario.numeroCarteira,
                        nomeBeneficiario = itemGuiaFaturamento.beneficiario.nomeBeneficiario
                    };

                    if (!ValidaDados(itemGuiaFaturamento.numeroGuiaOperadora,
                        itemGuiaFaturamento.cabecalhoGuia.numeroGuiaPrestador,
                        ctBeneficiario))
                        return false;
                }
            }
            //end

            loteGuiasWsXml = loteGuiasWs.ToXmlOmitXmlDeclaration(true, true, true);

            // Reached only when every guide of the handled type passed; loteGuiasWsXml then holds
            // the batch serialized without an XML declaration.
            return true;
        }

        /// <summary>
        /// Runs the checks in a fixed order. The first failure adds one message and returns false.
        /// On success it records the guide so the protocol response can later be matched to it.
        /// </summary>
        private bool ValidaDados(string numeroGuiaOperadora, string numeroGuiaPrestador,
            Entidades.TissV30201.ct_beneficiarioDados ctBeneficiario)
        {
            // A null operator number is allowed, but a value that is present must pass IsNumeric.
            if (numeroGuiaOperadora != null && !numeroGuiaOperadora.IsNumeric())
            {
                Mensagens.Add($"Nº Guia Operadora: {numeroGuiaOperadora} inválido!");
                return false;
            }

            if (string.IsNullOrWhiteSpace(numeroGuiaPrestador))
            {
                Mensagens.Add("Nº Guia Prestador é obrigatório!");
                return false;
            }

            // An asterisk anywhere makes the number invalid; for example, "123*4" is rejected.
            if (numeroGuiaPrestador.Contains("*"))
            {
                Mensagens.Add($"Nº Guia Prestador: {numeroGuiaPrestador}  com caracter inválido!");
                return false;
            }

            if (ctBeneficiario == null)
            {
                Mensagens.Add("Dados do Beneficiário são obrigatórios!");
                return false;
            }

            // The name and card checks use IsNullOrEmpty, so whitespace-only values pass here. The
            // provider number check above uses IsNullOrWhiteSpace instead.
            if (string.IsNullOrEmpty(ctBeneficiario.nomeBeneficiario))
            {
                Mensagens.Add($"Nº Guia Prestador: {numeroGuiaPrestador} sem nome beneficiário");
                return false;
            }

            if (string.IsNullOrEmpty(ctBeneficiario.numeroCarteira))
            {
                Mensagens.Add($"Nº Guia Prestador: {numeroGuiaPrestador} sem número cartão beneficiário");
                return false;
            }

            // This record is the key that ValidaXmlProtocoloRecebimentoWs uses, through
            // NumeroGuiaPrestador, to attach glosas or the operator number to the guide.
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
        ///     Valida o Xml de resposta da Ans do recebimento do protocolo do lote de guias
        /// </summary>
        /// <param name="protocoloRecebimentoWsXml">XML do protocolo do lote de guias</param>
        /// <returns>Retorna 'true' se o Xml é valido, caso contrário 'false'</returns>
        public bool ValidaXmlProtocoloRecebimentoWs(string protocoloRecebimentoWsXml)
        {
            protocoloRecebimentoWS protocoloRecebimentoWs;
            try
            {
                // A response that cannot be parsed returns false, and the message includes the
                // exception text.
                protocoloRecebimentoWs = protocoloRecebimentoWsXml.XmlToObject<protocoloRecebimentoWS>();
            }
            catch (Exception exception)
            {
                Mensagens.Add($"O arquivo XML de retorno está mal formado, {exception.Message}");
                return false;
            }

            //Tratamento de Erro Lote Número não encontrado, Nº do lote 123938927483293 já enviado, Tamanho do nome do prestador excedido, Mensagem Incorreta < obsoleto >
            if (protocoloRecebimentoWs.recebimentoLote.Item.GetType() == typeof(ct_motivoGlosa))
            {
                // A glosa on the whole batch is reported as "code - description" and returns true.
                // Here true means the response was understood, not that the batch was accepted.
                // Replace removes the text "Item" from the code's ToString(), so a member named
                // Item1001 would print as 1001.
                var ctMotivoGlosa = protocoloRecebimentoWs.recebimentoLote.Item as ct_motivoGlosa;
                Mensagens.Add(
                    $"{ctMotivoGlosa?.codigoGlosa.ToString().Replace("Item", "")} - {ctMotivoGlosa?.descricaoGlosa}");
                return true;
            }

            // Any Item that is neither a glosa nor a receipt protocol is treated as an unexpected
            // response.
            if (protocoloRecebimentoWs.recebimentoLote.Item.GetType() != typeof(ct_protocoloRecebimento))
            {
                Mensagens.Add("Não foi possível converter para 'ct_protocoloRecebimento'");
                return false;
            }

            var ctProtocoloRecebimento =
                protocoloRecebimentoWs.recebimentoLote.Item as ct_protocoloRecebimento;

            var ctProtocoloDetalha = ctProtocoloRecebimento?.detalheProtocolo;
            // NumeroProtocolo is set before the protocol-level glosa check, so it is available
            // even when that glosa is reported.
            NumeroProtocolo = ctProtocoloDetalha?.numeroProtocolo;

            //Tratamento de Erro < não recebido > Tamanho do lote excedido, Prestador sem permissão de envio, Prestador não encontrado (versão 2.01.02)
            if (ctProtocoloDetalha?.glosaProtocolo != null &&
                ctProtocoloDetalha.glosaProtocolo.motivosGlosa.Any())
            {
                // Only the first protocol-level glosa is reported, and the method returns true
                // without looking at the individual guides.
                var ctMotivoGlosa = ctProtocoloDetalha.glosaProtocolo.motivosGlosa.FirstOrDefault();
                Mensagens.Add(
                    $"{ctMotivoGlosa?.codigoGlosa.ToString().Replace("Item", "")} - {ctMotivoGlosa?.descricaoGlosa}");
                return true;
            }

            var itemsCtDadosGuias = ctProtocoloRecebimento?.detalheProtocolo?.dadosGuiasProtocolo?.Items;
            // If the guide data is missing, ?[0] yields null, which does not match the type and
            // leads to this message. Only the first item's type is checked.
            if (itemsCtDadosGuias?[0].GetType() != typeof(ct_guiaDados))
            {
                Mensagens.Add("Não foi encontrado 'ct_guiaDados'");
                return false;
            }

            var ctGuiasDados = itemsCtDadosGuias.ParseArray<ct_guiaDados>();

            foreach (var guia in ctGuiasDados)
            {
                // Returned guides are matched by provider guide number. Guides with no match are
                // skipped, and if two recorded guides share a number, only the first one is
                // updated.
                var guiaLote = GuiasLoteVm.FirstOrDefault(x => x.NumeroGuiaPrestador == guia.numeroGuiaPrestador);

                if (guiaLote == null) continue;
                if (guia.glosaGuia != null && guia.glosaGuia.Any())
                {
                    foreach (var ctMotivoGlosa in guia.glosaGuia)
                    {
                        // Every glosa on the guide is appended, each as "code - description".
                        guiaLote.Glosas.Add(
                            $"{ctMotivoGlosa?.codigoGlosa.ToString().Replace("Item", "")} - {ctMotivoGlosa?.descricaoGlosa}");
                    }
                }
                else
                {
                    // A guide with no glosa is taken as accepted, and its operator number is
                    // replaced by the one in the response.
                    guiaLote.NumeroGuiaOperadora = guia.numeroGuiaOperadora;
                }
            }

            // Returns true once reconciliation ends, whether or not any guide received glosas;
            // callers read the per-guide results in GuiasLoteVm.
            return true;
        }
    }
}
