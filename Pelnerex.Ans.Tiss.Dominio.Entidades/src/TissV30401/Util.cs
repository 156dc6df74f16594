/*
 * Builds and converts objects for the TISS message schema, which holds health-insurance
 * transaction data. The request builders call RetornaCabecalhoTransacao to get a shared header and
 * nest the provider's data beneath it. The guide builders are assembled from the smaller factory
 * results: header, beneficiary and requester. The enum helpers map integers to and from generated
 * members named "Item" plus digits. They use string concatenation with Enum.Parse in one
 * direction, and strip "Item" and call Convert.ToInt32 in the other. Every method is static and
 * builds new objects on each call, with no shared state.
 */
using Fenbetec.Dominio.Extensoes;
using System;
using System.CodeDom.Compiler;
using System.Linq.Expressions;
using System.Xml.Serialization;

namespace Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30401
{
    public static class Util
    {
        /// <summary>
        /// The header and the body both carry contratadoCodigoNaOperadora. They use two distinct
        /// generated choice enums, ItemChoiceType and ItemChoiceType1, and each must be set so the
        /// serializer writes the Item string as the provider-code element.
        /// </summary>
        public static solicitacaoStatusProtocoloWS GetSolicitacaoStatusProtocolo(string contratadoNome, string contratadoCodigoNaOperadora, string convenioRegistroAns, string numeroProtocolo)
        {
            return new solicitacaoStatusProtocoloWS
            {
                cabecalho = RetornaCabecalhoTransacao(dm_tipoTransacao.SOLIC_STATUS_PROTOCOLO,
                                                    "1", contratadoCodigoNaOperadora, convenioRegistroAns, ItemChoiceType.codigoPrestadorNaOperadora),
                solicitacaoStatusProtocolo = new ct_protocoloSolicitacaoStatus
                {
                    numeroProtocolo = numeroProtocolo,
                    dadosPrestador = new ct_contratadoDados
                    {
                      Item = contratadoCodigoNaOperadora,
                      ItemElementName = ItemChoiceType1.codigoPrestadorNaOperadora,
                      nomeContratado = contratadoNome,
                    }
                }
            };
        }        
        
		/// <summary>
		/// This follows the same header and provider pattern as the status request. dataSolicitacao
		/// is the local time of the call. protocolos is a one-element array, so a null
		/// numeroProtocolo still produces an array with one null entry.
		/// </summary>
		public static solicitacaoDemonstrativoRetornoWS GetSolicitacaoDemonstrativoRetorno(string contratadoNome, string contratadoCodigoNaOperadora, string convenioRegistroAns, string numeroProtocolo)
        {
            return new solicitacaoDemonstrativoRetornoWS
            {
                cabecalho = RetornaCabecalhoTransacao(dm_tipoTransacao.SOLIC_DEMONSTRATIVO_RETORNO,
                                                    "1", contratadoCodigoNaOperadora, convenioRegistroAns, ItemChoiceType.codigoPrestadorNaOperadora),
                solicitacaoDemonstrativoRetorno = new ct_demonstrativoSolicitacao
                {
                    Item = new ct_demonstrativoSolicitacaoDemonstrativoAnalise
                    {
                        dadosPrestador = new ct_contratadoDados
                        {
                            Item = contratadoCodigoNaOperadora,
                            ItemElementName = ItemChoiceType1.codigoPrestadorNaOperadora,
                            nomeContratado = contratadoNome
                        },
                        dataSolicitacao = DateTime.Now,
                        protocolos = new[]
                        {
                            numeroProtocolo
                        }
                    }
                }
            };
        }

