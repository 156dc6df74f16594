using Fenbetec.Dominio.Extensoes;
using System;
using System.Xml.Serialization;

namespace Pelnerex.Ans.Tiss.Dominio.Entidades.TissV40001
{
    /// <summary>Fonte principal da documentação -> http://www.ans.gov.br/images/stories/Plano_de_saude_e_Operadoras/Padrao_para_Troca_de_Informacoes_da_Saude_Suplementar/2-Padrao_TISS_-_Conteudo_e_Estrutura_valido_apartir_da_versao_3.02.01/ANEXO_II_-_Componente_Organizacional_-_20120921_-_Versao_Final.zip
    /// </summary>
    public static class Util
    {
        #region Solicitações

        public static solicitacaoStatusProtocoloWS GetSolicitacaoStatusProtocolo(string contratadoCodigoNaOperadora, string convenioRegistroAns, string numeroProtocolo)
        {
            var solicitacao = new solicitacaoStatusProtocoloWS();
            solicitacao.cabecalho = RetornaCabecalhoTransacao(dm_tipoTransacao.SOLIC_STATUS_PROTOCOLO, "1", contratadoCodigoNaOperadora, convenioRegistroAns, ItemChoiceType.codigoPrestadorNaOperadora);
            solicitacao.solicitacaoStatusProtocolo = new ct_protocoloSolicitacaoStatus()
            {
                numeroProtocolo = numeroProtocolo,
                dadosPrestador = new ct_contratadoDados()
                {
                    Item = contratadoCodigoNaOperadora,
                    ItemElementName = ItemChoiceType1.codigoPrestadorNaOperadora
                }
            };
            return solicitacao;
        }

        public static solicitacaoDemonstrativoRetornoWS GetSolicitacaoDemonstrativoRetorno(string contratadoCodigoNaOperadora, string convenioRegistroAns, string numeroProtocolo)
        {
            return new solicitacaoDemonstrativoRetornoWS
            {
                cabecalho = RetornaCabecalhoTransacao(dm_tipoTransacao.SOLIC_DEMONSTRATIVO_RETORNO, "1", contratadoCodigoNaOperadora, convenioRegistroAns, ItemChoiceType.codigoPrestadorNaOperadora),
                solicitacaoDemonstrativoRetorno = new ct_demonstrativoSolicitacao
                {
                    Item = new ct_demonstrativoSolicitacaoDemonstrativoAnalise()
                    {
                        dadosPrestador = new ct_contratadoDados()
                        {
                            Item = contratadoCodigoNaOperadora,
                            ItemElementName = ItemChoiceType1.codigoPrestadorNaOperadora
                        },
                        dataSolicitacao = DateTime.Now,
                        protocolos = new string[] { numeroProtocolo }
                    }
                }
            };
        }

        public static cabecalhoTransacao RetornaCabecalhoTransacao(dm_tipoTransacao tipoTransacao, string sequencialTransacao, string identificacaoPrestador, string convenioRegistroAns, ItemChoiceType tipoIdentificacaoPrestador = ItemChoiceType.codigoPrestadorNaOperadora, bool sendLoginSenha = true)
        {
            cabecalhoTransacao retorno = new cabecalhoTransacao()
            {
                identificacaoTransacao = new cabecalhoTransacaoIdentificacaoTransacao()
                {
                    tipoTransacao = tipoTransacao,
                    sequencialTransacao = sequencialTransacao, // 14 caracteres
                    dataRegistroTransacao = DateTime.Now,
                    horaRegistroTransacao = DateTime.Now

                },
                falhaNegocio = dm_tipoGlosa.Item1001,
                origem = new  cabecalhoTransacaoOrigem()
                {
                    Item = new cabecalhoTransacaoOrigemIdentificacaoPrestador()
                    {
                        Item = identificacaoPrestador, // codigo do prestador na operadora, 8 dígitos
                        ItemElementName = tipoIdentificacaoPrestador
                    }
                },
                destino = new cabecalhoTransacaoDestino()// destino da mensagem
                {
                    Item = convenioRegistroAns
                },
                Padrao = dm_versao.Item40001

            };
            if (sendLoginSenha)
            {
                retorno.loginSenhaPrestador = new ct_loginSenha()
                {
                    loginPrestador = "LOGIN_PRESTADOR",
                    senhaPrestador = "SENHA_PRESTADOR"
                };
            }

            return retorno;
        }

