/*
 * Builds request objects for the ANS TISS schema types and converts between plain ints, bools and
 * the schema's enums. The Get methods combine a transaction header from RetornaCabecalhoTransacao
 * with a body that names the provider by its code at the payer. The RetornaCt_ methods build guide
 * parts that a caller passes into RetornaCt_solicitacaoProcedimento, turning int codes into enums
 * along the way. The Serialize overloads and SerializePadraoTiss turn a finished request into XML
 * text and into another type T. The enum helpers assume members are named "Item" plus the code, so
 * they parse and format through the member name, not the underlying numeric value.
 */
using Fenbetec.Dominio.Extensoes;
using System;
using System.Xml.Serialization;

namespace Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30303
{
    /// <summary>
    /// Holds no fields, so calls share no state; each builder returns new objects, and timestamps
    /// come from DateTime.Now at call time.
    /// </summary>
    public static class Util
    {
        /// <summary>
        /// Builds a protocol status query for one protocol number. The header's sequential number
        /// is always "1", and the provider is identified by its code at the payer in both the
        /// header and the body.
        /// </summary>
        public static solicitacaoStatusProtocoloWS GetSolicitacaoStatusProtocolo(
            string contratadoNome,
            string contratadoCodigoNaOperadora,
            string convenioRegistroAns,
            string numeroProtocolo)
        {
            // The same contratadoCodigoNaOperadora fills the header origin and dadosPrestador, so
            // these two can't name different providers.
            return new solicitacaoStatusProtocoloWS
            {
                cabecalho = RetornaCabecalhoTransacao(
                    dm_tipoTransacao.SOLIC_STATUS_PROTOCOLO,
                    "1",
                    contratadoCodigoNaOperadora,
                    convenioRegistroAns,
                    ItemChoiceType.codigoPrestadorNaOperadora),
                solicitacaoStatusProtocolo = new ct_protocoloSolicitacaoStatus
                {
                    numeroProtocolo = numeroProtocolo,
                    dadosPrestador = new ct_contratadoDados
                    {
                        Item = contratadoCodigoNaOperadora,
                        ItemElementName = ItemChoiceType1.codigoPrestadorNaOperadora,
                        nomeContratado = contratadoNome
                    }
                }
            };
        }

