/*
 * Builds request message objects (transaction headers, provider and beneficiary blocks, SP/SADT
 * request guides) and converts schema enums to and from integers or text. The enum helpers rely on
 * member names made of "Item" plus a numeric code. Integer-to-enum builds that name, zero-padded
 * as each enum needs, and calls Enum.Parse. Enum-to-integer strips "Item" and calls
 * Convert.ToInt32. The message builders get their header from RetornaCabecalhoTransacao, and the
 * Serialize helpers turn a message into XML text with the Fenbetec extensions and read it back as
 * another type T.
 */
using System;
using System.Xml.Serialization;
using Fenbetec.Dominio.Extensoes;

namespace Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30301
{
    public static class Util
    {
        /// <summary>
        /// Builds a statement request for a single protocol, with sequence "1" in the header.
        /// contratadoCodigoNaOperadora feeds both the header origin and dadosPrestador, so both
        /// carry the same provider code. dataSolicitacao is taken from local DateTime.Now at call
        /// time.
        /// </summary>
        public static solicitacaoDemonstrativoRetornoWS GetSolicitacaoDemonstrativoRetorno(string contratadoNome, string contratadoCodigoNaOperadora, string convenioRegistroAns, string numeroProtocolo)
        {
            return new solicitacaoDemonstrativoRetornoWS()
            {
                cabecalho = RetornaCabecalhoTransacao(dm_tipoTransacao.SOLIC_DEMONSTRATIVO_RETORNO, "1", contratadoCodigoNaOperadora, convenioRegistroAns),
                solicitacaoDemonstrativoRetorno = new ct_demonstrativoSolicitacao()
                {
                    Item = new ct_demonstrativoSolicitacaoDemonstrativoAnalise()
                    {
                        dadosPrestador = new ct_contratadoDados() { Item = contratadoCodigoNaOperadora, ItemElementName = ItemChoiceType1.codigoPrestadorNaOperadora, nomeContratado = contratadoNome },
                        dataSolicitacao = DateTime.Now,
                        protocolos = new string[] { numeroProtocolo },
                    },
                }
            };
        }

        /// <summary>
        /// Same shape as GetSolicitacaoDemonstrativoRetorno but for a protocol status query, with
        /// the protocol number set directly instead of in an array.
        /// </summary>
        public static solicitacaoStatusProtocoloWS GetSolicitacaoStatusProtocolo(string contratadoNome, string contratadoCodigoNaOperadora, string convenioRegistroAns, string numeroProtocolo)
        {
            return new solicitacaoStatusProtocoloWS()
            {
                cabecalho = RetornaCabecalhoTransacao(dm_tipoTransacao.SOLIC_STATUS_PROTOCOLO, "1", contratadoCodigoNaOperadora, convenioRegistroAns),
                solicitacaoStatusProtocolo = new ct_protocoloSolicitacaoStatus()
                {
                    numeroProtocolo = numeroProtocolo,
                    dadosPrestador = new ct_contratadoDados() { Item = contratadoCodigoNaOperadora, ItemElementName = ItemChoiceType1.codigoPrestadorNaOperadora, nomeContratado = contratadoNome },
                }
            };
        }

        /// <summary>
        /// identificacaoPrestador is written under the element chosen by
        /// tipoIdentificacaoPrestador, by default the provider code at the operator. falhaNegocio
        /// is assigned, but falhaNegocioSpecified stays false, so XmlSerializer leaves that element
        /// out of the output. loginSenhaPrestador is left null.
        /// </summary>
        public static cabecalhoTransacao RetornaCabecalhoTransacao(dm_tipoTransacao tipoTransacao, string sequencialTransacao, string identificacaoPrestador, string convenioRegistroAns,
            ItemChoiceType tipoIdentificacaoPrestador = ItemChoiceType.codigoPrestadorNaOperadora)
        {
            return new cabecalhoTransacao()
            {
                identificacaoTransacao = new cabecalhoTransacaoIdentificacaoTransacao()
                {
                    tipoTransacao = tipoTransacao,
                    sequencialTransacao = sequencialTransacao,
                    dataRegistroTransacao = DateTime.Now,
                    horaRegistroTransacao = DateTime.Now
                },
                falhaNegocio = dm_tipoGlosa.Item1001,
                origem = new cabecalhoTransacaoOrigem()
                {
                    Item = new cabecalhoTransacaoOrigemIdentificacaoPrestador()
                    {
                        Item = identificacaoPrestador,
                        ItemElementName = tipoIdentificacaoPrestador
                    }
                },
                destino = new cabecalhoTransacaoDestino()
                {
                    Item = convenioRegistroAns
                },
                Padrao = dm_versao.Item30301
            };
        }