        /// <summary>
        /// Callers pass the sequence number as a string, and both builders above pass "1". The same
        /// DateTime.Now reading is not shared: date and time are taken by two separate calls. The
        /// date field is serialized as a date only. The time reaches XML through
        /// horaRegistroTransacaoString, formatted as HH:mm:sszzz, because the DateTime property
        /// itself is XML-ignored.
        /// </summary>
        public static cabecalhoTransacao RetornaCabecalhoTransacao(dm_tipoTransacao tipoTransacao, string sequencialTransacao,
            string identificacaoPrestador, string convenioRegistroAns, ItemChoiceType tipoIdentificacaoPrestador = ItemChoiceType.codigoPrestadorNaOperadora, bool sendLoginSenha = true)
        {
            // In origem, ItemElementName tells the serializer which choice element to emit for the
            // identification string. In destino, Item receives the operator registration code
            // unchanged.
            var cabecalho = new cabecalhoTransacao
            {
                identificacaoTransacao = new cabecalhoTransacaoIdentificacaoTransacao
                {
                    tipoTransacao = tipoTransacao,
                    sequencialTransacao = sequencialTransacao,
                    dataRegistroTransacao = DateTime.Now,
                    horaRegistroTransacao = DateTime.Now,
                },
                falhaNegocio = dm_tipoGlosa.Item1001,
                origem = new cabecalhoTransacaoOrigem
                {
                    Item = new cabecalhoTransacaoOrigemIdentificacaoPrestador
                    {
                        Item = identificacaoPrestador,
                        ItemElementName = tipoIdentificacaoPrestador
                    }
                },
                destino = new cabecalhoTransacaoDestino
                {
                    Item = convenioRegistroAns
                },
                Padrao = dm_versao.Item30401 // Versão 3.04.01
            };

            // Se for enviado para a ANS, em ambiente de HML, use os dados
            // de login/senha fornecidos para esse ambiente
            if (sendLoginSenha)
            {
                // This is set only when sendLoginSenha is true, which is the default. With false,
                // loginSenhaPrestador is left unset on the header.
                cabecalho.loginSenhaPrestador = new ct_loginSenha
                {
                    loginPrestador = "LOGIN_PLACEHOLDER",
                    senhaPrestador = "SENHA_PLACEHOLDER"
                };
            }

            return cabecalho;
        }

        /// <summary>
        /// This is a two-pass conversion. The out string is the extension's default XML for the
        /// message. The returned object comes from a second serialization with a blank
        /// XmlRootAttribute override, read back as T. T must therefore match the shape of that
        /// second XML, not the shape of xmlPadraoTiss.
        /// </summary>
        public static T Serialize<T>(this solicitacaoProcedimentoWS source, out string xmlPadraoTiss)
        {
            xmlPadraoTiss = source.ToXmlString();
            return source.ToXmlString(new XmlRootAttribute()).XmlToObject<T>();
        }

        /// <summary>
        /// This repeats the two-pass conversion above for a guide-cancellation message, and the
        /// overloads below do the same for the other message types.
        /// </summary>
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
        /// Unlike the overloads above, the returned object is parsed from the very string handed
        /// back to the caller. The root override fixes the TISS schema namespace, so T must declare
        /// its root in that namespace.
        /// </summary>
        public static T SerializePadraoTiss<T>(object obj, out string xmlPadraoTiss)
        {
            xmlPadraoTiss = obj.ToXmlString(new XmlRootAttribute()
            {
                Namespace = "http://www.ans.gov.br/padroes/tiss/schemas"
            });

            return xmlPadraoTiss.XmlToObject<T>();
        }

        public static ct_guiaCabecalho RetornaCt_guiaCabecalho(string convenioRegistroAns, string numeroGuiaPrestador)
        {
            return new ct_guiaCabecalho
            {
                registroANS = convenioRegistroAns,
                numeroGuiaPrestador = numeroGuiaPrestador
            };
        }

        /// <summary>
        /// atendimentoRn becomes S when true and N when false. identificadorBeneficiario is always
        /// left null here.
        /// </summary>
        public static ct_beneficiarioDados RetornaCt_beneficiarioDados(string beneficiarioNumeroCartao,
            string beneficiarioNome, string beneficiarioNumeroCns, bool atendimentoRn)
        {
            return new ct_beneficiarioDados
            {
                numeroCarteira = beneficiarioNumeroCartao,
                atendimentoRN = BoolToSimNao(atendimentoRn),
                nomeBeneficiario = beneficiarioNome,
                numeroCNS = beneficiarioNumeroCns,
                identificadorBeneficiario = null // nulo, pois atualmente foi obsoleto no padrão TISS
            };
        }

