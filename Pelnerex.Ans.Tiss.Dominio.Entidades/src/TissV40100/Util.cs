/*
 * Builds request objects for the TISS schema types in this namespace, converts between integers
 * and the generated enums, and turns these objects into XML. The use-case builders call
 * RetornaCabecalhoTransacao for the transaction header, and the guide builders compose the header,
 * beneficiary and requester pieces returned by the Retorna* helpers. Every int-to-enum helper
 * works by name: it prefixes "Item" to the number, sometimes zero-padded, and calls Enum.Parse.
 * The reverse helpers strip "Item" from the member name and parse the digits. A number with no
 * matching member makes Enum.Parse throw instead of returning a default.
 */
using System;
using System.IO.Compression;
using Fenbetec.Dominio.Extensoes;
using System.Xml.Serialization;

namespace Pelnerex.Ans.Tiss.Dominio.Entidades.TissV40100
{
    public static class Util
    {
        #region CasoDeUso

        /// <summary>
        /// The header uses the protocol status request type with sequence "1", and the same provider
        /// code identifies both the origin and dadosPrestador.
        /// </summary>
        public static solicitacaoStatusProtocoloWS GetSolicitacaoStatusProtocolo(string contratadoCodigoNaOperadora, string convenioRegistroAns, string numeroProtocolo)
        {
            // The header is built with sendLoginSenha left at its default of true, so the request
            // carries the fixed login block.
            return new solicitacaoStatusProtocoloWS
            {
                cabecalho = RetornaCabecalhoTransacao(dm_tipoTransacao.SOLIC_STATUS_PROTOCOLO, "1", contratadoCodigoNaOperadora, convenioRegistroAns, ItemChoiceType.codigoPrestadorNaOperadora),
                solicitacaoStatusProtocolo = new ct_protocoloSolicitacaoStatus()
                {
                    numeroProtocolo = numeroProtocolo,
                    dadosPrestador = new ct_contratadoDados()
                    {
                        Item = contratadoCodigoNaOperadora,
                        ItemElementName = ItemChoiceType1.codigoPrestadorNaOperadora
                    }
                }
            };
        }

        /// <summary>
        /// Requests the analysis variant of the return statement for exactly one protocol. The
        /// provider code fills both the header origin and dadosPrestador, and dataSolicitacao is
        /// stamped with the local current time.
        /// </summary>
        public static solicitacaoDemonstrativoRetornoWS GetSolicitacaoDemonstrativoRetorno(string contratadoCodigoNaOperadora, string convenioRegistroAns, string numeroProtocolo)
        {
            return new solicitacaoDemonstrativoRetornoWS
            {
                cabecalho = RetornaCabecalhoTransacao(dm_tipoTransacao.SOLIC_DEMONSTRATIVO_RETORNO, "1", contratadoCodigoNaOperadora, convenioRegistroAns, ItemChoiceType.codigoPrestadorNaOperadora),
                solicitacaoDemonstrativoRetorno = new ct_demonstrativoSolicitacao
                {
                    Item = new ct_demonstrativoSolicitacaoDemonstrativoAnalise
                    {
                        dadosPrestador = new ct_contratadoDados()
                        {
                            Item = contratadoCodigoNaOperadora,
                            ItemElementName = ItemChoiceType1.codigoPrestadorNaOperadora
                        },
                        dataSolicitacao = DateTime.Now,
                        protocolos = new[] { numeroProtocolo }
                    }
                }
            };
        }

        #endregion