        #endregion

        /*Métodos de extensão para serialização*/
        #region Serialização
        public static T Serialize<T>(this solicitacaoProcedimentoWS source, out string xmlPadraoTiss)
        {
            xmlPadraoTiss = source.ToXmlString();
            return source.ToXmlString<solicitacaoProcedimentoWS>(new XmlRootAttribute { }).XmlToObject<T>();
        }

        public static T Serialize<T>(this cancelaGuiaWS source, out string xmlPadraoTiss)
        {
            xmlPadraoTiss = source.ToXmlString();
            return source.ToXmlString<cancelaGuiaWS>(new XmlRootAttribute { }).XmlToObject<T>();
        }

        public static T Serialize<T>(this solicitacaoStatusAutorizacaoWS source, out string xmlPadraoTiss)
        {
            xmlPadraoTiss = source.ToXmlString();
            return source.ToXmlString<solicitacaoStatusAutorizacaoWS>(new XmlRootAttribute { }).XmlToObject<T>();
        }

        public static T Serialize<T>(this loteGuiasWS source, out string xmlPadraoTiss)
        {
            xmlPadraoTiss = source.ToXmlString();
            return source.ToXmlString<loteGuiasWS>(new XmlRootAttribute { }).XmlToObject<T>();
        }

        public static T Serialize<T>(this pedidoElegibilidadeWS source, out string xmlPadraoTiss)
        {
            xmlPadraoTiss = source.ToXmlString();
            return source.ToXmlString<pedidoElegibilidadeWS>(new XmlRootAttribute { }).XmlToObject<T>();
        }

        /// <summary>Serializa um objeto qualquer seguindo o namespace do padrão TISS
        /// </summary>
        /// <typeparam name="T">Classe que deseja-se desserializar o XML</typeparam>
        /// <param name="obj">Objeto que deseja-se serializar</param>
        /// <param name="xmlPadraoTiss">Objeto serializado</param>
        public static T SerializePadraoTiss<T>(object obj, out string xmlPadraoTiss)
        {

            /*Define o namespace do xml*/
            xmlPadraoTiss = obj.ToXmlString(new XmlRootAttribute
            {
                Namespace = "http://www.ans.gov.br/padroes/tiss/schemas"
            });
            return xmlPadraoTiss.XmlToObject<T>();
        }
        #endregion

        #region solicitacaoProcedimento

        public static ct_guiaCabecalho RetornaCt_guiaCabecalho(string convenioRegistroAns, string numeroGuiaPrestador)
        {
            var cabGuia = new ct_guiaCabecalho();

            cabGuia.registroANS = convenioRegistroAns; // registro ANS do plano do beneficiario
            cabGuia.numeroGuiaPrestador = numeroGuiaPrestador; // numero da Guia SP/SADT.

            return cabGuia;
        }

        public static ct_beneficiarioDados RetornaCt_beneficiarioDados(string beneficiarioNumeroCartao, bool atendimentoRn)
        {
            var beneficiario = new ct_beneficiarioDados();
            beneficiario.numeroCarteira = beneficiarioNumeroCartao; // numero da carteira do beneficiario
            beneficiario.atendimentoRN = BoolToSimNao(atendimentoRn); // Atendimento ao recém - nascido identificado ? --> N para identificado e S para não identificado.
            beneficiario.identificadorBeneficiario = null;

            return beneficiario;
        }