        /// <summary>
        /// The result wraps exactly one SP/SADT request guide, which holds a single procedure with
        /// quantity "1". tabelaCodigo is padded to two digits, so 5 gives Item05.
        /// caraterAtendimento is not padded, so 1 gives Item1. Any code with no matching enum
        /// member makes Enum.Parse throw ArgumentException before the object is built.
        /// </summary>
        public static ct_solicitacaoProcedimento RetornaCt_solicitacaoProcedimento(
            ct_guiaCabecalho ctguiaCabecalho, ct_beneficiarioDados ctbeneficiarioDados, 
            ctm_spsadtSolicitacaoGuiaDadosSolicitante ctmSpsadtSolicitacaoGuiaDadosSolicitante,
            int tabelaCodigo, string procedimentoCodigo, string procedimentoDescricao,
            string executanteCodigoNaOperadora, string executanteNome, string executanteCnes,
            int caraterAtendimento
            )
        {
            return new ct_solicitacaoProcedimento
            {
                Item = new ctm_spsadtSolicitacaoGuia
                {
                    cabecalhoSolicitacao = ctguiaCabecalho,
                    numeroGuiaPrincipal = null, // CAMPO [E]
                    dadosBeneficiario = ctbeneficiarioDados,
                    dadosSolicitante = ctmSpsadtSolicitacaoGuiaDadosSolicitante,
                    caraterAtendimento = IntToEnumCaraterAtendimento(caraterAtendimento),
                    dataSolicitacao = DateTime.Now,
                    indicacaoClinica = null, //CAMPO [E]
                    procedimentosSolicitados = new ctm_spsadtSolicitacaoGuiaProcedimentosSolicitados[] 
                    {
                        new ctm_spsadtSolicitacaoGuiaProcedimentosSolicitados
                        {
                            // codigoTabela goes through IntToEnumTabela. Its ToInt overload strips
                            // the padding back off, so Item05 round-trips to 5.
                            procedimento = new ct_procedimentoDados
                            {
                                codigoTabela = IntToEnumTabela(tabelaCodigo),
                                codigoProcedimento = procedimentoCodigo,
                                descricaoProcedimento = procedimentoDescricao
                            },
                            quantidadeSolicitada = "1"                         
                        }
                    },
                    dadosExecutante = new ctm_spsadtSolicitacaoGuiaDadosExecutante 
                    {
                        codigonaOperadora = executanteCodigoNaOperadora,
                        nomeContratado = executanteNome,
                        CNES = executanteCnes
                    },
                    anexoClinico = null, //CAMPO [E]
                    observacao = null //CAMPO [E]
                }
            };            
        }