        #region Utilitarios
        /// <summary>
        /// Fills identification, origin, destination and standard version from the arguments and
        /// sets falhaNegocio to a fixed enum member. tipoIdentificacaoPrestador tells the
        /// serializer which choice element identificacaoPrestador is written as, so the two must
        /// agree. sendLoginSenha controls whether credentials are attached.
        /// </summary>
        public static cabecalhoTransacao RetornaCabecalhoTransacao(dm_tipoTransacao tipoTransacao, string sequencialTransacao, string identificacaoPrestador, string convenioRegistroAns, ItemChoiceType tipoIdentificacaoPrestador = ItemChoiceType.codigoPrestadorNaOperadora, bool sendLoginSenha = true)
        {
            // The date and the hour come from two separate DateTime.Now reads. The hour reaches
            // the XML through horaRegistroTransacaoString in "HH:mm:sszzz" form, because the
            // DateTime property is XmlIgnore.
            var cabecalhoTransacao = new cabecalhoTransacao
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
                    Item = new cabecalhoTransacaoOrigemIdentificacaoPrestador()
                    {
                        Item = identificacaoPrestador,
                        ItemElementName = tipoIdentificacaoPrestador
                    }
                },
                destino = new cabecalhoTransacaoDestino
                {
                    Item = convenioRegistroAns
                },
                Padrao = dm_versao.Item40100,
            };
            // When sendLoginSenha is true, the header gets a ct_loginSenha with constant literal
            // values rather than values passed by the caller. When it is false,
            // loginSenhaPrestador stays null.
            if (sendLoginSenha)
                cabecalhoTransacao.loginSenhaPrestador = new ct_loginSenha
                {
                    loginPrestador = "LOGIN_PLACEHOLDER",
                    senhaPrestador = "PASSWORD_PLACEHOLDER"
                };
            return cabecalhoTransacao;
        }

        /// <summary>
        /// Converts a TISS request into another type T by an XML round trip. The out parameter
        /// receives the text from the source's own ToXmlString, while T is read from a second
        /// serialization made through XmlTools. If the element names of T do not match that XML,
        /// XmlToObject decides the outcome.
        /// </summary>
        public static T Serialize<T>(this solicitacaoProcedimentoWS source, out string xmlPadraoTiss)
        {
            xmlPadraoTiss = source.ToXmlString();

            // A default XmlRootAttribute has no element name or namespace set, so the second
            // serialization is not tied to the TISS namespace, unlike SerializePadraoTiss.
            var xmlRootAttribute = new XmlRootAttribute();
            var ansTiss = XmlTools.ToXmlString(source, xmlRootAttribute);
            return XmlTools.XmlToObject<T>(ansTiss);
        }

        /// <summary>
        /// Same two-step conversion as the solicitacaoProcedimentoWS overload, applied to a
        /// cancellation request.
        /// </summary>
        public static T Serialize<T>(this cancelaGuiaWS source, out string xmlPadraoTiss)
        {
            xmlPadraoTiss = source.ToXmlString();

            var xmlRootAttribute = new XmlRootAttribute();
            var ansTiss = XmlTools.ToXmlString(source, xmlRootAttribute);
            return XmlTools.XmlToObject<T>(ansTiss);
        }

        /// <summary>
        /// Same two-step conversion, applied to an authorization status request.
        /// </summary>
        public static T Serialize<T>(this solicitacaoStatusAutorizacaoWS source, out string xmlPadraoTiss)
        {
            xmlPadraoTiss = source.ToXmlString();

            var xmlRootAttribute = new XmlRootAttribute();
            var ansTiss = XmlTools.ToXmlString(source, xmlRootAttribute);
            return XmlTools.XmlToObject<T>(ansTiss);
        }

        /// <summary>
        /// Same two-step conversion, applied to a guide batch.
        /// </summary>
        public static T Serialize<T>(this loteGuiasWS source, out string xmlPadraoTiss)
        {
            xmlPadraoTiss = source.ToXmlString();

            var xmlRootAttribute = new XmlRootAttribute();
            var ansTiss = XmlTools.ToXmlString(source, xmlRootAttribute);
            return XmlTools.XmlToObject<T>(ansTiss);
        }

        /// <summary>
        /// Same two-step conversion, applied to an eligibility request.
        /// </summary>
        public static T Serialize<T>(this pedidoElegibilidadeWS source, out string xmlPadraoTiss)
        {
            xmlPadraoTiss = source.ToXmlString();

            var xmlRootAttribute = new XmlRootAttribute();
            var ansTiss = XmlTools.ToXmlString(source, xmlRootAttribute);
            return XmlTools.XmlToObject<T>(ansTiss);
        }

        /// <summary>
        /// Unlike the Serialize overloads, this produces one XML string under the TISS schema
        /// namespace and reuses it. That exact string is returned through the out parameter and is
        /// also deserialized into T. obj is dereferenced, so a null argument cannot produce XML.
        /// </summary>
        public static T SerializePadraoTiss<T>(object obj, out string xmlPadraoTiss)
        {
            var xmlRootAttribute = new XmlRootAttribute
            {
                Namespace = "http://www.ans.gov.br/padroes/tiss/schemas"
            };
            xmlPadraoTiss = obj.ToXmlString(xmlRootAttribute);

            return XmlTools.XmlToObject<T>(xmlPadraoTiss);
        }
        #endregion

        /// <summary>
        /// Only the ANS registration and the provider's guide number are set; any other fields of
        /// the guide header keep their defaults.
        /// </summary>
        public static ct_guiaCabecalho RetornaCt_guiaCabecalho(string convenioRegistroAns, string numeroGuiaPrestador)
        {
            return new ct_guiaCabecalho
            {
                registroANS = convenioRegistroAns,
                numeroGuiaPrestador = numeroGuiaPrestador
            };
        }

        /// <summary>
        /// identificadorBeneficiario is left null, so only the card number and the newborn flag
        /// identify the beneficiary.
        /// </summary>
        public static ct_beneficiarioDados RetornaCt_beneficiarioDados(string beneficiarioNumeroCartao, bool atendimentoRn)
        {
            return new ct_beneficiarioDados
            {
                numeroCarteira = beneficiarioNumeroCartao,
                atendimentoRN = BoolToSimNao(atendimentoRn),
                identificadorBeneficiario = null
            };
        }
        
        /// <summary>
        /// Builds an SP/SADT request guide holding exactly one procedure with quantity "1", dated
        /// with the local current time. The header, beneficiary and requester must already be
        /// built, typically by the Retorna* helpers above. caraterAtendimento and tabelaCodigo go
        /// through name-based parsing, so unknown codes throw.
        /// </summary>
        public static ct_solicitacaoProcedimento RetornaCt_solicitacaoProcedimento(ct_guiaCabecalho ctguiaCabecalho, ct_beneficiarioDados ctbeneficiarioDados, ctm_spsadtSolicitacaoGuiaDadosSolicitante ctmSpsadtSolicitacaoGuiaDadosSolicitante, int tabelaCodigo, string procedimentoCodigo, string procedimentoDescricao, string executanteCodigoNaOperadora, string executanteCnes, int caraterAtendimento)
        {
            return new ct_solicitacaoProcedimento
            {
                Item = new ctm_spsadtSolicitacaoGuia()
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
                        new ctm_spsadtSolicitacaoGuiaProcedimentosSolicitados
                        {
                            // The table code is zero-padded to two digits before lookup, so
                            // tabelaCodigo 5 resolves the member named "Item05".
                            procedimento = new ct_procedimentoDados()
                            {
                                codigoTabela = IntToEnumTabela(tabelaCodigo),
                                codigoProcedimento = procedimentoCodigo,
                                descricaoProcedimento = procedimentoDescricao
                            },

                            quantidadeSolicitada = "1"
                        }
                    },
                    dadosExecutante = new ctm_spsadtSolicitacaoGuiaDadosExecutante()
                    {
                        codigonaOperadora = executanteCodigoNaOperadora,
                        CNES = executanteCnes,
                    },
                    anexoClinico = null,
                    observacao = null,
                }
            };
        }

        /// <summary>
        /// Maps integer codes for the council, its state and the CBO occupation to their enums. The
        /// council code is padded to two digits, while the state and CBO codes are used unpadded,
        /// so each must match its enum's member names.
        /// </summary>
        public static ctm_spsadtSolicitacaoGuiaDadosSolicitante RetornaCtm_spsadtSolicitacaoGuiaDadosSolicitante(
            string codigoPrestadorNaOperadora, string nomePrestador, string profissionalNome,
            int profissionalConselhoProfissional, string profissionalNumeroConselho, int profissionalUfConselho, int profissionalCbo)
        {
            return new ctm_spsadtSolicitacaoGuiaDadosSolicitante
            {
                contratadoSolicitante = new ct_contratadoDados()
                {
                    Item = codigoPrestadorNaOperadora,
                    ItemElementName = ItemChoiceType1.codigoPrestadorNaOperadora
                },
                nomeContratadoSolicitante = nomePrestador,
                profissionalSolicitante = new ct_contratadoProfissionalDados
                {
                    nomeProfissional = profissionalNome,
                    conselhoProfissional = IntToEnumConselhoProfissional(profissionalConselhoProfissional),
                    numeroConselhoProfissional = profissionalNumeroConselho,
                    UF = IntToEnumUf(profissionalUfConselho),
                    CBOS = IntToEnumCbo(profissionalCbo),
                }
            };
        }
            
           


        /// <summary>
        /// Reads the number back out of the member name; a member named "Item3" gives "3" and then
        /// 3. A name that still holds non-digits after removing "Item" makes Convert.ToInt32 throw
        /// FormatException.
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
        /// Builds the member name from the raw number, so 1 looks up "Item1". A negative or unknown
        /// number throws ArgumentException.
        /// </summary>
        public static dm_indicadorAcidente IndicacaoAcidenteParse(int source)
        {
            return (dm_indicadorAcidente)Enum.Parse(typeof(dm_indicadorAcidente), "Item" + source);
        }

        /// <summary>
        /// true maps to S and false to N; no other outcome exists.
        /// </summary>
        public static dm_simNao BoolToSimNao(this bool source)
        {
            return source ? dm_simNao.S : dm_simNao.N;
        }

        public static dm_UF IntToEnumUf(int source)
        {
            return (dm_UF)Enum.Parse(typeof(dm_UF), "Item" + source);
        }

        public static dm_caraterAtendimento IntToEnumCaraterAtendimento(int source)
        {
            return (dm_caraterAtendimento)Enum.Parse(typeof(dm_caraterAtendimento), "Item" + source);
        }

        /// <summary>
        /// The "00" format pads to at least two digits, so 5 becomes "Item05" and 22 stays
        /// "Item22".
        /// </summary>
        public static dm_tabela IntToEnumTabela(int source)
        {
            return (dm_tabela)Enum.Parse(typeof(dm_tabela), "Item" + source.ToString("00"));
        }

        public static int ToInt(this dm_tabela source)
        {
            return Convert.ToInt32(source.ToString().Replace("Item", ""));
        }
        
        /// <summary>
        /// Padded to two digits like IntToEnumTabela, so 6 looks up "Item06".
        /// </summary>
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
        /// Padded to two digits, so 4 looks up "Item04".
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
        /// Returns null, not an empty string, for a null or empty array. Each reason becomes a line
        /// such as "Glosa: NNNN-description;" followed by a newline, where NNNN is what remains of
        /// the enum name after "Item".
        /// </summary>
        public static string MotivosGlosaToString(this ct_motivoGlosa[] motivosGlosa)
        {
            if (motivosGlosa == null || motivosGlosa.Length == 0)
                return null;

            var result = string.Empty;
            foreach (var glosa in motivosGlosa)
            {
                // Replacing "Item" with "Glosa: " turns the member name straight into the label;
                // descricaoGlosa is appended as it is, even when null.
                result += glosa.codigoGlosa.ToString().Replace("Item","Glosa: ") + "-" + glosa.descricaoGlosa + ";" + Environment.NewLine;
            }
            return result;
        }

        /// <summary>
        /// Single-item version without the trailing semicolon and newline; a null reason returns
        /// null.
        /// </summary>
        public static string MotivoGlosaToString(this ct_motivoGlosa motivoGlosa)
        {
            if (motivoGlosa == null)
                return null;

            var result = string.Empty;
            result += motivoGlosa.codigoGlosa.ToString().Replace("Item", "Glosa: ") + "-" + motivoGlosa.descricaoGlosa;
            return result;
        }

        public static dm_viaDeAcesso ViaAcessoParse(int source)
        {
            return (dm_viaDeAcesso)Enum.Parse(typeof(dm_viaDeAcesso), "Item" + source);
        }

        /// <summary>
        /// Always prepends "Item0", so 5 gives "Item05", while null concatenates as empty and gives
        /// "Item0".
        /// </summary>
        public static dm_outrasDespesas CodigoDespesaParse(int? source)
        {
            return (dm_outrasDespesas)Enum.Parse(typeof(dm_outrasDespesas), "Item0" + source);
        }

        /// <summary>
        /// Padded to three digits, so 36 looks up "Item036".
        /// </summary>
        public static dm_unidadeMedida IntToEnumUnidadeMedida(int source)
        {
            return (dm_unidadeMedida)Enum.Parse(typeof(dm_unidadeMedida), "Item" + source.ToString("000"));
        }
        
        /// <summary>
        /// Padded to two digits, so 0 looks up "Item00".
        /// </summary>
        public static dm_grauPart IntToEnumGrauParticipacao(int source)
        {
            return (dm_grauPart)Enum.Parse(typeof(dm_grauPart), "Item" + source.ToString("00"));
        }
    }
}