        /// <summary>
        /// Returns two renderings. The out string comes from ToXmlString with no root override. The
        /// returned T is built from a second rendering with an empty XmlRootAttribute override,
        /// parsed by XmlToObject, so T must match that second form. The four overloads below repeat
        /// this for other message types.
        /// </summary>
        public static T Serialize<T>(this solicitacaoProcedimentoWS source, out string xmlPadraoTiss)
        {
            xmlPadraoTiss = source.ToXmlString();
            return source.ToXmlString(new XmlRootAttribute()).XmlToObject<T>();
        }

        public static T Serialize<T>(this cancelaGuiaWS source, out string xmlPadraoTiss)
        {
            xmlPadraoTiss = source.ToXmlString();
            return source.ToXmlString(new XmlRootAttribute()).XmlToObject<T>();
        }

        public static T Serialize<T>(this solicitacaoStatusAutorizacaoWS source, out string xmlPadraoTiss)
        {
            xmlPadraoTiss = source.ToXmlString();
            return source.ToXmlString(new XmlRootAttribute()).XmlToObject<T>();
        }

        public static T Serialize<T>(this loteGuiasWS source, out string xmlPadraoTiss)
        {
            xmlPadraoTiss = source.ToXmlString();
            return source.ToXmlString(new XmlRootAttribute()).XmlToObject<T>();
        }

        public static T Serialize<T>(this pedidoElegibilidadeWS source, out string xmlPadraoTiss)
        {
            xmlPadraoTiss = source.ToXmlString();
            return source.ToXmlString(new XmlRootAttribute()).XmlToObject<T>();
        }

        /// <summary>
        /// Unlike the Serialize overloads, the root is overridden with the ANS schema namespace,
        /// and that same string is both returned through xmlPadraoTiss and deserialized. T must
        /// therefore accept that namespace on its root.
        /// </summary>
        public static T SerializePadraoTiss<T>(this object obj, out string xmlPadraoTiss)
        {
            xmlPadraoTiss = obj.ToXmlString(new XmlRootAttribute() { Namespace = "http://www.ans.gov.br/padroes/tiss/schemas" });
            return xmlPadraoTiss.XmlToObject<T>();
        }

        public static ct_guiaCabecalho RetornaCt_guiaCabecalho(string convenioRegistroAns, string numeroGuiaPrestador)
        {
            return new ct_guiaCabecalho()
            {
                registroANS = convenioRegistroAns,
                numeroGuiaPrestador = numeroGuiaPrestador
            };
        }

        /// <summary>
        /// atendimentoRn goes through BoolToSimNao (true to S, false to N), and
        /// identificadorBeneficiario is set to null explicitly.
        /// </summary>
        public static ct_beneficiarioDados RetornaCt_beneficiarioDados(string beneficiarioNumeroCartao, string beneficiarioNome, string beneficiarioNumeroCns, bool atendimentoRn)
        {
            return new ct_beneficiarioDados()
            {
                numeroCarteira = beneficiarioNumeroCartao,
                atendimentoRN = BoolToSimNao(atendimentoRn),
                nomeBeneficiario = beneficiarioNome,
                numeroCNS = beneficiarioNumeroCns,
                identificadorBeneficiario = null
            };
        }

