/*
 * Builds TISS request messages and their parts, turns message objects into XML and back, and
 * converts between integer codes and generated enums whose members are named "Item" plus digits.
 * The two Get methods fill a message body and take its header from RetornaCabecalhoTransacao.
 * RetornaCt_solicitacaoProcedimento assembles a guide from objects made by
 * RetornaCt_guiaCabecalho, RetornaCt_beneficiarioDados and
 * RetornaCtm_spsadtSolicitacaoGuiaDadosSolicitante, so those are built first. Int-to-enum methods
 * add "Item" to the code and parse the name; enum-to-int methods remove "Item" and parse the rest.
 * No state is kept between calls, and timestamps come from DateTime.Now when each object is built.
 */
using Fenbetec.Dominio.Extensoes;
using System.Xml.Serialization;
using System;

namespace Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30500 {
    /// <summary>
    /// Has no fields. Many members are extension methods, so calls such as tabela.ToInt() or
    /// flag.BoolToSimNao() resolve here once this namespace is imported.
    /// </summary>
    public static class Util {

        /// <summary>
        /// The header carries dm_tipoTransacao.SOLIC_STATUS_PROTOCOLO with sequence "1".
        /// contratadoCodigoNaOperadora is used both as the header origin and as dadosPrestador.
        /// </summary>
        public static solicitacaoStatusProtocoloWS GetSolicitacaoStatusProtocolo(string contratadoNome, string contratadoCodigoNaOperadora, string convenioRegistroAns, string numeroProtocolo) {
            // The header origin uses ItemChoiceType and dadosPrestador uses ItemChoiceType1. These
            // are two different generated choice enums that both have a codigoPrestadorNaOperadora
            // member, so the value cannot be swapped between the two places.
            return new solicitacaoStatusProtocoloWS {
                cabecalho = RetornaCabecalhoTransacao(tipoTransacao: dm_tipoTransacao.SOLIC_STATUS_PROTOCOLO, sequencialTransacao: "1", identificacaoPrestador: contratadoCodigoNaOperadora, convenioRegistroAns: convenioRegistroAns, tipoIdentificacaoPrestador: ItemChoiceType.codigoPrestadorNaOperadora),
                solicitacaoStatusProtocolo = new ct_protocoloSolicitacaoStatus {
                    numeroProtocolo = numeroProtocolo,
                    dadosPrestador = new ct_contratadoDados {
                        Item = contratadoCodigoNaOperadora, ItemElementName = ItemChoiceType1.codigoPrestadorNaOperadora, nomeContratado = contratadoNome
                    }
                }
            };
        }

        /// <summary>
        /// Uses the same header pattern as GetSolicitacaoStatusProtocolo, but the transaction type
        /// is SOLIC_DEMONSTRATIVO_RETORNO and the body asks about exactly one protocol.
        /// </summary>
        public static solicitacaoDemonstrativoRetornoWS GetSolicitacaoDemonstrativoRetorno(string contratadoNome, string contratadoCodigoNaOperadora, string convenioRegistroAns, string numeroProtocolo) {
            var ret = new solicitacaoDemonstrativoRetornoWS();
            ret.cabecalho = RetornaCabecalhoTransacao(tipoTransacao: dm_tipoTransacao.SOLIC_DEMONSTRATIVO_RETORNO, sequencialTransacao: "1", identificacaoPrestador: contratadoCodigoNaOperadora, convenioRegistroAns: convenioRegistroAns, tipoIdentificacaoPrestador: ItemChoiceType.codigoPrestadorNaOperadora);
            // Item is set to the analysis variant of the demonstrative request. protocolos is a
            // one-element array holding numeroProtocolo, and dataSolicitacao is the time of the
            // call.
            ret.solicitacaoDemonstrativoRetorno = new ct_demonstrativoSolicitacao {
                Item = new ct_demonstrativoSolicitacaoDemonstrativoAnalise {
                    dadosPrestador = new ct_contratadoDados {
                        Item = contratadoCodigoNaOperadora, ItemElementName = ItemChoiceType1.codigoPrestadorNaOperadora, nomeContratado = contratadoNome
                    },
                    dataSolicitacao = DateTime.Now,
                    protocolos = new string[] {
                    numeroProtocolo
                }
                }
            };
            return ret;
        }