        public static ct_solicitacaoProcedimento RetornaCt_solicitacaoProcedimento(ct_guiaCabecalho ctguiaCabecalho, ct_beneficiarioDados ctbeneficiarioDados, ctm_spsadtSolicitacaoGuiaDadosSolicitante ctmSpsadtSolicitacaoGuiaDadosSolicitante, int tabelaCodigo, string procedimentoCodigo, string procedimentoDescricao, string executanteCodigoNaOperadora, string executanteCnes,
            int caraterAtendimento)
        {
            ct_solicitacaoProcedimento solicitacaoProcedimento = new ct_solicitacaoProcedimento();
            solicitacaoProcedimento.Item = new ctm_spsadtSolicitacaoGuia()
            {
                cabecalhoSolicitacao = ctguiaCabecalho,
                numeroGuiaPrincipal = null,/*Utilizado somente quando a guia solicitada é derivada de outra. Preenchimento é condicional indicativo a derivação de guia.*/
                dadosBeneficiario = ctbeneficiarioDados,
                dadosSolicitante = ctmSpsadtSolicitacaoGuiaDadosSolicitante,
                caraterAtendimento = IntToEnumCaraterAtendimento(caraterAtendimento), // tipo de caráter de atendimento --> 1 Eletiva 2 Urgência/Emergência
                dataSolicitacao = DateTime.Now,
                indicacaoClinica = null,
                procedimentosSolicitados = new ctm_spsadtSolicitacaoGuiaProcedimentosSolicitados[]{
                    new ctm_spsadtSolicitacaoGuiaProcedimentosSolicitados()
                    {
                        procedimento = new ct_procedimentoDados(){
                            codigoTabela = IntToEnumTabela(tabelaCodigo),
                            codigoProcedimento = procedimentoCodigo,
                            descricaoProcedimento = procedimentoDescricao
                        },
                        quantidadeSolicitada = "1"
                    }
                },
                dadosExecutante = new ctm_spsadtSolicitacaoGuiaDadosExecutante()
                {
                    codigonaOperadora = executanteCodigoNaOperadora, // Código do Prestador na Operadora associado ao credenciamento com o ente participante
                    CNES = executanteCnes // CNES Trinta campos.
                },
                anexoClinico = null, //  	Não utilizar esse campo
                observacao = null, // Observações/Justificativa (não preencher campo)
            };

            return solicitacaoProcedimento;
        }

        public static ctm_spsadtSolicitacaoGuiaDadosSolicitante RetornaCtm_spsadtSolicitacaoGuiaDadosSolicitante(string codigoPrestadorNaOperadora, string profissionalNome, int profissionalConselhoProfissional, string profissionalNumeroConselho, int profissionalUfConselho, int profissionalCbo)
        {
            return new ctm_spsadtSolicitacaoGuiaDadosSolicitante()
            {
                contratadoSolicitante = new ct_contratadoDados()
                {
                    Item = codigoPrestadorNaOperadora, // codigo do prestador na operadora, 8 dígitos
                    ItemElementName = ItemChoiceType1.codigoPrestadorNaOperadora
                },
                profissionalSolicitante = new ct_contratadoProfissionalDados()
                {
                    nomeProfissional = profissionalNome, // nome
                    conselhoProfissional = IntToEnumConselhoProfissional(profissionalConselhoProfissional),
                    numeroConselhoProfissional = profissionalNumeroConselho,
                    UF = IntToEnumUf(profissionalUfConselho),
                    CBOS = IntToEnumCbo(profissionalCbo) // cbo
                }
            };
        }

        #endregion

        #region Converte ENUMS em Inteiros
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

        /// <summary>Retorna Enum convertido a partir de um inteiro
        /// </summary>
        /// <example>IndicacaoAcidenteParse(0) -> dm_indicadorAcidente.Item0; IndicacaoAcidenteParse(1) -> dm_indicadorAcidente.Item1, etc.</example>
        /// <param name="source">Valor inteiro que será convertido em Enum</param>
        public static dm_indicadorAcidente IndicacaoAcidenteParse(int source)
        {
            return (dm_indicadorAcidente)Enum.Parse(typeof(dm_indicadorAcidente), ("Item" + source.ToString()));
        }

        /// <summary>Converte um boolean em seu relativo Enum
        /// </summary>
        /// <param name="source">Valor booleano que será convertido em Enum</param>
        public static dm_simNao BoolToSimNao(bool source)
        {
            return source ? dm_simNao.S : dm_simNao.N;
        }

        public static dm_UF IntToEnumUf(int source)
        {
            return (dm_UF)Enum.Parse(typeof(dm_UF), ("Item" + source.ToString()));
        }