        /// <summary>
        /// The guide carries exactly one requested procedure, with quantity "1".
        /// numeroGuiaPrincipal, indicacaoClinica, anexoClinico and observacao are set to null.
        /// </summary>
        public static ct_solicitacaoProcedimento RetornaCt_solicitacaoProcedimento(ct_guiaCabecalho ctguiaCabecalho, ct_beneficiarioDados ctbeneficiarioDados, ctm_spsadtSolicitacaoGuiaDadosSolicitante ctmSpsadtSolicitacaoGuiaDadosSolicitante,
            int tabelaCodigo, string procedimentoCodigo, string procedimentoDescricao, string executanteCodigoNaOperadora, string executanteNome, string executanteCnes)
        {
            return new ct_solicitacaoProcedimento()
            {
                Item = new ctm_spsadtSolicitacaoGuia()
                {
                    cabecalhoSolicitacao = ctguiaCabecalho,
                    numeroGuiaPrincipal = null,
                    dadosBeneficiario = ctbeneficiarioDados,
                    dadosSolicitante = ctmSpsadtSolicitacaoGuiaDadosSolicitante,
                    caraterAtendimento = dm_caraterAtendimento.Item1, // Eletivo
                    dataSolicitacao = DateTime.Now,
                    indicacaoClinica = null,
                    procedimentosSolicitados = new[]
                    {
                        new ctm_spsadtSolicitacaoGuiaProcedimentosSolicitados()
                        {
                            // IntToEnumTabela pads to two digits, so tabelaCodigo 5 looks up
                            // "Item05" and 22 looks up "Item22". A code with no matching member
                            // makes Enum.Parse throw ArgumentException while the guide is being
                            // built.
                            procedimento = new ct_procedimentoDados()
                            {
                                codigoTabela = IntToEnumTabela(tabelaCodigo),
                                codigoProcedimento = procedimentoCodigo,
                                descricaoProcedimento = procedimentoDescricao
                            },
                            quantidadeSolicitada = "1"
                        },
                    },
                    dadosExecutante = new ctm_spsadtSolicitacaoGuiaDadosExecutante()
                    {
                        codigonaOperadora = executanteCodigoNaOperadora,
                        nomeContratado = executanteNome,
                        CNES = executanteCnes
                    },
                    anexoClinico = null,
                    observacao = null
                }
            };
        }

        /// <summary>
        /// Each enum field uses its own padding. The council code is padded to two digits, while UF
        /// and CBO are used unpadded. A value with no matching member throws ArgumentException from
        /// Enum.Parse.
        /// </summary>
        public static ctm_spsadtSolicitacaoGuiaDadosSolicitante RetornaCtm_spsadtSolicitacaoGuiaDadosSolicitante(string codigoPrestadorNaOperadora, string contratadoNome, string profissionalNome, int profissionalConselhoProfissional, string profissionalNumeroConselho, int profissionalUfConselho, int profissionalCbo)
        {
            return new ctm_spsadtSolicitacaoGuiaDadosSolicitante()
            {
                contratadoSolicitante = new ct_contratadoDados()
                {
                    Item = codigoPrestadorNaOperadora,
                    ItemElementName = ItemChoiceType1.codigoPrestadorNaOperadora,
                    nomeContratado = contratadoNome
                },
                profissionalSolicitante = new ct_contratadoProfissionalDados()
                {
                    nomeProfissional = profissionalNome,
                    conselhoProfissional = IntToEnumConselhoProfissional(profissionalConselhoProfissional),
                    numeroConselhoProfissional = profissionalNumeroConselho,
                    UF = IntToEnumUf(profissionalUfConselho),
                    CBOS = IntToEnumCbo(profissionalCbo)
                }
            };
        }

        /// <summary>
        /// Works for any enum named "Item" plus digits. For example, Item05 becomes "05" and then
        /// 5, so leading zeros are lost, and IntToEnumTabela(5) turns 5 back into Item05. A member
        /// whose name is not numeric once "Item" is removed makes Convert.ToInt32 throw
        /// FormatException. The ToInt overloads below use the same rule.
        /// </summary>
        public static int EnumFormaPagamentoToInt(dm_formaPagamento source)
        {
            return Convert.ToInt32(source.ToString().Replace("Item", ""));
        }

        public static int EnumIndicadorDebitoCreditoToInt(dm_debitoCreditoIndicador source)
        {
            return Convert.ToInt32(source.ToString().Replace("Item", ""));
        }


        public static int EnumCodigoDebitoCreditoToInt(dm_debitoCreditoTipo source)
        {
            return Convert.ToInt32(source.ToString().Replace("Item", ""));
        }

        public static int ToInt(this dm_tipoGlosa source)
        {
            return Convert.ToInt32(source.ToString().Replace("Item", ""));
        }

        public static int ToInt(this dm_statusSolicitacao source)
        {
            return Convert.ToInt32(source.ToString().Replace("Item", ""));
        }

        /// <summary>
        /// No padding here: 3 looks up "Item3". Enum.Parse throws ArgumentException when no member
        /// has that name.
        /// </summary>
        public static dm_indicadorAcidente IndicacaoAcidenteParse(this int source)
        {
            return (dm_indicadorAcidente)Enum.Parse(typeof(dm_indicadorAcidente), "Item" + source.ToString());
        }

        public static dm_simNao BoolToSimNao(this bool source)
        {
            return source ? dm_simNao.S : dm_simNao.N;
        }

        public static dm_UF IntToEnumUf(this int source)
        {
            // The integer is appended unpadded, so 5 looks up "Item5", not "Item05".
            return (dm_UF)Enum.Parse(typeof(dm_UF), "Item" + source);
        }

