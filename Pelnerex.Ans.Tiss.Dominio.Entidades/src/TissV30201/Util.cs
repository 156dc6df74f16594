/*
 * Builds TISS 3.02.01 request objects and converts between plain integers and the generated enums.
 * The two request builders each delegate their transaction header to RetornaCabecalhoTransacao. A
 * procedure request is put together from parts built by RetornaCt_guiaCabecalho,
 * RetornaCt_beneficiarioDados and RetornaCtm_spsadtSolicitacaoGuiaDadosSolicitante, which are then
 * passed into RetornaCt_solicitacaoProcedimento. The enum conversions assume member names of the
 * form "Item" plus the code digits: parse methods prepend "Item", sometimes zero-padded, and ToInt
 * methods strip it. The Serialize methods copy an object into another type T by writing it to XML
 * with ToXmlString and reading it back with XmlToObject.
 */
using Fenbetec.Dominio.Extensoes;
using System;

namespace Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30201
{
    public static class Util
    {
        #region solicitacaoStatusProtocoloWS
        /// <summary>
        /// Builds a protocol-status request. The provider code fills two places: the header origin
        /// and dadosPrestador.Item. Both are marked as a code at the operator, through
        /// ItemChoiceType and ItemChoiceType1 respectively. The transaction sequence number is
        /// always "1".
        /// </summary>
        public static solicitacaoStatusProtocoloWS GetSolicitacaoStatusProtocolo(string contratadoNome, string contratadoCodigoNaOperadora, string convenioRegistroAns, string numeroProtocolo)
        {
            return new solicitacaoStatusProtocoloWS
            {
                cabecalho = RetornaCabecalhoTransacao(
                                                        dm_tipoTransacao.SOLIC_STATUS_PROTOCOLO,
                                                        "1",
                                                        contratadoCodigoNaOperadora,
                                                        convenioRegistroAns,
                                                        ItemChoiceType.codigoPrestadorNaOperadora
                                                        ),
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
        #endregion

        #region solicitacaoDemonstrativoRetornoWS

        /// <summary>
        /// Builds a request for the return statement of one protocol. The single protocol number is
        /// wrapped in a one-element array, and dataSolicitacao is the local time at the moment of
        /// the call. Header construction is the same as in GetSolicitacaoStatusProtocolo apart from
        /// the transaction type.
        /// </summary>
        public static solicitacaoDemonstrativoRetornoWS GetSolicitacaoDemonstrativoRetorno(string contratadoNome, string contratadoCodigoNaOperadora, string convenioRegistroAns, string numeroProtocolo)
        {
            return new solicitacaoDemonstrativoRetornoWS
            {
                //Cabeçalho da transação
                cabecalho = RetornaCabecalhoTransacao(
                                                        dm_tipoTransacao.SOLIC_DEMONSTRATIVO_RETORNO,
                                                        "1",
                                                        contratadoCodigoNaOperadora,
                                                        convenioRegistroAns,
                                                        ItemChoiceType.codigoPrestadorNaOperadora
                                                        ),
                //Dados da mensagem de Solicitação de demonstrativo de retorno
                solicitacaoDemonstrativoRetorno = new ct_demonstrativoSolicitacao
                {
                    //Envio do pedido de pagamento
                    Item = new ct_demonstrativoSolicitacaoDemonstrativoAnalise
                    {
                        dadosPrestador = new ct_contratadoDados
                        {
                            Item = contratadoCodigoNaOperadora,
                            ItemElementName = ItemChoiceType1.codigoPrestadorNaOperadora,
                            nomeContratado = contratadoNome,
                        },
                        dataSolicitacao = DateTime.Now,
                        protocolos = new string[] { numeroProtocolo },
                    }
                },
            };
        }
        #endregion

        #region cabecalhoTransacao

        /// <summary>
        /// Shared header builder for both request types above. tipoIdentificacaoPrestador chooses
        /// which choice element carries identificacaoPrestador; it defaults to the code at the
        /// operator. The destination is identified only by the operator's ANS registry, and the
        /// version is fixed at 3.02.01.
        /// </summary>
        public static cabecalhoTransacao RetornaCabecalhoTransacao(dm_tipoTransacao tipoTransacao, string sequencialTransacao, string identificacaoPrestador, string convenioRegistroAns, ItemChoiceType tipoIdentificacaoPrestador = ItemChoiceType.codigoPrestadorNaOperadora)
        {
            // The date and the time each come from their own DateTime.Now call. The XmlElement
            // DataType on those properties ("date" and "time") means only the date part and only
            // the time part are written. falhaNegocio is assigned, but falhaNegocioSpecified stays
            // false. Under XmlSerializer's Specified convention, the element is therefore left out
            // of the XML.
            return new cabecalhoTransacao
            {
                identificacaoTransacao = new cabecalhoTransacaoIdentificacaoTransacao
                {
                    tipoTransacao = tipoTransacao,
                    sequencialTransacao = sequencialTransacao,
                    dataRegistroTransacao = DateTime.Now,
                    horaRegistroTransacao = DateTime.Now
                },

                //Falha de negócio: retornado em alguns processos de negócio quando da existência de alguma violação de regras de negócio que não impeça a execução de uma operação. Na tabela de valores válidos, constarão os valores que indiquem o tipo de falha de negócio ocorrida, como por exemplo “Senha inválida”. (cf. Tabela49 – Erros de negócio ). Para o padrão TISS versão 3.02.01 não é aplicável.

                falhaNegocio = dm_tipoGlosa.Item1001,
                origem =
                    new cabecalhoTransacaoOrigem
                    {
                        //Identificação do prestador: Pode ser o CNPJ, CPF ou código de prestador na operadora, cadastrado no Cadastro Nacional de Prestadores – CNPS.
                        Item = new cabecalhoTransacaoOrigemIdentificacaoPrestador
                        {
                            Item = identificacaoPrestador,
                            ItemElementName = tipoIdentificacaoPrestador
                        }
                    },
                destino =
                    new cabecalhoTransacaoDestino
                    {
                        Item = convenioRegistroAns
                    },
                versaoPadrao = dm_versao.Item30201,
            };
        } 
        #endregion

        #region Serializações

        /// <summary>
        /// Runs two serializations. The first, with the type's own root attributes, goes to
        /// xmlPadraoTiss for the caller. The second passes an empty XmlRootAttribute, which
        /// replaces the root settings declared on the type, and that XML is deserialized into T. T
        /// therefore has to match the element layout of the source, not its root namespace.
        /// </summary>
        public static T Serialize<T>(this solicitacaoProcedimentoWS source, out string xmlPadraoTiss)
        {
            xmlPadraoTiss = source.ToXmlString();

            string xmlSemRootName = source.ToXmlString(new System.Xml.Serialization.XmlRootAttribute());

            return xmlSemRootName.XmlToObject<T>();
        }

        /// <summary>
        /// Same two-step round trip as the solicitacaoProcedimentoWS overload, applied to a
        /// cancellation request.
        /// </summary>
        public static T Serialize<T>(this cancelaGuiaWS source, out string xmlPadraoTiss)
        {
            xmlPadraoTiss = source.ToXmlString();

            string xmlSemRootName = source.ToXmlString(new System.Xml.Serialization.XmlRootAttribute());

            return xmlSemRootName.XmlToObject<T>();
        }

        /// <summary>
        /// Same round trip as above, for an authorization-status request.
        /// </summary>
        public static T Serialize<T>(this solicitacaoStatusAutorizacaoWS source, out string xmlPadraoTiss)
        {
            xmlPadraoTiss = source.ToXmlString();

            string xmlSemRootName = source.ToXmlString(new System.Xml.Serialization.XmlRootAttribute());

            return xmlSemRootName.XmlToObject<T>();
        }

        /// <summary>
        /// Same round trip as above, for a batch of guides.
        /// </summary>
        public static T Serialize<T>(this loteGuiasWS source, out string xmlPadraoTiss)
        {
            xmlPadraoTiss = source.ToXmlString();

            string xmlSemRootName = source.ToXmlString(new System.Xml.Serialization.XmlRootAttribute());

            return xmlSemRootName.XmlToObject<T>();
        }

        /// <summary>
        /// Same round trip as above, for an eligibility request.
        /// </summary>
        public static T Serialize<T>(this pedidoElegibilidadeWS source, out string xmlPadraoTiss)
        {

            xmlPadraoTiss = source.ToXmlString();

            string xmlSemRootName = source.ToXmlString(new System.Xml.Serialization.XmlRootAttribute());

            return xmlSemRootName.XmlToObject<T>();
        }

        /// <summary>
        /// Unlike the Serialize overloads, this uses one XML string for both purposes. The root is
        /// forced into the TISS schema namespace, and that same text is returned through
        /// xmlPadraoTiss and deserialized into T. T must therefore accept a root in that namespace.
        /// </summary>
        public static T SerializePadraoTiss<T>(this object obj, out string xmlPadraoTiss)
        {
            xmlPadraoTiss = obj.ToXmlString(
                new System.Xml.Serialization.XmlRootAttribute()
                {
                    Namespace = "http://www.ans.gov.br/padroes/tiss/schemas"
                });

            return xmlPadraoTiss.XmlToObject<T>();
        }

        #endregion

        #region ct_guiaCabecalho

        /// <summary>
        /// Guide header with only the operator's ANS registry and the provider's own guide number.
        /// </summary>
        public static ct_guiaCabecalho RetornaCt_guiaCabecalho(string convenioRegistroAns, string numeroGuiaPrestador)
        {
            return new ct_guiaCabecalho
            {
                registroANS = convenioRegistroAns,
                numeroGuiaPrestador = numeroGuiaPrestador,
            };
        }
        #endregion

        #region ct_solicitacaoProcedimento

        /// <summary>
        /// atendimentoRN goes through BoolToSimNao, so true becomes S and false becomes N.
        /// identificadorBeneficiario is set to null explicitly, so no biometric or binary
        /// identifier is sent.
        /// </summary>
        public static ct_beneficiarioDados RetornaCt_beneficiarioDados(string beneficiarioNumeroCartao, string beneficiarioNome, string beneficiarioNumeroCns, bool atendimentoRn)
        {
            return new ct_beneficiarioDados
            {
                numeroCarteira = beneficiarioNumeroCartao,
                atendimentoRN = Util.BoolToSimNao(atendimentoRn),
                nomeBeneficiario = beneficiarioNome,
                numeroCNS = beneficiarioNumeroCns,
                identificadorBeneficiario = null
            };
        }

        /// <summary>
        /// Builds an SP/SADT solicitation holding exactly one procedure with quantity "1". The
        /// guide header, beneficiary and solicitant arrive already built. Caráter de atendimento is
        /// fixed through CaraterAtendimentoParse(1), which resolves the member "Item1". The main
        /// guide number, clinical indication, clinical attachment and observation are always null.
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
            string executanteCnes)
        {
            return new ct_solicitacaoProcedimento
            {
                //Dados da solicitação de guia
                Item = new ctm_spsadtSolicitacaoGuia
                {
                    //Cabeçalho da guia
                    cabecalhoSolicitacao = ctguiaCabecalho,

                    numeroGuiaPrincipal = null,

                    //beneficiário
                    dadosBeneficiario = ctbeneficiarioDados,

                    //Solicitante
                    dadosSolicitante = ctmSpsadtSolicitacaoGuiaDadosSolicitante,

                    //Caráter de Atendimento
                    caraterAtendimento = Util.CaraterAtendimentoParse(1),

                    //Data de solicitação
                    dataSolicitacao = DateTime.Now,

                    indicacaoClinica = null,

                    //Procedimentos Solicitados
                    procedimentosSolicitados = new ctm_spsadtSolicitacaoGuiaProcedimentosSolicitados[]
                    {
                        new ctm_spsadtSolicitacaoGuiaProcedimentosSolicitados
                        {
                            // tabelaCodigo is zero-padded to two digits before lookup: 5 resolves
                            // "Item05" and 22 resolves "Item22". A code with no matching member
                            // makes Enum.Parse throw ArgumentException.
                            procedimento = new ct_procedimentoDados
                            {
                                codigoTabela = Util.IntToEnumTabela(tabelaCodigo),
                                //parametro entrada
                                codigoProcedimento = procedimentoCodigo,
                                descricaoProcedimento = procedimentoDescricao
                            },
                            //Quantidade solicitada
                            quantidadeSolicitada = "1",
                        }
                    },

                    //Dados do executante
                    dadosExecutante = new ctm_spsadtSolicitacaoGuiaDadosExecutante
                    {
                        //Código na operadora
                        codigonaOperadora = executanteCodigoNaOperadora,
                        //Nome do contratado
                        nomeContratado = executanteNome,
                        //Código do cnes
                        CNES = executanteCnes
                    },

                    anexoClinico = null,

                    observacao = null

                }
            };
        }
        #endregion

        #region ctm_spsadtSolicitacaoGuiaDadosSolicitante

        /// <summary>
        /// The solicitant contractor is identified by its code at the operator. The professional's
        /// council, state and CBO code arrive as integers and are mapped without padding. For
        /// example, profissionalUfConselho 35 resolves "Item35". Any code with no matching member
        /// throws from Enum.Parse.
        /// </summary>
        public static ctm_spsadtSolicitacaoGuiaDadosSolicitante RetornaCtm_spsadtSolicitacaoGuiaDadosSolicitante(string codigoPrestadorNaOperadora, string contratadoNome,
            string profissionalNome, int profissionalConselhoProfissional, string profissionalNumeroConselho, int profissionalUfConselho, int profissionalCbo)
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
                    conselhoProfissional = Util.IntToEnumConselhoProfissional(profissionalConselhoProfissional),
                    numeroConselhoProfissional = profissionalNumeroConselho,
                    UF = Util.IntToEnumUf(profissionalUfConselho),
                    CBOS = Util.IntToEnumCbo(profissionalCbo)
                }
            };
        }
        #endregion

        #region ToInt

        /// <summary>
        /// Strips every "Item" from the member name and parses the remainder. A member named
        /// "Item3" yields 3. Leading zeros vanish, so "Item05" yields 5. A remainder that is not
        /// numeric makes Convert.ToInt32 throw FormatException.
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
        /// Extension overload of the same name-stripping conversion, for dm_tipoGlosa: Item1001
        /// yields 1001.
        /// </summary>
        public static int ToInt(this dm_tipoGlosa source)
        {
            return Convert.ToInt32(source.ToString().Replace("Item", ""));
        }

        /// <summary>
        /// Same stripping conversion, for request status.
        /// </summary>
        public static int ToInt(this dm_statusSolicitacao source)
        {
            return Convert.ToInt32(source.ToString().Replace("Item", ""));
        }

        #endregion

        #region Parse

        /// <summary>
        /// Appends the integer with no padding, so 0 resolves "Item0".
        /// </summary>
        public static dm_indicadorAcidente IndicacaoAcidenteParse(this int source)
        {
            return (dm_indicadorAcidente)Enum.Parse(typeof(dm_indicadorAcidente), "Item" + source);
        }
        #endregion

        #region BoolToSimNao

        /// <summary>
        /// Maps true to S and false to N; no other outcome exists.
        /// </summary>
        public static dm_simNao BoolToSimNao(this bool source)
        {
            return source ? dm_simNao.S : dm_simNao.N;
        }
        #endregion

        #region IntToEnum

        public static dm_UF IntToEnumUf(this int source)
        {
            return (dm_UF)Enum.Parse(typeof(dm_UF), "Item" + source);
        }

        /// <summary>
        /// The "00" format sets a minimum width, not a maximum: 5 gives "Item05" and 123 gives
        /// "Item123".
        /// </summary>
        public static dm_tabela IntToEnumTabela(this int source)
        {
            return (dm_tabela)Enum.Parse(typeof(dm_tabela), "Item" + source.ToString("00"));
        }

        /// <summary>
        /// Inverse of IntToEnumTabela: Item05 becomes "05" and then 5, so the round trip for 5
        /// returns the original number.
        /// </summary>
        public static int ToInt(this dm_tabela source)
        {
            return Convert.ToInt32(source.ToString().Replace("Item", ""));
        }

        public static dm_conselhoProfissional IntToEnumConselhoProfissional(this int source)
        {
            return (dm_conselhoProfissional)Enum.Parse(typeof(dm_conselhoProfissional), "Item" + source);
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

        /// <summary>
        /// Padded to two digits like IntToEnumTabela, so 4 resolves "Item04".
        /// </summary>
        public static dm_tipoAtendimento TipoAtendimentoParse(this int source)
        {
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
        /// A null or empty array gives null, not an empty string. Each reason becomes "Glosa: "
        /// followed by the code digits, a hyphen, the description, a semicolon and a newline. For
        /// example, Item1001 with description "X" adds "Glosa: 1001-X;" plus a newline, so a
        /// non-empty result always ends with a newline.
        /// </summary>
        public static string MotivosGlosaToString(this ct_motivoGlosa[] motivosGlosa)
        {
            if (motivosGlosa == null || motivosGlosa.Length == 0)
                return null;

            string stringRetorno = string.Empty;

            foreach (var item in motivosGlosa)
            {
                stringRetorno += item.codigoGlosa.ToString().Replace("Item", "Glosa: ") + "-" + item.descricaoGlosa + ";" + Environment.NewLine;
            }

            return stringRetorno;
        }

        /// <summary>
        /// Single-reason form of MotivosGlosaToString. A null reason gives null, and there is no
        /// trailing semicolon or newline.
        /// </summary>
        public static string MotivoGlosaToString(this ct_motivoGlosa motivoGlosa)
        {
            if (motivoGlosa == null)
                return null;

            return string.Empty + motivoGlosa.codigoGlosa.ToString().Replace("Item", "Glosa: ") + "-" + motivoGlosa.descricaoGlosa;
        }

        /// <summary>
        /// Plain static method, not an extension, and unpadded, so 1 resolves "Item1".
        /// </summary>
        public static dm_viaDeAcesso ViaAcessoParse(int source)
        {
            return (dm_viaDeAcesso)Enum.Parse(typeof(dm_viaDeAcesso), "Item" + source);
        }

        /// <summary>
        /// The "0" is a fixed prefix, not padding: 5 gives "Item05" and 12 gives "Item012". A null
        /// source concatenates as empty, giving "Item0".
        /// </summary>
        public static dm_outrasDespesas CodigoDespesaParse(int? source)
        {
            return (dm_outrasDespesas)Enum.Parse(typeof(dm_outrasDespesas), "Item0" + source);
        }

        /// <summary>
        /// Padded to three digits, so 1 resolves "Item001" and 36 resolves "Item036".
        /// </summary>
        public static dm_unidadeMedida IntToEnumUnidadeMedida(int source)
        {
            return (dm_unidadeMedida)Enum.Parse(typeof(dm_unidadeMedida), "Item" + source.ToString("000"));
        }
        
        /// <summary>
        /// Padded to two digits, so 0 resolves "Item00".
        /// </summary>
        public static dm_grauPart IntToEnumGrauParticipacao(int source)
        {
            return (dm_grauPart)Enum.Parse(typeof(dm_grauPart), "Item" + source.ToString("00"));
        } 
        #endregion
    }
}
