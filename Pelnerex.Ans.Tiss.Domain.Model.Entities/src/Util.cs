/*
 * Static helpers that build outgoing request objects and convert between the schema's enumerations
 * and plain integers. The two request builders each call GetCabecalhoTransacao for the transaction
 * header, then fill a body that identifies the provider by its code at the operator.
 * GetCtSolicitacaoProcedimento assembles a request guide from pieces that GetCtGuiaCabecalho,
 * GetCtBeneficiarioDados and GetCtmSpsadtSolicitacaoGuiaDadosSolicitante return. The enum
 * converters depend on member names being "Item" plus digits: they either build that name, with
 * zero padding where noted, or strip the prefix and parse the rest. No state is shared, and
 * timestamps come from the local clock at build time.
 */
using System;

namespace Pelnerex.Ans.Tiss.Domain.Model.Entities.V30500
{
    /// <summary>
    /// The class holds extension methods such as ToInt and MotivosGlosaToString, so the language
    /// requires it to stay static, non-generic and top-level.
    /// </summary>
    public static class Util
    {
        /// <summary>
        /// contratadoCodigoNaOperadora is used twice: as the header's origin identifier and as the
        /// provider code inside the body's dadosPrestador.
        /// </summary>
        public static solicitacaoStatusProtocoloWS GetSolicitacaoStatusProtocolo(
             string contratadoNome,
              string contratadoCodigoNaOperadora,
            string convenioRegistroAns,
            string numeroProtocolo)
        {
            // The header uses SOLIC_STATUS_PROTOCOLO as its transaction type and a fixed
            // sequence "1", and the body is a status-protocol request.
            return
                new solicitacaoStatusProtocoloWS()
                {
                    cabecalho =
                        GetCabecalhoTransacao(dm_tipoTransacao.SOLIC_STATUS_PROTOCOLO, "1",
                            contratadoCodigoNaOperadora,
                            convenioRegistroAns, ItemChoiceType.codigoPrestadorNaOperadora),
                    solicitacaoStatusProtocolo = new ct_protocoloSolicitacaoStatus()
                    {
                        numeroProtocolo = numeroProtocolo,
                        dadosPrestador = new ct_contratadoDados()
                        {
                            Item = contratadoCodigoNaOperadora,
                            ItemElementName = ItemChoiceType1.codigoPrestadorNaOperadora,
                            nomeContratado = contratadoNome
                        }
                    }
                };
        }

