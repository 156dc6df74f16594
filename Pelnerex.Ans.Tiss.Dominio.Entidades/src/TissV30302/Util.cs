/*
 * Static helpers that build the request objects for this schema's web-service messages and convert
 * between plain values and the schema's generated enums. GetSolicitacaoStatusProtocolo and
 * GetSolicitacaoDemonstrativoRetorno each call RetornaCabecalhoTransacao for the shared
 * transaction header, then fill their body with the same prestador code and name. The guide
 * builders compose: the results of RetornaCt_guiaCabecalho, RetornaCt_beneficiarioDados and
 * RetornaCtm_spsadtSolicitacaoGuiaDadosSolicitante are the inputs of
 * RetornaCt_solicitacaoProcedimento. The enum helpers assume members named "Item" followed by the
 * code's digits. The Serialize helpers turn a message into XML and read that XML back as a
 * caller-chosen type. Nothing is shared between calls; each call builds new objects and takes its
 * timestamps from DateTime.Now.
 */
using Fenbetec.Dominio.Extensoes;
using System;
using System.Xml.Serialization;

namespace Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30302
{
    public static class Util
    {
        /// <summary>
        /// Builds a status-of-protocol request: the header identifies the prestador by
        /// contratadoCodigoNaOperadora and targets convenioRegistroAns, and the body repeats that
        /// code with contratadoNome beside the protocol number being queried.
        /// </summary>
        public static solicitacaoStatusProtocoloWS GetSolicitacaoStatusProtocolo(string contratadoNome,string contratadoCodigoNaOperadora ,string convenioRegistroAns, string numeroProtocolo)
        {
            var solicitacaoStatusProtocolo = new solicitacaoStatusProtocoloWS();
            // The sequencial is always the literal "1", and the optional parameters keep their
            // defaults, so the origin is typed as codigoPrestadorNaOperadora and login data is
            // attached.
            solicitacaoStatusProtocolo.cabecalho = RetornaCabecalhoTransacao(dm_tipoTransacao.SOLIC_STATUS_PROTOCOLO, "1", contratadoCodigoNaOperadora, convenioRegistroAns);

            solicitacaoStatusProtocolo.solicitacaoStatusProtocolo = new ct_protocoloSolicitacaoStatus
            {
                numeroProtocolo = numeroProtocolo,
                dadosPrestador = new ct_contratadoDados
                {
                    Item = contratadoCodigoNaOperadora,
                    ItemElementName = ItemChoiceType1.codigoPrestadorNaOperadora,
                    nomeContratado = contratadoNome
                }
            };

            return solicitacaoStatusProtocolo;
        }

        /// <summary>
        /// Builds a return-statement request for one protocol, using the same header call and
        /// contratado block as GetSolicitacaoStatusProtocolo, wrapped in the analysis variant of
        /// ct_demonstrativoSolicitacao.
        /// </summary>
        public static solicitacaoDemonstrativoRetornoWS GetSolicitacaoDemonstrativoRetorno(string contratadoNome,
                                                                                 string contratadoCodigoNaOperadora,
                                                                                 string convenioRegistroAns,
                                                                                 string numeroProtocolo)
        {
            var solicitacaoDemonstrativoRetorno = new solicitacaoDemonstrativoRetornoWS();
            solicitacaoDemonstrativoRetorno.cabecalho = RetornaCabecalhoTransacao(dm_tipoTransacao.SOLIC_DEMONSTRATIVO_RETORNO, "1", contratadoCodigoNaOperadora, convenioRegistroAns);

            solicitacaoDemonstrativoRetorno.solicitacaoDemonstrativoRetorno = new ct_demonstrativoSolicitacao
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
                    protocolos = new []{numeroProtocolo}
                }
            };