        public static dm_caraterAtendimento IntToEnumCaraterAtendimento(int source)
        {
            return (dm_caraterAtendimento)Enum.Parse(typeof(dm_caraterAtendimento), ("Item" + source.ToString()));
        }

        /// <summary>Retorna Enum convertido a partir de um inteiro
        /// </summary>
        /// <example>IntToEnumTabela(0) -> dm_tabela.Item00; IntToEnumTabela(1) -> dm_tabela.Item01; IntToEnumTabela(2) -> dm_tabela.Item02, etc.</example>
        /// <param name="source">Valor inteiro que será convertido em Enum</param>
        public static dm_tabela IntToEnumTabela(int source)
        {
            return (dm_tabela)Enum.Parse(typeof(dm_tabela), ("Item" + source.ToString("00")));
        }

        /// <summary>Retorna inteiro convertido a partir de um Enum
        /// </summary>
        /// <example>dm_tabela.Item00.ToInt() -> 0; dm_tabela.Item01.ToInt() -> 1; dm_tabela.Item12.ToInt() -> 12, etc.</example>
        /// <param name="source">Valor de Enum que será convertido em inteiro</param>
        public static int ToInt(this dm_tabela source)
        {
            return Convert.ToInt32(source.ToString().Replace("Item", ""));
        }

        public static dm_conselhoProfissional IntToEnumConselhoProfissional(int source)
        {
            return (dm_conselhoProfissional)Enum.Parse(typeof(dm_conselhoProfissional), ("Item" + source.ToString("00")));
        }

        public static dm_CBOS IntToEnumCbo(int source)
        {
            return (dm_CBOS)Enum.Parse(typeof(dm_CBOS), ("Item" + source.ToString()));
        }

        /// <summary>Retorna Enum convertido a partir de um inteiro
        /// </summary>
        /// <example>CaraterAtendimentoParse(1) -> dm_caraterAtendimento.Item1; CaraterAtendimentoParse(2) -> dm_caraterAtendimento.Item2, etc.</example>
        /// <param name="source">Valor inteiro que será convertido em Enum</param>
        public static dm_caraterAtendimento CaraterAtendimentoParse(int source)
        {
            return (dm_caraterAtendimento)Enum.Parse(typeof(dm_caraterAtendimento), ("Item" + source.ToString()));
        }

        /// <summary>Retorna Enum convertido a partir de um inteiro
        /// </summary>
        /// <example>TipoConsultaParse(1) -> dm_tipoConsulta.Item1; TipoConsultaParse(2) -> dm_tipoConsulta.Item2, etc.</example>
        /// <param name="source">Valor inteiro que será convertido em Enum</param>
        public static dm_tipoConsulta TipoConsultaParse(int source)
        {
            return (dm_tipoConsulta)Enum.Parse(typeof(dm_tipoConsulta), ("Item" + source.ToString()));
        }

        /// <summary>Retorna Enum convertido a partir de um inteiro
        /// </summary>
        /// <example>TipoAtendimentoParse(1) -> dm_tipoAtendimento.Item01; TipoAtendimentoParse(2) -> dm_tipoAtendimento.Item02, etc.</example>
        /// <param name="source">Valor inteiro que será convertido em Enum</param>
        public static dm_tipoAtendimento TipoAtendimentoParse(int source)
        {
            return (dm_tipoAtendimento)Enum.Parse(typeof(dm_tipoAtendimento), ("Item" + source.ToString("00")));
        }

        /// <summary>Retorna Enum convertido a partir de um inteiro
        /// </summary>
        /// <example>TipoInternacaoParse(1) -> dm_tipoInternacao.Item1; TipoInternacaoParse(2) -> dm_tipoInternacao.Item2, etc.</example>
        /// <param name="source">Valor inteiro que será convertido em Enum</param>
        public static dm_tipoInternacao TipoInternacaoParse(int source)
        {
            return (dm_tipoInternacao)Enum.Parse(typeof(dm_tipoInternacao), ("Item" + source.ToString()));
        }