        public static dm_tabela IntToEnumTabela(this int source)
        {
            // The "00" format pads only below 10: 7 gives "Item07" and 123 gives "Item123". A
            // negative value formats as "-07", so the lookup becomes "Item-07".
            return (dm_tabela)Enum.Parse(typeof(dm_tabela), "Item" + source.ToString("00"));
        }

        public static int ToInt(this dm_tabela source)
        {
            return Convert.ToInt32(source.ToString().Replace("Item", ""));
        }

        public static dm_conselhoProfissional IntToEnumConselhoProfissional(this int source)
        {
            return (dm_conselhoProfissional)Enum.Parse(typeof(dm_conselhoProfissional), "Item" + source.ToString("00"));
        }

        public static dm_CBOS IntToEnumCbo(this int source)
        {
            return (dm_CBOS)Enum.Parse(typeof(dm_CBOS), "Item" + source);
        }

        public static dm_caraterAtendimento CaraterAtendimentoParse(this int source)
        {
            return (dm_caraterAtendimento)Enum.Parse(typeof(dm_caraterAtendimento), "Item" + source);
        }

        public static dm_tipoConsulta TipoConsultaParse(this int source)
        {
            return (dm_tipoConsulta)Enum.Parse(typeof(dm_tipoConsulta), "Item" + source);
        }

        public static dm_tipoAtendimento TipoAtendimentoParse(this int source)
        {
            // Two-digit padding like IntToEnumTabela: 4 looks up "Item04".
            return (dm_tipoAtendimento)Enum.Parse(typeof(dm_tipoAtendimento), "Item" + source.ToString("00"));
        }

        public static int ToInt(this dm_tipoGuia source)
        {
            return Convert.ToInt32(source.ToString().Replace("Item", ""));
        }

        public static int ToInt(this dm_statusCancelamento source)
        {
            return Convert.ToInt32(source.ToString().Replace("Item", ""));
        }

        /// <summary>
        /// Each motive becomes its code name with "Item" replaced by "Glosa: ", then "-", the
        /// description, ";" and a newline. For example, a code ItemNNNN with description D gives
        /// "Glosa: NNNN-D;" followed by the newline. A null or empty array returns null rather than
        /// an empty string. A null element in the array throws NullReferenceException.
        /// </summary>
        public static string MotivosGlosaToString(this ct_motivoGlosa[] motivosGlosa)
        {
            if (motivosGlosa == null || motivosGlosa.Length == 0)
                return null;

            // Repeated string concatenation creates a new string on every pass, which is linear
            // work per motive.
            var str = string.Empty;
            foreach (var motivoGlosa in motivosGlosa)
                str += motivoGlosa.codigoGlosa.ToString().Replace("Item", "Glosa: ") + "-" + motivoGlosa.descricaoGlosa + ";" + Environment.NewLine;

            return str;
        }

        public static string MotivoGlosaToString(this ct_motivoGlosa motivoGlosa)
        {
            if (motivoGlosa == null)
                return null;

            // Uses the same format as MotivosGlosaToString but without the trailing ";" and
            // newline. A null motive returns null.
            return string.Empty + motivoGlosa.codigoGlosa.ToString().Replace("Item", "Glosa: ") + "-" + motivoGlosa.descricaoGlosa;
        }

        public static dm_viaDeAcesso ViaAcessoParse(int source)
        {
            return (dm_viaDeAcesso)Enum.Parse(typeof(dm_viaDeAcesso), "Item" + source);
        }

        /// <summary>
        /// The prefix already holds one zero, so 1 looks up "Item01" but 12 looks up "Item012". A
        /// null source concatenates as an empty string, so the lookup is for the bare "Item0".
        /// </summary>
        public static dm_outrasDespesas CodigoDespesaParse(int? source)
        {
            return (dm_outrasDespesas)Enum.Parse(typeof(dm_outrasDespesas), "Item0" + source);
        }

        public static dm_unidadeMedida IntToEnumUnidadeMedida(int source)
        {
            // Pads to three digits: 36 looks up "Item036" and 5 looks up "Item005".
            return (dm_unidadeMedida)Enum.Parse(typeof(dm_unidadeMedida), "Item" + source.ToString("000"));
        }

        public static dm_grauPart IntToEnumGrauParticipacao(int source)
        {
            // Pads to two digits like the council and table helpers: 8 looks up "Item08".
            return (dm_grauPart)Enum.Parse(typeof(dm_grauPart), "Item" + source.ToString("00"));
        }
    }
}