        /// <summary>
        /// Builds the header shared by outgoing messages. origem carries the provider code under
        /// the element chosen by tipoIdentificacaoPrestador, destino carries convenioRegistroAns,
        /// and Padrao is fixed to the version enum shown.
        /// </summary>
        public static cabecalhoTransacao RetornaCabecalhoTransacao(dm_tipoTransacao tipoTransacao, string sequencialTransacao, string identificacaoPrestador, string convenioRegistroAns, ItemChoiceType tipoIdentificacaoPrestador = ItemChoiceType.codigoPrestadorNaOperadora, bool sendLoginSenha = true) {
            // dataRegistroTransacao and horaRegistroTransacao each read DateTime.Now separately,
            // so the two values can differ by a few ticks. falhaNegocio is set to the same fixed
            // code for every header.
            var ret = new cabecalhoTransacao {
                identificacaoTransacao = new cabecalhoTransacaoIdentificacaoTransacao {
                    tipoTransacao = tipoTransacao,
                    sequencialTransacao = sequencialTransacao,
                    dataRegistroTransacao = DateTime.Now,
                    horaRegistroTransacao = DateTime.Now
                },
                falhaNegocio = dm_tipoGlosa.Item1001,
                origem = new cabecalhoTransacaoOrigem {
                    Item = new cabecalhoTransacaoOrigemIdentificacaoPrestador {
                        Item = identificacaoPrestador,
                        ItemElementName = tipoIdentificacaoPrestador
                    }
                },
                destino = new cabecalhoTransacaoDestino() {
                    Item = convenioRegistroAns
                },
                Padrao = dm_versao.Item30500
            };

            // When sendLoginSenha is false, loginSenhaPrestador is left unset. When it is true,
            // the block gets the fixed literal strings below.
            if (sendLoginSenha) {
                ret.loginSenhaPrestador = new ct_loginSenha {
                    loginPrestador = "LOGIN_PLACEHOLDER",
                    senhaPrestador = "SENHA_PLACEHOLDER"
                };
            }

            return ret;
        }

        /// <summary>
        /// xmlPadraoTiss receives the default serialization. The returned T is built from a second
        /// serialization that passes a blank XmlRootAttribute and is then read back as T, so T
        /// comes from a different XML text than the one handed out. The four overloads below repeat
        /// this for their message types.
        /// </summary>
        public static T Serialize<T>(this solicitacaoProcedimentoWS source, out string xmlPadraoTiss) {
            xmlPadraoTiss = source.ToXmlString();
            return source.ToXmlString(new XmlRootAttribute()).XmlToObject<T>();            
        }

        public static T Serialize<T>(this cancelaGuiaWS source, out string xmlPadraoTiss) {
            xmlPadraoTiss = source.ToXmlString();
            return source.ToXmlString(new XmlRootAttribute()).XmlToObject<T>();
        }

        public static T Serialize<T>(this solicitacaoStatusAutorizacaoWS source, out string xmlPadraoTiss) {
            xmlPadraoTiss = source.ToXmlString();
            return source.ToXmlString(new XmlRootAttribute()).XmlToObject<T>();
        }

        public static T Serialize<T>(this loteGuiasWS source, out string xmlPadraoTiss) {
            xmlPadraoTiss = source.ToXmlString();
            return source.ToXmlString(new XmlRootAttribute()).XmlToObject<T>();
        }

        public static T Serialize<T>(this pedidoElegibilidadeWS source, out string xmlPadraoTiss) {
            xmlPadraoTiss = source.ToXmlString();
            return source.ToXmlString(new XmlRootAttribute()).XmlToObject<T>();
        }

