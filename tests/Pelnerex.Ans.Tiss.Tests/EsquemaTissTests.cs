/*
 * Checks the XML classes of several TISS schema versions through XmlSerializer. Mensagens maps a
 * namespace suffix to a factory that builds a protocol-status request with that version's Util.
 * The theories then check that each root type in the namespace gets a serializer, and that a
 * message survives a write-read-write round trip with the header date before the time. They also
 * check that the message declares its transaction type. Further tests cover TemGlosa on
 * authorization responses, optional hour fields in one model, and GetDados on an authorization
 * response that has been read back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Xunit;
using Ent = Pelnerex.Ans.Tiss.Dominio.Entidades;
using V30500Model = Pelnerex.Ans.Tiss.Domain.Model.Entities.V30500;

namespace Pelnerex.Ans.Tiss.Tests
{
    public class EsquemaTissTests
    {
        /// <summary>
        /// Keys are namespace suffixes, used both to find the version's types and to name each
        /// case. The TissV40001 and TissV40100 Util methods take three arguments instead of four.
        /// The last key belongs to a separate model assembly.
        /// </summary>
        private static readonly Dictionary<string, Func<object>> Mensagens = new Dictionary<string, Func<object>>
        {
            { "Dominio.Entidades.TissV30201", () => Ent.TissV30201.Util.GetSolicitacaoStatusProtocolo("Clinica", "4455", "123456", "P-1") },
            { "Dominio.Entidades.TissV30301", () => Ent.TissV30301.Util.GetSolicitacaoStatusProtocolo("Clinica", "4455", "123456", "P-1") },
            { "Dominio.Entidades.TissV30302", () => Ent.TissV30302.Util.GetSolicitacaoStatusProtocolo("Clinica", "4455", "123456", "P-1") },
            { "Dominio.Entidades.TissV30303", () => Ent.TissV30303.Util.GetSolicitacaoStatusProtocolo("Clinica", "4455", "123456", "P-1") },
            { "Dominio.Entidades.TissV30401", () => Ent.TissV30401.Util.GetSolicitacaoStatusProtocolo("Clinica", "4455", "123456", "P-1") },
            { "Dominio.Entidades.TissV30500", () => Ent.TissV30500.Util.GetSolicitacaoStatusProtocolo("Clinica", "4455", "123456", "P-1") },
            { "Dominio.Entidades.TissV40001", () => Ent.TissV40001.Util.GetSolicitacaoStatusProtocolo("4455", "123456", "P-1") },
            { "Dominio.Entidades.TissV40100", () => Ent.TissV40100.Util.GetSolicitacaoStatusProtocolo("4455", "123456", "P-1") },
            { "Domain.Model.Entities.V30500", () => V30500Model.Util.GetSolicitacaoStatusProtocolo("Clinica", "4455", "123456", "P-1") },
        };

        /// <summary>
        /// Wraps each key in a one-element argument array, the shape MemberData expects.
        /// </summary>
        public static IEnumerable<object[]> Versoes => Mensagens.Keys.Select(v => new object[] { v });

        [Theory]
        [MemberData(nameof(Versoes))]
        public void Toda_mensagem_raiz_da_versao_tem_XmlSerializer(string versao)
        {
            // Keys starting with Dominio live in the Dominio entities assembly; the remaining one
            // lives in the Domain.Model assembly.
            var assembly = versao.StartsWith("Dominio") ? typeof(Ent.TissV40100.Util).Assembly : typeof(V30500Model.Util).Assembly;
            // Roots are types whose names end in WS, plus mensagemTISS. The exact namespace match
            // leaves out types in nested namespaces.
            var raizes = assembly.GetTypes()
                .Where(t => t.Namespace == "Pelnerex.Ans.Tiss." + versao && (t.Name.EndsWith("WS") || t.Name == "mensagemTISS"))
                .ToList();

            Assert.Contains(raizes, t => t.Name == "mensagemTISS");
            // The XmlSerializer constructor throws when a type's XML attributes are inconsistent,
            // so building one per root is the check itself.
            Assert.All(raizes, t => Assert.NotNull(new XmlSerializer(t)));
        }

        [Theory]
        [MemberData(nameof(Versoes))]
        public void Mensagem_do_Util_serializa_e_le_de_volta_com_os_mesmos_valores(string versao)
        {
            var mensagem = Mensagens[versao]();
            var xml = Serializa(mensagem);
            // Writes, reads back and writes again; identical text means no value was lost or
            // altered on the way.
            var lida = new XmlSerializer(mensagem.GetType()).Deserialize(new StringReader(xml));

            Assert.Equal(xml, Serializa(lida));
            // P-1 is the value every factory receives as its last argument, so it must appear as
            // element text.
            Assert.Contains(">P-1<", xml);
            // The schema orders the header's date before its time.
            Assert.True(xml.IndexOf("dataRegistroTransacao>", StringComparison.Ordinal) < xml.IndexOf("horaRegistroTransacao>", StringComparison.Ordinal), versao);
        }

        [Theory]
        [MemberData(nameof(Versoes))]
        public void Solicitacao_de_status_do_protocolo_declara_a_transacao_SOLIC_STATUS_PROTOCOLO(string versao)
        {
            Assert.Contains("<tipoTransacao>SOLIC_STATUS_PROTOCOLO</tipoTransacao>", Serializa(Mensagens[versao]()));
        }

        /// <summary>
        /// Maps version digits to reading a situacaoAutorizacaoWS of that version and asking
        /// TemGlosa about the same table and procedure codes that the response below contains.
        /// </summary>
        private static readonly Dictionary<string, Func<string, bool>> TemGlosa = new Dictionary<string, Func<string, bool>>
        {
            { "30201", xml => Le<Ent.TissV30201.situacaoAutorizacaoWS>(xml).TemGlosa(22, "10101012", out _) },
            { "30301", xml => Le<Ent.TissV30301.situacaoAutorizacaoWS>(xml).TemGlosa(22, "10101012", out _) },
            { "30302", xml => Le<Ent.TissV30302.situacaoAutorizacaoWS>(xml).TemGlosa(22, "10101012", out _) },
            { "30401", xml => Le<Ent.TissV30401.situacaoAutorizacaoWS>(xml).TemGlosa(22, "10101012", out _) },
            { "40001", xml => Le<Ent.TissV40001.situacaoAutorizacaoWS>(xml).TemGlosa(22, "10101012", out _) },
            { "40100", xml => Le<Ent.TissV40100.situacaoAutorizacaoWS>(xml).TemGlosa(22, "10101012", out _) },
        };

        public static IEnumerable<object[]> VersoesTemGlosa => TemGlosa.Keys.Select(v => new object[] { v });

        [Theory]
        [MemberData(nameof(VersoesTemGlosa))]
        public void Autorizacao_sem_negativas_nao_tem_glosa(string versao)
        {
            // One response authorizes the very procedure TemGlosa asks about, and the other has an
            // empty autorizacaoServico. Neither holds a denial, so both must give false.
            const string servicos = "<servicosAutorizados><servicoAutorizado><procedimento><codigoTabela>22</codigoTabela>" +
                                    "<codigoProcedimento>10101012</codigoProcedimento></procedimento></servicoAutorizado></servicosAutorizados>";
            // The response is built in the TISS schema namespace; XmlSerializer refuses a root
            // element whose namespace differs from the class's.
            Func<string, string> resposta = conteudo => "<situacaoAutorizacaoWS xmlns=\"http://www.ans.gov.br/padroes/tiss/schemas\"><situacaoAutorizacao>" +
                                                        $"<autorizacaoServico>{conteudo}</autorizacaoServico></situacaoAutorizacao></situacaoAutorizacaoWS>";

            Assert.False(TemGlosa[versao](resposta(servicos)));
            Assert.False(TemGlosa[versao](resposta("")));
        }

        [Fact]
        public void Procedimento_executado_sem_hora_sai_sem_hora_e_a_hora_lida_volta()
        {
            // With their Specified flags left false, XmlSerializer omits horaInicial and horaFinal
            // from both classes.
            var xml = Serializa(new V30500Model.ct_procedimentoExecutado()) + Serializa(new V30500Model.ct_procedimentoExecutadoSadt());
            Assert.DoesNotContain("<horaInicial", xml);
            Assert.DoesNotContain("<horaFinal", xml);

            // Setting the hour and its Specified flag writes only the time of day, so 10 hours
            // after midnight appears as 10:00:00; reading it back must give the same XML.
            var comHora = Serializa(new V30500Model.ct_procedimentoExecutadoSadt { horaInicial = DateTime.Today.AddHours(10), horaInicialSpecified = true });
            Assert.Contains(">10:00:00", comHora);
            Assert.Equal(comHora, Serializa(Le<V30500Model.ct_procedimentoExecutadoSadt>(comHora)));
        }

        [Fact]
        public void GetDados_da_resposta_de_autorizacao_3_05_00_lida_de_volta_da_a_autorizacao_de_servico()
        {
            // The situation's Item holds an authorized service rather than a denial.
            var resposta = new Ent.TissV30500.autorizacaoProcedimentoWS
            {
                autorizacaoProcedimento = new Ent.TissV30500.ct_situacaoAutorizacao
                {
                    Item = new Ent.TissV30500.ctm_autorizacaoServico { observacao = "autorizado" }
                }
            };
            // Serialized and read back so that GetDados works on the object as the serializer
            // rebuilds it.
            var lida = (Ent.TissV30500.autorizacaoProcedimentoWS)new XmlSerializer(resposta.GetType()).Deserialize(new StringReader(Serializa(resposta)));

            // GetDados splits the situation into a denial and an authorization; only the
            // authorization is expected here.
            lida.GetDados(out var glosa, out var autorizacao);

            Assert.Null(glosa);
            Assert.Equal("autorizado", autorizacao.observacao);
        }

        /// <summary>
        /// Throws if the root element or its namespace does not match T.
        /// </summary>
        private static T Le<T>(string xml) => (T)new XmlSerializer(typeof(T)).Deserialize(new StringReader(xml));

        /// <summary>
        /// Uses the runtime type so the concrete message's XML attributes apply. Every comparison
        /// serializes both sides through this method, so declaration and formatting match.
        /// </summary>
        private static string Serializa(object mensagem)
        {
            var escrita = new StringWriter();
            new XmlSerializer(mensagem.GetType()).Serialize(escrita, mensagem);
            return escrita.ToString();
        }
    }
}