        /// <summary>
        /// The council code is padded to two digits (6 gives Item06). UF and CBO codes are used
        /// unpadded (35 gives Item35). A value outside the generated members throws from
        /// Enum.Parse.
        /// </summary>
        public static ctm_spsadtSolicitacaoGuiaDadosSolicitante RetornaCtm_spsadtSolicitacaoGuiaDadosSolicitante(
            string codigoPrestadorNaOperadora, string contratadoNome, string profissionalNome,
            int profissionalConselhoProfissional, string profissionalNumeroConselho,
            int profissionalUfConselho, int profissionalCbo)
        {
            return new ctm_spsadtSolicitacaoGuiaDadosSolicitante
            {
                contratadoSolicitante =  new ct_contratadoDados
                {
                    Item = codigoPrestadorNaOperadora,
                    ItemElementName = ItemChoiceType1.codigoPrestadorNaOperadora,
                    nomeContratado = contratadoNome
                },
                profissionalSolicitante = new ct_contratadoProfissionalDados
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
        /// The member name loses every "Item" substring and the rest is parsed, so Item3 gives 3
        /// and Item05 gives 5. Leading zeros are lost. A member whose remaining text is not numeric
        /// makes Convert.ToInt32 throw FormatException.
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

        /// <summary>
        /// This uses the same strip-and-parse rule as EnumFormaPagamentoToInt. For example, a
        /// member named Item2 yields 2.
        /// </summary>
        public static int ToInt(this dm_tipoGlosa source)
        {
            return Convert.ToInt32(source.ToString().Replace("Item", ""));
        }

        public static int ToInt(this dm_statusSolicitacao source)
        {
            return Convert.ToInt32(source.ToString().Replace("Item", ""));
        }

        /// <summary>
        /// There is no padding, so 9 gives Item9. The "Item" prefix means the input is always
        /// matched by member name, never read as an underlying numeric value.
        /// </summary>
        public static dm_indicadorAcidente IndicacaoAcidenteParse(this int source)
        {
            return (dm_indicadorAcidente)Enum.Parse(typeof(dm_indicadorAcidente), "Item" + source);
        }

        public static dm_simNao BoolToSimNao(this bool source)
        {
            return source ? dm_simNao.S : dm_simNao.N;
        }

        /// <summary>
        /// There is no padding, so 35 gives Item35. A number that matches no state member throws
        /// ArgumentException.
        /// </summary>
        public static dm_UF IntToEnumUf(this int source)
        {
            return (dm_UF)Enum.Parse(typeof(dm_UF), "Item" + source);
        }

        public static dm_caraterAtendimento IntToEnumCaraterAtendimento(int source)
        {
            return (dm_caraterAtendimento)Enum.Parse(typeof(dm_caraterAtendimento), "Item" + source);
        }

        /// <summary>
        /// The "00" format pads to at least two digits: 5 gives Item05, 22 gives Item22 and 100
        /// gives Item100. Negative input gives Item-01, which matches no member and throws.
        /// </summary>
        public static dm_tabela IntToEnumTabela(this int source)
        {
            return (dm_tabela)Enum.Parse(typeof(dm_tabela), "Item" + source.ToString("00"));
        }
        
        public static int ToInt(this dm_tabela source)
        {
            return Convert.ToInt32(source.ToString().Replace("Item", ""));
        }

        /// <summary>
        /// This uses the same two-digit padding as IntToEnumTabela.
        /// </summary>
        public static dm_conselhoProfissional IntToEnumConselhoProfissional(this int source)
        {
            return (dm_conselhoProfissional)Enum.Parse(typeof(dm_conselhoProfissional), "Item" + source.ToString("00"));
        }

        public static dm_CBOS IntToEnumCbo(this int source)
        {
            return (dm_CBOS)Enum.Parse(typeof(dm_CBOS), "Item" + source);
        }
        
        /// <summary>
        /// This gives the same result as IntToEnumCaraterAtendimento, exposed as an extension on
        /// int.
        /// </summary>
        public static dm_caraterAtendimento CaraterAtendimentoParse(this int source)
        {
            return (dm_caraterAtendimento)Enum.Parse(typeof(dm_caraterAtendimento), "Item" + source);
        }

        public static dm_tipoConsulta TipoConsultaParse(int source)
        {
            return (dm_tipoConsulta)Enum.Parse(typeof(dm_tipoConsulta), "Item" + source);
        }

        /// <summary>
        /// This pads to two digits, so 4 gives Item04. The neighbouring parsers for consultation,
        /// hospitalization type and regime do not pad.
        /// </summary>
        public static dm_tipoAtendimento TipoAtendimentoParse(this int source)
        {
            return (dm_tipoAtendimento)Enum.Parse(typeof(dm_tipoAtendimento), "Item" + source.ToString("00"));
        }

        public static dm_tipoInternacao TipoInternacaoParse(int source)
        {
            return (dm_tipoInternacao)Enum.Parse(typeof(dm_tipoInternacao), "Item" + source);
        }

        public static dm_regimeInternacao RegimenternacaoParse(int source)
        {
            return (dm_regimeInternacao)Enum.Parse(typeof(dm_regimeInternacao), "Item" + source);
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
        /// Null or empty input returns null, not an empty string. Each reason becomes "Glosa: "
        /// plus the code digits, a dash, the description and a semicolon, followed by
        /// Environment.NewLine. A single reason coded Item12 with description X therefore yields
        /// "Glosa: 12-X;" and a newline.
        /// </summary>
        public static string MotivosGlosaToString(this ct_motivoGlosa[] motivosGlosa)
        {
            if (motivosGlosa == null || motivosGlosa.Length == 0)
                return null;

            var stringGlosa = string.Empty;
            foreach (var motivoGlosa in motivosGlosa)
            {
                stringGlosa += $"{motivoGlosa.codigoGlosa.ToString().Replace("Item", "Glosa: ")}-{motivoGlosa.descricaoGlosa};" + Environment.NewLine;
            }

            return stringGlosa;
        }

        /// <summary>
        /// This uses the same formatting as MotivosGlosaToString for one reason, without the
        /// trailing semicolon or newline. Null input returns null.
        /// </summary>
        public static string MotivoGlosaToString(this ct_motivoGlosa motivoGlosa)
        {
            if (motivoGlosa == null)
                return null;

            var stringGlosa = string.Empty;
            stringGlosa += $"{motivoGlosa.codigoGlosa.ToString().Replace("Item", "Glosa: ")}-{motivoGlosa.descricaoGlosa}";

            return stringGlosa;
        }

        /// <summary>
        /// The number is appended unpadded after "Item".
        /// </summary>
        public static dm_viaDeAcesso ViaAcessoParse(int source)
        {
            return (dm_viaDeAcesso)Enum.Parse(typeof(dm_viaDeAcesso), "Item" + source);
        }

        /// <summary>
        /// A literal "Item0" is prepended instead of width padding. So 1 gives Item01 and 12 gives
        /// Item012. A null value concatenates as empty text, giving just "Item0".
        /// </summary>
        public static dm_outrasDespesas CodigoDespesaParse(int? source)
        {
            return (dm_outrasDespesas)Enum.Parse(typeof(dm_outrasDespesas), "Item0" + source);
        }

        /// <summary>
        /// This pads to three digits, so 36 gives Item036 and 5 gives Item005.
        /// </summary>
        public static dm_unidadeMedida IntToEnumUnidadeMedida(int source)
        {
            return (dm_unidadeMedida)Enum.Parse(typeof(dm_unidadeMedida), "Item" + source.ToString("000"));
        }

        /// <summary>
        /// This pads to two digits, so 0 gives Item00 and 7 gives Item07. A value with no matching
        /// member throws ArgumentException.
        /// </summary>
        public static dm_grauPart IntToEnumGrauParticipacao(int source)
        {
            return (dm_grauPart)Enum.Parse(typeof(dm_grauPart), "Item" + source.ToString("00"));
        }        
    }
}