        /// <summary>
        /// Builds a return-statement request for exactly one protocol number, using the
        /// analysis-statement variant of the body's Item choice.
        /// </summary>
        public static solicitacaoDemonstrativoRetornoWS GetSolicitacaoDemonstrativoRetorno(
            string contratadoNome,
            string contratadoCodigoNaOperadora,
            string convenioRegistroAns,
            string numeroProtocolo)
        {
            // The header takes transaction type SOLIC_DEMONSTRATIVO_RETORNO with sequence "1", and
            // dataSolicitacao is the local time at the moment of building.
            return new solicitacaoDemonstrativoRetornoWS()
            {
                cabecalho =
                    GetCabecalhoTransacao(dm_tipoTransacao.SOLIC_DEMONSTRATIVO_RETORNO, "1",
                        contratadoCodigoNaOperadora,
                        convenioRegistroAns, ItemChoiceType.codigoPrestadorNaOperadora),
                solicitacaoDemonstrativoRetorno = new ct_demonstrativoSolicitacao()
                {
                    Item = new ct_demonstrativoSolicitacaoDemonstrativoAnalise()
                    {
                        dadosPrestador = new ct_contratadoDados()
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
        /// Both request builders call this with sequence "1". tipoIdentificacaoPrestador sets
        /// ItemElementName, which tells the XML serializer which choice element holds
        /// identificacaoPrestador, so the two must agree.
        /// </summary>
        public static cabecalhoTransacao GetCabecalhoTransacao(
            dm_tipoTransacao tipoTransacao,
            string sequencialTransacao,
            string identificacaoPrestador,

            string convenioRegistroAns,
            ItemChoiceType tipoIdentificacaoPrestador = ItemChoiceType.codigoPrestadorNaOperadora,
            bool sendLoginSenha = true
        )
        {
            // Date and time each read DateTime.Now separately. falhaNegocio and Padrao are always
            // set to the same enum members whatever the arguments, and the destination carries
            // only the operator's registration.
            cabecalhoTransacao cabecalho = new cabecalhoTransacao()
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
                Padrao = dm_versao.Item30500
            };

            // When sendLoginSenha is false, loginSenhaPrestador stays null on the returned header.
            if (sendLoginSenha)
            {
                // The login and password are fixed literal strings, not values passed in by the
                // caller.
                cabecalho.loginSenhaPrestador = new ct_loginSenha()
                {
                    loginPrestador = "LOGIN_PRESTADOR",
                    senhaPrestador = "SENHA_PRESTADOR"
                };
            }
            return cabecalho;
        }

        public static ct_guiaCabecalho GetCtGuiaCabecalho(
            string convenioRegistroAns,
            string numeroGuiaPrestador
        )
        {
            // Only the registration and the provider's guide number are filled; any other header
            // fields keep their defaults.
            return new ct_guiaCabecalho()
            {
                registroANS = convenioRegistroAns,
                numeroGuiaPrestador = numeroGuiaPrestador
            };
        }

        public static ct_beneficiarioDados GetCtBeneficiarioDados(
            string beneficiarioNumeroCartao,
            string beneficiarioNome,
            string beneficiarioNumeroCns,
            bool atendimentoRn
        )
        {
            // identificadorBeneficiario is set to null explicitly, and the newborn flag becomes S
            // or N through BoolToSimNao.
            return new ct_beneficiarioDados()
            {
                numeroCarteira = beneficiarioNumeroCartao,
                atendimentoRN = BoolToSimNao(source: atendimentoRn),
                nomeBeneficiario = beneficiarioNome,
                numeroCNS = beneficiarioNumeroCns,
                identificadorBeneficiario = null
            };
        }

        /// <summary>
        /// The enum arguments are converted inside, so an unknown tabelaCodigo or
        /// caraterAtendimento makes Enum.Parse throw ArgumentException before anything is returned.
        /// </summary>
        public static ct_solicitacaoProcedimento GetCtSolicitacaoProcedimento(
            ct_guiaCabecalho ctguiaCabecalho,
            ct_beneficiarioDados ctbeneficiarioDados,
            ctm_spsadtSolicitacaoGuiaDadosSolicitante ctmSpsadtSolicitacaoGuiaDadosSolicitante,

            int tabelaCodigo, string procedimentoCodigo,
            string procedimentoDescricao, string executanteCodigoNaOperadora, string executanteNome,
            string executanteCnes, int caraterAtendimento, int quantidade = 1
        )
        {
            // numeroGuiaPrincipal, indicacaoClinica, anexoClinico and observacao are left null,
            // and dataSolicitacao is the current local time.
            return new ct_solicitacaoProcedimento()
            {
                Item = new ctm_spsadtSolicitacaoGuia()
                {
                    cabecalhoSolicitacao = ctguiaCabecalho,
                    numeroGuiaPrincipal = null,
                    dadosBeneficiario = ctbeneficiarioDados,
                    dadosSolicitante = ctmSpsadtSolicitacaoGuiaDadosSolicitante,
                    caraterAtendimento =
                        IntToEnumCaraterAtendimento(caraterAtendimento),
                    dataSolicitacao = DateTime.Now,
                    indicacaoClinica = null,
                    procedimentosSolicitados = new[]
                    {
                        new ctm_spsadtSolicitacaoGuiaProcedimentosSolicitados()
                        {
                            // Exactly one procedure is requested. quantidade is stored as text, so
                            // the default 1 becomes "1". The table code is zero-padded, so 5
                            // becomes member Item05.
                            procedimento = new ct_procedimentoDados()
                            {
                                codigoTabela = IntToEnumTabela(tabelaCodigo),
                                codigoProcedimento = procedimentoCodigo,
                                descricaoProcedimento = procedimentoDescricao
                            },
                            quantidadeSolicitada = quantidade.ToString()
                        }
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
        /// The requesting contractor is always identified by its operator code, and the
        /// professional's council, UF and CBO arrive as integers.
        /// </summary>
        public static ctm_spsadtSolicitacaoGuiaDadosSolicitante GetCtmSpsadtSolicitacaoGuiaDadosSolicitante(

            string codigoPrestadorNaOperadora,
            string contratadoNome,
            string profissionalNome,
            int profissionalConselhoProfissional,
            string profissionalNumeroConselho,
            int profissionalUfConselho,
            int profissionalCbo
        )
        {
            // Each integer is mapped with Enum.Parse, so a number with no matching "Item" member
            // throws ArgumentException.
            return
                    new ctm_spsadtSolicitacaoGuiaDadosSolicitante()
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

        #region enum parsers
        /// <summary>
        /// Reverses the naming scheme: a member named Item3 gives "3" and then 3. Replace removes
        /// every "Item" in the name, not only the prefix.
        /// </summary>
        public static int EnumFormaPagamentoToInt(dm_formaPagamento source)
        {
            return System.Convert.ToInt32(source.ToString().Replace("Item", ""));
        }

        /// <summary>
        /// Same strip-and-parse approach as EnumFormaPagamentoToInt. Convert.ToInt32 throws
        /// FormatException if the remaining text is not numeric.
        /// </summary>
        public static int EnumIndicadorDebitoCreditoToInt(dm_debitoCreditoIndicador source)
        {
            return System.Convert.ToInt32(source.ToString().Replace("Item", ""));
        }

        /// <summary>
        /// Same strip-and-parse approach. A value that is not a defined member prints as its
        /// number, so it still parses.
        /// </summary>
        public static int EnumCodigoDebitoCreditoToInt(dm_debitoCreditoTipo source)
        {
            return System.Convert.ToInt32(source.ToString().Replace("Item", ""));
        }

        /// <summary>
        /// Unlike the other ToInt converters, this returns null instead of throwing when stripping
        /// "Item" leaves empty or whitespace text.
        /// </summary>
        public static int? ToInt(this dm_tipoGlosa source)
        {
            var codigo = source.ToString().Replace("Item", string.Empty);
            if (string.IsNullOrWhiteSpace(codigo))
            {
                return null;
            }
            return System.Convert.ToInt32(codigo);
        }

        /// <summary>
        /// Strips "Item" from the member name and parses the remainder as an integer.
        /// </summary>
        public static int ToInt(this dm_statusSolicitacao source)
        {
            return System.Convert.ToInt32(source.ToString().Replace("Item", ""));
        }

        /// <summary>
        /// No padding is applied, so 1 looks up member Item1.
        /// </summary>
        public static dm_indicadorAcidente IndicacaoAcidenteParse(int source)
        {
            return (dm_indicadorAcidente)Enum.Parse(typeof(dm_indicadorAcidente), "Item" + source.ToString());
        }

        /// <summary>
        /// false maps to N and true maps to S; no other values are possible.
        /// </summary>
        public static dm_simNao BoolToSimNao(bool source)
        {
            if (!source)
            {
                return dm_simNao.N;
            }
            return dm_simNao.S;
        }

        /// <summary>
        /// The number is used without padding, so 35 looks up Item35.
        /// </summary>
        public static dm_UF IntToEnumUf(int source)
        {
            return (dm_UF)Enum.Parse(typeof(dm_UF), "Item" + source.ToString());
        }

        /// <summary>
        /// Same lookup as CaraterAtendimentoParse: 1 becomes Item1, and an undefined code throws
        /// ArgumentException.
        /// </summary>
        public static dm_caraterAtendimento IntToEnumCaraterAtendimento(
            int source)
        {
            return (dm_caraterAtendimento)Enum.Parse(
                typeof(dm_caraterAtendimento), "Item" + source.ToString());
        }

        /// <summary>
        /// Pads to two digits, so 5 becomes Item05 and 22 stays Item22.
        /// </summary>
        public static dm_tabela IntToEnumTabela(int source)
        {
            return (dm_tabela)Enum.Parse(
                typeof(dm_tabela), "Item" + source.ToString("00"));
        }

        /// <summary>
        /// Inverse of IntToEnumTabela: Item05 gives "05", which parses to 5.
        /// </summary>
        public static int ToInt(this dm_tabela source)
        {
            return System.Convert.ToInt32(source.ToString().Replace("Item", ""));
        }

        /// <summary>
        /// Pads to two digits, so 6 looks up Item06.
        /// </summary>
        public static dm_conselhoProfissional IntToEnumConselhoProfissional(
            int source)
        {
            return (dm_conselhoProfissional)Enum.Parse(
                typeof(dm_conselhoProfissional), "Item" + source.ToString("00"));
        }

        /// <summary>
        /// The CBO integer is appended unpadded, so any leading zeros in the code are lost before
        /// the lookup.
        /// </summary>
        public static dm_CBOS IntToEnumCbo(int source)
        {
            return (dm_CBOS)Enum.Parse(typeof(dm_CBOS), "Item" + source.ToString());
        }

        /// <summary>
        /// Identical in behaviour to IntToEnumCaraterAtendimento.
        /// </summary>
        public static dm_caraterAtendimento CaraterAtendimentoParse(int source)
        {
            return (dm_caraterAtendimento)Enum.Parse(
                typeof(dm_caraterAtendimento), "Item" + source.ToString());
        }

        /// <summary>
        /// Unpadded lookup: 2 becomes Item2.
        /// </summary>
        public static dm_tipoConsulta TipoConsultaParse(int source)
        {
            return (dm_tipoConsulta)Enum.Parse(
                typeof(dm_tipoConsulta), "Item" + source.ToString());
        }

        /// <summary>
        /// Unlike TipoConsultaParse, this pads to two digits, so 4 becomes Item04.
        /// </summary>
        public static dm_tipoAtendimento TipoAtendimentoParse(int source)
        {
            return (dm_tipoAtendimento)Enum.Parse(
                typeof(dm_tipoAtendimento), "Item" + source.ToString("00"));
        }

        /// <summary>
        /// Unpadded lookup: 1 becomes Item1.
        /// </summary>
        public static dm_tipoInternacao TipoInternacaoParse(int source)
        {
            return (dm_tipoInternacao)Enum.Parse(
                typeof(dm_tipoInternacao), "Item" + source.ToString());
        }

        /// <summary>
        /// Unpadded lookup: 2 becomes Item2. An undefined code throws ArgumentException.
        /// </summary>
        public static dm_regimeInternacao RegimenternacaoParse(int source)
        {
            return (dm_regimeInternacao)Enum.Parse(
                typeof(dm_regimeInternacao), "Item" + source.ToString());
        }

        /// <summary>
        /// Strips "Item" and parses the remaining digits.
        /// </summary>
        public static int ToInt(this dm_tipoGuia source)
        {
            return System.Convert.ToInt32(source.ToString().Replace("Item", ""));
        }

        /// <summary>
        /// Strips "Item" and parses the remaining digits.
        /// </summary>
        public static int ToInt(this dm_statusCancelamento source)
        {
            return System.Convert.ToInt32(source.ToString().Replace("Item", ""));
        }

        /// <summary>
        /// Null or empty input returns null, not an empty string. A null element inside the array
        /// throws NullReferenceException when its codigoGlosa is read.
        /// </summary>
        public static string MotivosGlosaToString(this ct_motivoGlosa[] motivosGlosa)
        {
            if (motivosGlosa == null || motivosGlosa.Length == 0)
            {
                return null;
            }
            // Starts empty so that each reason can be appended in array order.
            string ret = string.Empty;
            foreach (var motivo in motivosGlosa)
            {
                // Each reason ends with ";" and a newline. A code whose text is Item1001 with
                // description X becomes "Glosa: 1001-X;".
                ret += motivo.codigoGlosa.ToString().Replace("Item", "Glosa: ") + "-" +
    motivo.descricaoGlosa + ";" + Environment.NewLine;
            }
            return ret;
        }

        /// <summary>
        /// Single-item form of MotivosGlosaToString, without the trailing ";" and newline; null
        /// input returns null.
        /// </summary>
        public static string MotivoGlosaToString(this ct_motivoGlosa motivoGlosa)
        {
            if (motivoGlosa == null)
            {
                return null;
            }
            return motivoGlosa.codigoGlosa.ToString().Replace("Item", "Glosa: ") + "-" + motivoGlosa.descricaoGlosa;
        }

        /// <summary>
        /// Unpadded lookup: 1 becomes Item1.
        /// </summary>
        public static dm_viaDeAcesso ViaAcessoParse(int source)
        {
            return (dm_viaDeAcesso)Enum.Parse(
                typeof(dm_viaDeAcesso), "Item" + source.ToString());
        }

        /// <summary>
        /// Always puts one "0" before the number: 5 becomes Item05 and 12 becomes Item012. A null
        /// argument turns into the text Item0.
        /// </summary>
        public static dm_outrasDespesas CodigoDespesaParse(int? source)
        {
            return (dm_outrasDespesas)Enum.Parse(
                typeof(dm_outrasDespesas), "Item0" + source.ToString());
        }

        /// <summary>
        /// Pads to three digits, so 36 looks up Item036.
        /// </summary>
        public static dm_unidadeMedida IntToEnumUnidadeMedida(int source)
        {
            return (dm_unidadeMedida)Enum.Parse(
                typeof(dm_unidadeMedida), "Item" + source.ToString("000"));
        }

        /// <summary>
        /// Pads to two digits, so 3 looks up Item03.
        /// </summary>
        public static dm_grauPart IntToEnumGrauParticipacao(int source)
        {
            return (dm_grauPart)Enum.Parse(typeof(dm_grauPart), "Item" + source.ToString("00"));
        }
        #endregion
    }
}