        public static dm_regimeInternacao RegimenternacaoParse(int source)
        {
            return (dm_regimeInternacao)Enum.Parse(typeof(dm_regimeInternacao), ("Item" + source.ToString()));
        }

        public static int ToInt(this dm_tipoGuia source)
        {
            return Convert.ToInt32(source.ToString().Replace("Item", ""));
        }

        public static int ToInt(this dm_statusCancelamento source)
        {
            return Convert.ToInt32(source.ToString().Replace("Item", ""));
        }

        #endregion

        #region Converte Classes generricas (Lista) em string

        /// <summary>Retorna informações dos motivos de glosas informados pelo plano de saúde
        /// </summary>
        public static string MotivosGlosaToString(this ct_motivoGlosa[] motivosGlosa)
        {
            if (motivosGlosa == null || motivosGlosa.Length == 0)
                return null;

            var response = string.Empty;
            foreach (var motivoGlosa in motivosGlosa)
            {
                response += motivoGlosa.codigoGlosa.ToString().Replace("Item", "Glosa: ") + "-" + motivoGlosa.descricaoGlosa + ";" + Environment.NewLine;
            }
            return response;
        }

        /// <summary>Retorna informações do motivo de glosa informado pelo plano de saúde
        /// </summary>
        public static string MotivoGlosaToString(this ct_motivoGlosa motivoGlosa)
        {
            if (motivoGlosa == null)
                return null;

            return string.Empty + motivoGlosa.codigoGlosa.ToString().Replace("Item", "Glosa: ") + "-" + motivoGlosa.descricaoGlosa;
        }

        #endregion

        #region "ProcedimentoRealizado"

        public static dm_viaDeAcesso ViaAcessoParse(int source)
        {
            return (dm_viaDeAcesso)Enum.Parse(typeof(dm_viaDeAcesso), ("Item" + source.ToString()));
        }

        /// <summary>Converter para ENUM código de despesa (tabela do TISS)
        /// </summary>
        /// <param name="source">Código da despesa Tabela 50 - Despesas Administrativas</param>
        public static dm_outrasDespesas CodigoDespesaParse(int? source)
        {
            return (dm_outrasDespesas)Enum.Parse(typeof(dm_outrasDespesas), "Item0" + source);
        }

        public static dm_unidadeMedida IntToEnumUnidadeMedida(int source)
        {
            return (dm_unidadeMedida)Enum.Parse(typeof(dm_unidadeMedida), ("Item" + source.ToString("000")));
        }

        public static dm_grauPart IntToEnumGrauParticipacao(int source)
        {
            return (dm_grauPart)Enum.Parse(typeof(dm_grauPart), ("Item" + source.ToString("00")));
        }

        #endregion "dm_grauPart"
    }


    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.ans.gov.br/padroes/tiss/schemas")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    public class cabecalhoTransacaoIdentificacaoTransacao
    {
        private dm_tipoTransacao tipoTransacaoField;

        private string sequencialTransacaoField;

        private System.DateTime dataRegistroTransacaoField;

        private System.DateTime horaRegistroTransacaoField;

        public dm_tipoTransacao tipoTransacao
        {
            get
            {
                return this.tipoTransacaoField;
            }
            set
            {
                this.tipoTransacaoField = value;
            }
        }

        public string sequencialTransacao
        {
            get
            {
                return this.sequencialTransacaoField;
            }
            set
            {
                this.sequencialTransacaoField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType = "date")]
        public System.DateTime dataRegistroTransacao
        {
            get
            {
                return this.dataRegistroTransacaoField;
            }
            set
            {
                this.dataRegistroTransacaoField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.Xml.Serialization.XmlElementAttribute(DataType = "time")]
        public System.DateTime horaRegistroTransacao
        {
            get
            {
                return this.horaRegistroTransacaoField;
            }
            set
            {
                this.horaRegistroTransacaoField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType = "string", ElementName = "horaRegistroTransacao")]
        public string horaRegistroTransacaoString
        {
            get
            {
                return this.horaRegistroTransacaoField.ToString("HH:mm:sszzz");
            }
            set
            {
                this.horaRegistroTransacaoField = System.DateTime.Parse(value);
            }
        }
    }

}