        /// <summary>
        /// Unlike the Serialize overloads, the root namespace is set here to the TISS schema
        /// namespace, and the same XML text is both returned through xmlPadraoTiss and deserialized
        /// into T.
        /// </summary>
        public static T SerializePadraoTiss<T>(object obj, out string xmlPadraoTiss) {
            xmlPadraoTiss = obj.ToXmlString(new XmlRootAttribute { Namespace = "http://www.ans.gov.br/padroes/tiss/schemas" });
            return xmlPadraoTiss.XmlToObject<T>();
        }        

        public static ct_guiaCabecalho RetornaCt_guiaCabecalho(string convenioRegistroAns, string numeroGuiaPrestador) {
            return new ct_guiaCabecalho {
                registroANS = convenioRegistroAns,
                numeroGuiaPrestador = numeroGuiaPrestador
            };            
        }

        /// <summary>
        /// atendimentoRn becomes S or N through BoolToSimNao. identificadorBeneficiario is always
        /// set to null.
        /// </summary>
        public static ct_beneficiarioDados RetornaCt_beneficiarioDados(string beneficiarioNumeroCartao, string beneficiarioNome, string beneficiarioNumeroCns, bool atendimentoRn) {
            return new ct_beneficiarioDados {
                numeroCarteira = beneficiarioNumeroCartao,
                atendimentoRN = BoolToSimNao(atendimentoRn),
                nomeBeneficiario = beneficiarioNome,
                numeroCNS = beneficiarioNumeroCns,
                identificadorBeneficiario = null
            };
        }