        /// <summary>
        /// Builds a payment statement request for a single protocol, with the request date set to
        /// the moment of the call.
        /// </summary>
        public static solicitacaoDemonstrativoRetornoWS GetSolicitacaoDemonstrativoRetorno(
            string contratadoNome,
            string contratadoCodigoNaOperadora,
            string convenioRegistroAns,
            string numeroProtocolo)
        {
            return new solicitacaoDemonstrativoRetornoWS
            {
                cabecalho = RetornaCabecalhoTransacao(
                    dm_tipoTransacao.SOLIC_DEMONSTRATIVO_RETORNO,
                    "1",
                    contratadoCodigoNaOperadora,
                    convenioRegistroAns,
                    ItemChoiceType.codigoPrestadorNaOperadora),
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
                        protocolos = new[] { numeroProtocolo }
                    }
                }
            };
        }

        /// <summary>
        /// Fills the header shared by every outgoing transaction: transaction type and sequence,
        /// timestamp, origin provider, destination payer and schema version.
        /// tipoIdentificacaoPrestador tells XmlSerializer which element name to write for the
        /// origin's Item, so it must match what identificacaoPrestador holds.
        /// </summary>
        public static cabecalhoTransacao RetornaCabecalhoTransacao(
            dm_tipoTransacao tipoTransacao,
            string sequencialTransacao,
            string identificacaoPrestador,
            string convenioRegistroAns,
            ItemChoiceType tipoIdentificacaoPrestador = ItemChoiceType.codigoPrestadorNaOperadora,
            bool sendLoginSenha = true)
        {
            // The date and time come from two separate DateTime.Now reads. They are serialized
            // apart: the date as an xs:date, the time via horaRegistroTransacaoString as
            // "HH:mm:sszzz", for example 14:05:09-03:00.
            var result = new cabecalhoTransacao
            {
                identificacaoTransacao = new cabecalhoTransacaoIdentificacaoTransacao
                {
                    tipoTransacao = tipoTransacao,
                    sequencialTransacao = sequencialTransacao,
                    dataRegistroTransacao = DateTime.Now,
                    horaRegistroTransacao = DateTime.Now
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
                destino = new cabecalhoTransacaoDestino { Item = convenioRegistroAns },
                Padrao = dm_versao.Item30303
            };

            // With sendLoginSenha false, loginSenhaPrestador stays null and the header carries no
            // login element.
            if (sendLoginSenha)
            {
                result.loginSenhaPrestador = new ct_loginSenha
                {
                    loginPrestador = "LOGIN_PRESTADOR_PLACEHOLDER",
                    senhaPrestador = "SENHA_PRESTADOR_PLACEHOLDER"
                };
            }

            return result;
        }
        
        /// <summary>
        /// Serializes twice. The out string comes from ToXmlString with no root override. The
        /// result comes from a second pass given a new, empty XmlRootAttribute, and that text is
        /// read back as T, so the two outputs come from separate passes.
        /// </summary>
        public static T Serialize<T>(this solicitacaoProcedimentoWS source, out string xmlPadraoTiss)
        {
            xmlPadraoTiss = source.ToXmlString();

            return source.ToXmlString(new XmlRootAttribute()).XmlToObject<T>();
        }

        /// <summary>
        /// Same two passes as the solicitacaoProcedimentoWS overload, for a guide cancellation.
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

        /// <summary>
        /// Same two passes, for a batch of guides.
        /// </summary>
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
        /// Uses a single pass with the root namespace set to the TISS schemas namespace; the same
        /// text goes to the out parameter and is parsed into T.
        /// </summary>
        public static T SerializePadraoTiss<T>(object obj, out string xmlPadraoTiss)
        {
            xmlPadraoTiss = obj.ToXmlString(new XmlRootAttribute
            {
                Namespace = "http://www.ans.gov.br/padroes/tiss/schemas"
            });

            return xmlPadraoTiss.XmlToObject<T>();
        }

        /// <summary>
        /// Only the payer registration and the provider's guide number are set; every other header
        /// field keeps its default.
        /// </summary>
        public static ct_guiaCabecalho RetornaCt_guiaCabecalho(
                                                string convenioRegistroAns,
                                                string numeroGuiaPrestador)
        {
            return new ct_guiaCabecalho
            {
                registroANS = convenioRegistroAns,
                numeroGuiaPrestador = numeroGuiaPrestador,
            };
        }

        /// <summary>
        /// atendimentoRn goes through BoolToSimNao (true gives S, false gives N).
        /// identificadorBeneficiario is left null.
        /// </summary>
        public static ct_beneficiarioDados RetornaCt_beneficiarioDados(
                                                string beneficiarioNumeroCartao,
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
                identificadorBeneficiario = null,
            };
        }

        /// <summary>
        /// Wraps one SP/SADT request in the choice Item. tabelaCodigo and caraterAtendimento are
        /// converted by their parse helpers, so an int with no matching enum member throws
        /// ArgumentException from Enum.Parse before any object is returned.
        /// </summary>
        public static ct_solicitacaoProcedimento RetornaCt_solicitacaoProcedimento(
                                                ct_guiaCabecalho ctguiaCabecalho,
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
                    procedimentosSolicitados = new[]{
                        new ctm_spsadtSolicitacaoGuiaProcedimentosSolicitados
                        {
                            // Exactly one procedure is requested, always with quantity "1";
                            // tabelaCodigo is zero-padded to two digits before parsing.
                            procedimento = new ct_procedimentoDados
                            {
                                codigoTabela = IntToEnumTabela(tabelaCodigo),
                                codigoProcedimento = procedimentoCodigo,
                                descricaoProcedimento = procedimentoDescricao
                            },
                            quantidadeSolicitada = "1",
                        }
                    },
                    dadosExecutante = new ctm_spsadtSolicitacaoGuiaDadosExecutante
                    {
                        codigonaOperadora = executanteCodigoNaOperadora,
                        nomeContratado = executanteNome,
                        CNES = executanteCnes,
                    },
                    anexoClinico = null,
                    observacao = null,
                }
            };
        }

        /// <summary>
        /// Builds the requesting side of the guide, made up of the contracted provider (identified
        /// by its code at the payer) and the professional. The three int codes go through their
        /// parse helpers, so each must match an existing Item member or an ArgumentException is
        /// thrown.
        /// </summary>
        public static ctm_spsadtSolicitacaoGuiaDadosSolicitante RetornaCtm_spsadtSolicitacaoGuiaDadosSolicitante(
                                                string codigoPrestadorNaOperadora,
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
                profissionalSolicitante = new ct_contratadoProfissionalDados()
                {
                    nomeProfissional = profissionalNome,
                    conselhoProfissional = IntToEnumConselhoProfissional(profissionalConselhoProfissional), 
                    numeroConselhoProfissional = profissionalNumeroConselho,
                    UF = IntToEnumUf(profissionalUfConselho),
                    CBOS = IntToEnumCbo(profissionalCbo)
                },
            };
        }

        /// <summary>
        /// Removes "Item" from the member name and parses the rest, so a member named Item1 gives 1
        /// and Item05 gives 5. The same pattern serves every enum-to-int helper below.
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
        /// A member named Item1001 gives 1001.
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
        /// Reverses the pattern: 2 becomes "Item2". A value with no such member throws
        /// ArgumentException.
        /// </summary>
        public static dm_indicadorAcidente IndicacaoAcidenteParse(int source)
        {
            return (dm_indicadorAcidente)Enum.Parse(typeof(dm_indicadorAcidente), "Item" + source);
        }

        public static dm_simNao BoolToSimNao(bool source)
        {
            return source == true ? dm_simNao.S : dm_simNao.N;
        }

        /// <summary>
        /// Not padded, so 5 becomes "Item5"; a member with a leading zero would not be matched.
        /// </summary>
        public static dm_UF IntToEnumUf(this int source)
        {
            return (dm_UF)Enum.Parse(typeof(dm_UF), "Item" + source);
        }

        /// <summary>
        /// Padded to two digits: 5 becomes "Item05" and 12 stays "Item12". Values of 100 or more
        /// keep all their digits.
        /// </summary>
        public static dm_tabela IntToEnumTabela(this int source)
        {
            return (dm_tabela)Enum.Parse(typeof(dm_tabela), "Item" + source.ToString("00"));
        }

        /// <summary>
        /// Same parse as CaraterAtendimentoParse; the request builder calls this one.
        /// </summary>
        public static dm_caraterAtendimento IntToEnumCaraterAtendimento(int source)
        {
            return (dm_caraterAtendimento)Enum.Parse(typeof(dm_caraterAtendimento), "Item" + source);
        }

        public static int ToInt(this dm_tabela source)
        {
            return Convert.ToInt32(source.ToString().Replace("Item", ""));
        }

        /// <summary>
        /// Padded like IntToEnumTabela: 6 becomes "Item06".
        /// </summary>
        public static dm_conselhoProfissional IntToEnumConselhoProfissional(this int source)
        {
            return (dm_conselhoProfissional)Enum.Parse(typeof(dm_conselhoProfissional), "Item" + source.ToString("00"));
        }

        public static dm_CBOS IntToEnumCbo(this int source)
        {
            return (dm_CBOS)Enum.Parse(typeof(dm_CBOS), "Item" + source);
        }

        public static dm_caraterAtendimento CaraterAtendimentoParse(int source)
        {
            return (dm_caraterAtendimento)Enum.Parse(typeof(dm_caraterAtendimento), "Item" + source);
        }

        public static dm_tipoConsulta TipoConsultaParse(int source)
        {
            return (dm_tipoConsulta)Enum.Parse(typeof(dm_tipoConsulta), "Item" + source);
        }

        /// <summary>
        /// Two-digit padding, so 4 parses as "Item04".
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
        /// Returns null for a null or empty array, not an empty string. Each reason adds one
        /// segment ending in a semicolon and a newline, so a non-empty result always ends with a
        /// newline.
        /// </summary>
        public static string MotivosGlosaToString(this ct_motivoGlosa[] motivosGlosa)
        {
            if (motivosGlosa == null || motivosGlosa.Length == 0)
                return null;

            var result = string.Empty;

            foreach (var item in motivosGlosa)
            {
                // Replacing "Item" turns the code's member name into a label: a member Item1001
                // with description X gives "Glosa: 1001-X;" and then a newline.
                result += $"{item.codigoGlosa.ToString().Replace("Item", "Glosa: ")}-{item.descricaoGlosa};{Environment.NewLine}";
            }

            return result;            
        }

        /// <summary>
        /// Formats one reason like the array version but with no semicolon or newline, for example
        /// "Glosa: 1001-X"; a null reason gives null.
        /// </summary>
        public static string MotivoGlosaToString(this ct_motivoGlosa motivoGlosa)
        {
            if (motivoGlosa == null)
                return null;

            var result = string.Empty;
            result += $"{motivoGlosa.codigoGlosa.ToString().Replace("Item", "Glosa: ")}-{motivoGlosa.descricaoGlosa}";

            return result;
        }

        public static dm_viaDeAcesso ViaAcessoParse(int source)
        {
            return (dm_viaDeAcesso)Enum.Parse(typeof(dm_viaDeAcesso), "Item" + source);
        }

        /// <summary>
        /// Prefixes a literal zero, not a format, so 5 becomes "Item05" and 12 becomes "Item012". A
        /// null source adds nothing and leaves "Item0".
        /// </summary>
        public static dm_outrasDespesas CodigoDespesaParse(int? source)
        {
            return (dm_outrasDespesas)Enum.Parse(typeof(dm_outrasDespesas), "Item0" + source);
        }

        public static dm_unidadeMedida IntToEnumUnidadeMedida(int source)
        {
            // Padded to three digits: 3 becomes "Item003" and 45 becomes "Item045".
            return (dm_unidadeMedida)Enum.Parse(typeof(dm_unidadeMedida), "Item" + source.ToString("000"));
        }

        /// <summary>
        /// Two-digit padding, so 1 becomes "Item01".
        /// </summary>
        public static dm_grauPart IntToEnumGrauParticipacao(int source)
        {
            return (dm_grauPart)Enum.Parse(typeof(dm_grauPart), "Item" + source.ToString("00"));
        }
    }
}