            return solicitacaoDemonstrativoRetorno;
        }

        /// <summary>
        /// Assembles the transaction header shared by every outgoing message: transaction type and
        /// sequencial, registration date and time, prestador origin, operator destination by ANS
        /// registration, the fixed standard version and, optionally, login data.
        /// </summary>
        public static cabecalhoTransacao RetornaCabecalhoTransacao(dm_tipoTransacao tipoTransacao,
                                                                   string sequencialTransacao,
                                                                   string identificacaoPrestador,
                                                                   string convenioRegistroAns,
                                                                   ItemChoiceType tipoIdentificacaoPrestador = ItemChoiceType.codigoPrestadorNaOperadora,
                                                                   bool sendLoginSenha = true)
        {
            var cabecalho = new cabecalhoTransacao
            {
                identificacaoTransacao = new cabecalhoTransacaoIdentificacaoTransacao
                {
                    tipoTransacao = tipoTransacao,
                    sequencialTransacao = sequencialTransacao,
                    dataRegistroTransacao = DateTime.Now,
                    horaRegistroTransacao = DateTime.Now,

                },

                // Sempre registrar o erro de negócio Código 1001
                falhaNegocio = dm_tipoGlosa.Item1001,

                origem = new cabecalhoTransacaoOrigem
                {
                    Item = new cabecalhoTransacaoOrigemIdentificacaoPrestador
                    {
                        Item = identificacaoPrestador,
                        ItemElementName = tipoIdentificacaoPrestador
                    }
                },

                destino = new cabecalhoTransacaoDestino { Item = convenioRegistroAns },

                //Sempre a versão 3.03.02
                Padrao = dm_versao.Item30302,
            };

            // With sendLoginSenha false, loginSenhaPrestador stays null and, since that property
            // carries no IsNullable setting, XmlSerializer writes no element for it; with true,
            // the fixed literal strings below are sent.
            if (sendLoginSenha)
            {
                cabecalho.loginSenhaPrestador = new ct_loginSenha
                {
                    loginPrestador = "LOGIN_PRESTADOR",
                    senhaPrestador = "SENHA_PRESTADOR"
                };
            }
            return cabecalho;
        }

        /// <summary>
        /// Produces two XML strings from the message: the out parameter gets the default
        /// serialization, and the returned T is read from a second serialization that passes an
        /// XmlRootAttribute with no namespace set. The four overloads below repeat this body for
        /// the other message types.
        /// </summary>
        public static T Serialize<T>(this solicitacaoProcedimentoWS source, out string xmlPadraoTiss)
        {
            xmlPadraoTiss = source.ToXmlString();
            var result = source.ToXmlString(new XmlRootAttribute());
            return result.XmlToObject<T>();
        }

        public static T Serialize<T>(this cancelaGuiaWS source, out string xmlPadraoTiss)
        {
            xmlPadraoTiss = source.ToXmlString();
            var result = source.ToXmlString(new XmlRootAttribute());
            return result.XmlToObject<T>();
        }

        public static T Serialize<T>(this solicitacaoStatusAutorizacaoWS source, out string xmlPadraoTiss)
        {
            xmlPadraoTiss = source.ToXmlString();
            var result = source.ToXmlString(new XmlRootAttribute());
            return result.XmlToObject<T>();
        }

        public static T Serialize<T>(this loteGuiasWS source, out string xmlPadraoTiss)
        {
            xmlPadraoTiss = source.ToXmlString();
            var result = source.ToXmlString(new XmlRootAttribute());
            return result.XmlToObject<T>();
        }

        public static T Serialize<T>(this pedidoElegibilidadeWS source, out string xmlPadraoTiss)
        {
            xmlPadraoTiss = source.ToXmlString();
            var result = source.ToXmlString(new XmlRootAttribute());
            return result.XmlToObject<T>();
        }

        /// <summary>
        /// Unlike the Serialize overloads, this serializes once with the root namespace set to the
        /// TISS schemas namespace, and the same string is both returned through the out parameter
        /// and deserialized into T.
        /// </summary>
        public static T SerializePadraoTiss<T>(object obj, out string xmlPadraoTiss)
        {
            xmlPadraoTiss = obj.ToXmlString(new XmlRootAttribute() { Namespace = "http://www.ans.gov.br/padroes/tiss/schemas" });
            return xmlPadraoTiss.XmlToObject<T>();
        }

        public static ct_guiaCabecalho RetornaCt_guiaCabecalho(string convenioRegistroAns, string numeroGuiaPrestador)
        {
            return new ct_guiaCabecalho
            {
                registroANS = convenioRegistroAns,
                numeroGuiaPrestador = numeroGuiaPrestador,
            };
        }
        /// <summary>
        /// Turns the newborn flag into the S/N enum through BoolToSimNao and leaves
        /// identificadorBeneficiario null, so the beneficiary is identified only by card number,
        /// name and CNS.
        /// </summary>
        public static ct_beneficiarioDados RetornaCt_beneficiarioDados(string beneficiarioNumeroCartao,
                                                                       string beneficiarioNome,
                                                                       string beneficiarioNumeroCns,
                                                                       bool atendimentoRn)
        {
            return new ct_beneficiarioDados
            {
                numeroCarteira = beneficiarioNumeroCartao,
                atendimentoRN = BoolToSimNao(atendimentoRn),
                nomeBeneficiario = beneficiarioNome,
                numeroCNS = beneficiarioNumeroCns,
                identificadorBeneficiario = null
            };
        }
        /// <summary>
        /// Wraps one SP/SADT request guide with a single requested procedure. The table code goes
        /// through IntToEnumTabela (two-digit padding) and the carater through
        /// IntToEnumCaraterAtendimento (no padding); a code with no matching enum member makes
        /// Enum.Parse throw ArgumentException before anything is returned. dataSolicitacao is the
        /// local time at the call.
        /// </summary>
        public static ct_solicitacaoProcedimento RetornaCt_solicitacaoProcedimento(ct_guiaCabecalho ctguiaCabecalho,
                                                                                   ct_beneficiarioDados ctbeneficiarioDados,
                                                                                   ctm_spsadtSolicitacaoGuiaDadosSolicitante ctmSpsadtSolicitacaoGuiaDadosSolicitante,
                                                                                   int tabelaCodigo,
                                                                                   string procedimentoCodigo,
                                                                                   string procedimentoDescricao,
                                                                                   string executanteCodigoNaOperadora,
                                                                                   string executanteNome,
                                                                                   string executanteCnes,
                                                                                   int caraterAtendimento)
        {
            return new ct_solicitacaoProcedimento
            {
                Item = new ctm_spsadtSolicitacaoGuia
                {
                    cabecalhoSolicitacao = ctguiaCabecalho,
                    numeroGuiaPrincipal = null,
                    dadosBeneficiario = ctbeneficiarioDados,
                    dadosSolicitante = ctmSpsadtSolicitacaoGuiaDadosSolicitante,
                    caraterAtendimento = IntToEnumCaraterAtendimento(caraterAtendimento),
                    dataSolicitacao = DateTime.Now,
                    indicacaoClinica = null,
                    procedimentosSolicitados = new[]
                        {
                            new ctm_spsadtSolicitacaoGuiaProcedimentosSolicitados()
                            {
                                // Exactly one procedure is requested, and its quantity is the
                                // string "1" because the generated property is a string.
                                procedimento = new ct_procedimentoDados
                                            {
                                                codigoTabela = IntToEnumTabela(tabelaCodigo),
                                                codigoProcedimento = procedimentoCodigo,
                                                descricaoProcedimento = procedimentoDescricao,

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
                    anexoClinico = null,
                    observacao = null
                }
            };
        }

        /// <summary>
        /// Builds the requesting contratado and professional. The council code is padded to two
        /// digits before parsing, while UF and CBO are parsed unpadded, so passing an already
        /// formatted value to the wrong helper finds no member.
        /// </summary>
        public static ctm_spsadtSolicitacaoGuiaDadosSolicitante RetornaCtm_spsadtSolicitacaoGuiaDadosSolicitante(string codigoPrestadorNaOperadora,
                                                                                 string contratadoNome,
                                                                                 string profissionalNome,
                                                                                 int profissionalConselhoProfissional,
                                                                                 string profissionalNumeroConselho,
                                                                                 int profissionalUfConselho,
                                                                                 int profissionalCbo)
        {
            return new ctm_spsadtSolicitacaoGuiaDadosSolicitante
            {
                contratadoSolicitante = new ct_contratadoDados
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
        /// The enum-to-int helpers read the member name, drop "Item" and parse the rest, so leading
        /// zeros vanish: a member named Item05 gives 5. A member whose name is not "Item" plus
        /// digits makes Convert.ToInt32 throw FormatException.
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
        /// For example dm_tipoGlosa.Item1001 becomes "1001" and then 1001.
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
        /// The int-to-enum helpers build "Item" plus the number and parse it by name; here there is
        /// no padding, so 5 looks for Item5. A missing name throws ArgumentException.
        /// </summary>
        public static dm_indicadorAcidente IndicacaoAcidenteParse(int source)
        {
            return (dm_indicadorAcidente)Enum.Parse(typeof(dm_indicadorAcidente), "Item" + source);
        }

        /// <summary>
        /// true maps to S and false to N; there is no third state.
        /// </summary>
        public static dm_simNao BoolToSimNao(this bool source)
        {
            return source == true ? dm_simNao.S : dm_simNao.N;
        }

        public static dm_UF IntToEnumUf(int source)
        {
            return (dm_UF)Enum.Parse(typeof(dm_UF), "Item" + source);
        }

        /// <summary>
        /// The "00" format pads to at least two digits: 5 looks for Item05 and 22 for Item22, while
        /// 123 stays Item123.
        /// </summary>
        public static dm_tabela IntToEnumTabela(int source)
        {
            return (dm_tabela)Enum.Parse(typeof(dm_tabela), "Item" + source.ToString("00"));
        }

        public static dm_caraterAtendimento IntToEnumCaraterAtendimento(int source)
        {
            return (dm_caraterAtendimento)Enum.Parse(typeof(dm_caraterAtendimento), "Item" + source);
        }

        public static int ToInt(this dm_tabela source)
        {
            return Convert.ToInt32(source.ToString().Replace("Item", ""));
        }

        public static dm_conselhoProfissional IntToEnumConselhoProfissional(int source)
        {
            return (dm_conselhoProfissional)Enum.Parse(typeof(dm_conselhoProfissional), "Item" + source.ToString("00"));
        }
        public static dm_CBOS IntToEnumCbo(int source)
        {
            return (dm_CBOS)Enum.Parse(typeof(dm_CBOS), "Item" + source);
        }

        /// <summary>
        /// Builds the same name as IntToEnumCaraterAtendimento, so both return the same member for
        /// the same input.
        /// </summary>
        public static dm_caraterAtendimento CaraterAtendimentoParse(int source)
        {
            return (dm_caraterAtendimento)Enum.Parse(typeof(dm_caraterAtendimento), "Item" + source);
        }

        public static dm_tipoConsulta TipoConsultaParse(int source)
        {
            return (dm_tipoConsulta)Enum.Parse(typeof(dm_tipoConsulta), "Item" + source);
        }

        /// <summary>
        /// Padded like IntToEnumTabela: 4 looks for Item04.
        /// </summary>
        public static dm_tipoAtendimento TipoAtendimentoParse(int source)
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
        /// Joins every glosa into one text; a null or empty array gives null rather than an empty
        /// string, so callers must check for null.
        /// </summary>
        public static string MotivosGlosaToString(this ct_motivoGlosa[] motivosGlosa)
        {
            if (motivosGlosa == null || motivosGlosa.Length == 0)
                return null;
            var result = string.Empty;
            foreach (var item in motivosGlosa)
            {
                // Each entry is the code with "Item" replaced by "Glosa: ", a dash, the
                // description, a semicolon and Environment.NewLine, so Item1001 with description X
                // gives "Glosa: 1001-X;" plus a newline, and the text ends with a newline.
                result =
                    result + item.codigoGlosa.ToString().Replace("Item", "Glosa: ") + "-" + item.descricaoGlosa + ";" +
                    Environment.NewLine;
            }
            return result;
        }

        /// <summary>
        /// Same format for a single glosa but with no semicolon or trailing newline; null input
        /// returns null.
        /// </summary>
        public static string MotivoGlosaToString(this ct_motivoGlosa motivoGlosa)
        {
            if (motivoGlosa == null)
                return null;
            var result = string.Empty;

            result =
                    result + motivoGlosa.codigoGlosa.ToString().Replace("Item", "Glosa: ") + "-" + motivoGlosa.descricaoGlosa;

            return result;
        }

        public static dm_viaDeAcesso ViaAcessoParse(int source)
        {
            return (dm_viaDeAcesso)Enum.Parse(typeof(dm_viaDeAcesso), "Item" + source);
        }

        /// <summary>
        /// The "0" is part of the literal prefix, not a numeric format: 5 looks for Item05. A null
        /// argument concatenates as empty text, so it looks for Item0 and throws ArgumentException
        /// if no such member exists.
        /// </summary>
        public static dm_outrasDespesas CodigoDespesaParse(int? source)
        {
            return (dm_outrasDespesas)Enum.Parse(typeof(dm_outrasDespesas), "Item0" + source);
        }

        public static dm_unidadeMedida IntToEnumUnidadeMedida(int source)
        {
            // The "000" format pads to three digits: 36 looks for Item036.
            return (dm_unidadeMedida)Enum.Parse(typeof(dm_unidadeMedida), "Item" + source.ToString("000"));
        }
        /// <summary>
        /// Padded to two digits: 1 looks for Item01.
        /// </summary>
        public static dm_grauPart IntToEnumGrauParticipacao(int source)
        {
            return (dm_grauPart)Enum.Parse(typeof(dm_grauPart), "Item" + source.ToString("00"));
        }


    }

}