        /// <summary>
        /// Wraps a single SP/SADT solicitation guide that always has one requested procedure with
        /// quantity "1". tabelaCodigo goes through IntToEnumTabela, so 5 becomes Item05.
        /// caraterAtendimento is used without padding, so 1 becomes Item1. An unknown code makes
        /// Enum.Parse throw ArgumentException before anything is returned.
        /// </summary>
        public static ct_solicitacaoProcedimento RetornaCt_solicitacaoProcedimento(ct_guiaCabecalho ctguiaCabecalho, ct_beneficiarioDados ctbeneficiarioDados, ctm_spsadtSolicitacaoGuiaDadosSolicitante ctmSpsadtSolicitacaoGuiaDadosSolicitante, int tabelaCodigo, string procedimentoCodigo, string procedimentoDescricao, string executanteCodigoNaOperadora, string executanteNome, string executanteCnes, int caraterAtendimento) {            
            return new ct_solicitacaoProcedimento {
                Item = new ctm_spsadtSolicitacaoGuia {
                    cabecalhoSolicitacao = ctguiaCabecalho,
                    numeroGuiaPrincipal = null,
                    dadosBeneficiario = ctbeneficiarioDados,

                    dadosSolicitante = ctmSpsadtSolicitacaoGuiaDadosSolicitante,

                    caraterAtendimento = IntToEnumCaraterAtendimento(caraterAtendimento),
                    dataSolicitacao = DateTime.Now,
                    indicacaoClinica = null,
                    procedimentosSolicitados = new ctm_spsadtSolicitacaoGuiaProcedimentosSolicitados[]{new ctm_spsadtSolicitacaoGuiaProcedimentosSolicitados{
                                procedimento = new ct_procedimentoDados{
                                    codigoTabela = IntToEnumTabela(tabelaCodigo),
                                    codigoProcedimento = procedimentoCodigo,
                                    descricaoProcedimento = procedimentoDescricao
                                },
                                quantidadeSolicitada = "1"        
                    }},
                    dadosExecutante = new ctm_spsadtSolicitacaoGuiaDadosExecutante{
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
        /// The council code is padded to two digits (6 gives Item06), while the UF and CBO codes
        /// are used unpadded. Any code with no matching enum member throws ArgumentException.
        /// </summary>
        public static ctm_spsadtSolicitacaoGuiaDadosSolicitante RetornaCtm_spsadtSolicitacaoGuiaDadosSolicitante(string codigoPrestadorNaOperadora, string contratadoNome, string profissionalNome, int profissionalConselhoProfissional, string profissionalNumeroConselho, int profissionalUfConselho, int profissionalCbo) {
            return new ctm_spsadtSolicitacaoGuiaDadosSolicitante {
                contratadoSolicitante = new ct_contratadoDados {
                    Item = codigoPrestadorNaOperadora, ItemElementName = ItemChoiceType1.codigoPrestadorNaOperadora, nomeContratado = contratadoNome
                },
                profissionalSolicitante = new ct_contratadoProfissionalDados {
                    nomeProfissional = profissionalNome,
                    conselhoProfissional = IntToEnumConselhoProfissional(profissionalConselhoProfissional),
                    numeroConselhoProfissional = profissionalNumeroConselho,
                    UF = IntToEnumUf(profissionalUfConselho),
                    CBOS = IntToEnumCbo(profissionalCbo)
                }
            };
        }   
                
        public static int EnumFormaPagamentoToInt(dm_formaPagamento source) {
            // Gets the number from the member name, for example Item1 gives "1" and then 1. A
            // value that is not a defined member prints as its number, and the number is parsed
            // directly. A name that still has letters after "Item" is removed makes
            // Convert.ToInt32 throw FormatException. The same rule holds for each enum-to-int
            // method below.
            return Convert.ToInt32(source.ToString().Replace("Item", ""));
        }

        public static int EnumIndicadorDebitoCreditoToInt(dm_debitoCreditoIndicador source) {
            return Convert.ToInt32(source.ToString().Replace("Item", ""));
        }

        public static int EnumCodigoDebitoCreditoToInt(dm_debitoCreditoTipo source) {
            return Convert.ToInt32(source.ToString().Replace("Item", ""));
        }

        public static int ToInt(this dm_tipoGlosa source) {
            return Convert.ToInt32(source.ToString().Replace("Item", ""));
        }

        public static int ToInt(this dm_statusSolicitacao source) {
            return Convert.ToInt32(source.ToString().Replace("Item", ""));
        }

        public static dm_indicadorAcidente IndicacaoAcidenteParse(int source) {
            // The code is not padded, so 3 looks up Item3. Enum.Parse throws ArgumentException
            // when no member has that name.
            return (dm_indicadorAcidente)Enum.Parse(typeof(dm_indicadorAcidente), "Item" + source.ToString());
        }

        /// <summary>
        /// Maps false to N and true to S. As an extension it can be called as flag.BoolToSimNao().
        /// </summary>
        public static dm_simNao BoolToSimNao(this bool source) {
            if (source == false) {
                return dm_simNao.N;
            } else {
                return dm_simNao.S;
            }
        }

        public static dm_UF IntToEnumUf(this int source) {
            return (dm_UF)Enum.Parse(typeof(dm_UF), "Item" + source.ToString());
        }

        public static dm_caraterAtendimento IntToEnumCaraterAtendimento(int source) {
            return (dm_caraterAtendimento)Enum.Parse(typeof(dm_caraterAtendimento), "Item" + source.ToString());
        }

        /// <summary>
        /// The "00" format pads to at least two digits without cutting: 5 gives Item05 and 123
        /// gives Item123. ToInt on Item05 returns 5, so the two methods round-trip while dropping
        /// the leading zero.
        /// </summary>
        public static dm_tabela IntToEnumTabela(this int source) {
            return (dm_tabela)Enum.Parse(typeof(dm_tabela), "Item" + source.ToString("00"));
        }

        public static int ToInt(this dm_tabela source) {
            return Convert.ToInt32(source.ToString().Replace("Item", ""));
        }

        public static dm_conselhoProfissional IntToEnumConselhoProfissional(this int source) {
            return (dm_conselhoProfissional)Enum.Parse(typeof(dm_conselhoProfissional), "Item" + source.ToString("00"));
        }

        public static dm_CBOS IntToEnumCbo(this int source) {
            return (dm_CBOS)Enum.Parse(typeof(dm_CBOS), "Item" + source.ToString());
        }

        /// <summary>
        /// Builds the same name as IntToEnumCaraterAtendimento, so both return the same member for
        /// the same code.
        /// </summary>
        public static dm_caraterAtendimento CaraterAtendimentoParse(int source) {
            return (dm_caraterAtendimento)Enum.Parse(typeof(dm_caraterAtendimento), "Item" + source.ToString());
        }

        public static dm_tipoConsulta TipoConsultaParse(int source) {
            return (dm_tipoConsulta)Enum.Parse(typeof(dm_tipoConsulta), "Item" + source.ToString());
        }

        public static dm_tipoAtendimento TipoAtendimentoParse(int source) {
            // Padded to two digits like IntToEnumTabela, so 4 looks up Item04. TipoConsultaParse
            // and TipoInternacaoParse, by contrast, use the code without padding.
            return (dm_tipoAtendimento)Enum.Parse(typeof(dm_tipoAtendimento), "Item" + source.ToString("00"));
        }

        public static dm_tipoInternacao TipoInternacaoParse(int source) {
            return (dm_tipoInternacao)Enum.Parse(typeof(dm_tipoInternacao), "Item" + source.ToString());
        }

        public static dm_regimeInternacao RegimenternacaoParse(int source) {
            return (dm_regimeInternacao)Enum.Parse(typeof(dm_regimeInternacao), "Item" + source.ToString());
        }

        public static int ToInt(this dm_tipoGuia source) {
            return Convert.ToInt32(source.ToString().Replace("Item", ""));
        }

        public static int ToInt(this dm_statusCancelamento source) {
            return Convert.ToInt32(source.ToString().Replace("Item", ""));
        }

        public static string MotivosGlosaToString(this ct_motivoGlosa[] motivosGlosa) {
            // Returns null for a null or empty array, not an empty string.
            if (motivosGlosa == null || motivosGlosa.Length == 0) {
                return null;
            } else {
                string ret = string.Empty;
                // Each entry adds its code name with "Item" replaced by "Glosa: ", then "-", the
                // description, ";" and a newline. An entry named Item12 with description X
                // therefore gives "Glosa: 12-X;" plus a newline. The last newline is kept. Entries
                // are not null-checked, so a null element throws NullReferenceException.
                foreach (var i in motivosGlosa) {
                    ret += i.codigoGlosa.ToString().Replace("Item", "Glosa: ") + "-" + i.descricaoGlosa + ";" + Environment.NewLine;
                }

                return ret;
            }            
        }

        public static string MotivoGlosaToString(this ct_motivoGlosa motivoGlosa) {
            if (motivoGlosa == null) {
                return null;                
            } else {
                // Uses the same format as one entry of MotivosGlosaToString, but without the
                // trailing ";" and newline.
                return string.Empty + motivoGlosa.codigoGlosa.ToString().Replace("Item", "Glosa: ") + "-" + motivoGlosa.descricaoGlosa;
            }
        }

        /// <summary>
        /// Via de acesso da guia
        /// </summary>
        public static dm_viaDeAcesso ViaAcessoParse(int source) {
            // The int is appended without padding, so 2 looks up Item2.
            return (dm_viaDeAcesso)Enum.Parse(typeof(dm_viaDeAcesso), "Item" + source);
        }

        /// <summary>
        /// Código despesa da guia
        /// </summary>
        public static dm_outrasDespesas CodigoDespesaParse(int? source) {
            // Always puts a single zero before the value: 5 looks up Item05, but 12 looks up
            // Item012. A null source adds nothing, so the name becomes Item0.
            return (dm_outrasDespesas)Enum.Parse(typeof(dm_outrasDespesas), "Item0" + source);
        }

        /// <summary>
        /// Unidade de medida dos itens da guia
        /// </summary>
        public static dm_unidadeMedida IntToEnumUnidadeMedida(int source) {
            // Pads to three digits, so 36 looks up Item036. Unknown codes throw ArgumentException.
            return (dm_unidadeMedida)Enum.Parse(typeof(dm_unidadeMedida), "Item" + source.ToString("000"));
        }

        public static dm_grauPart IntToEnumGrauParticipacao(int source) {
            // Pads to two digits like IntToEnumTabela, so 1 looks up Item01.
            return (dm_grauPart)Enum.Parse(typeof(dm_grauPart), "Item" + source.ToString("00"));
        }

    }
}
