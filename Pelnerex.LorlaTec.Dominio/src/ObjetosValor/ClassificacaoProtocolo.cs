/*
 * Defines the protocol classifications as an int enum whose members all carry two attributes: a
 * Description with the Portuguese label and an EnumMember Value with a dotted key under
 * main.classificacaoProtocolo. The enum holds no logic. The label and key are attached to each
 * member, so they are read by reflection over the member and not from its number. Every number is
 * set by hand, mostly in steps of ten from 10 to 930, with one member at 1000. The stored number,
 * not the declaration order, identifies each classification.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel;
/// <summary>
/// Descrição: Enum referente a Classificação dos tipos de protocolo
/// </summary>
namespace Pelnerex.LorlaTec.Dominio.ObjetosValor
{
    /// <summary>
    /// No member has 0, so default(ClassificacaoProtocolo), an unassigned field or a zeroed record
    /// reads as 0, which matches no name: Enum.IsDefined returns false and ToString gives "0". The
    /// same holds for any int cast in that falls in a gap between members. Values coming from
    /// storage or input should therefore pass Enum.IsDefined before they are handled as a
    /// classification.
    /// </summary>
    public enum ClassificacaoProtocolo
    {
        /// <summary>
        /// Every member follows this pattern: Description holds the label, and EnumMember Value is
        /// main.classificacaoProtocolo. plus the member name with only its first letter lowercased,
        /// here autorizacaoIntegral. Both strings are written out explicitly, so renaming the
        /// member leaves its label and key unchanged, while editing the Value string changes the
        /// key.
        /// </summary>
        [Description("Autorização Integral")]
        [EnumMemberAttribute(Value = "main.classificacaoProtocolo.autorizacaoIntegral")]
        AutorizacaoIntegral = 10,
        [Description("Autorização Parcial")]
        [EnumMemberAttribute(Value = "main.classificacaoProtocolo.autorizacaoParcial")]
        AutorizacaoParcial  = 20,
        [Description("Negativa")]        
        [EnumMemberAttribute(Value = "main.classificacaoProtocolo.negativa")]
        Negativa    = 30,
        [Description("Reembolso Autorizado")]
        [EnumMemberAttribute(Value = "main.classificacaoProtocolo.reembolsoAutorizado")]
        ReembolsoAutorizado = 40,
        [Description("Reembolso Negado")]
        [EnumMemberAttribute(Value = "main.classificacaoProtocolo.reembolsoNegado")]
        ReembolsoNegado = 50,
        [Description("Cancelamento de Plano")]
        [EnumMemberAttribute(Value = "main.classificacaoProtocolo.cancelamentoPlano")]
        CancelamentoPlano = 60,
        [Description("Envio de Boleto")]
        [EnumMemberAttribute(Value = "main.classificacaoProtocolo.envioBoleto")]
        EnvioBoleto = 70,
        [Description("Renegociação de Dívida")]
        [EnumMemberAttribute(Value = "main.classificacaoProtocolo.renegociacaoDivida")]
        RenegociacaoDivida = 80,
        [Description("Resposta a Solicitação de Ouvidoria")]
        [EnumMemberAttribute(Value = "main.classificacaoProtocolo.respostaSolicitacaoOuvidoria")]
        RespostaSolicitacaoOuvidoria = 90,
        [Description("Resposta a Solicitação de Reanálise")]
        [EnumMemberAttribute(Value = "main.classificacaoProtocolo.respostaSolicitacaoReanalise")]
        RespostaSolicitacaoReanalise = 100,
        /// <summary>
        /// Outos is declared between 100 and 110 but holds 1000, the largest value in the enum.
        /// Enum.GetValues and Enum.GetNames list members by numeric value, not by declaration
        /// order. A list built from them therefore runs RespostaSolicitacaoReanalise (100),
        /// AutorizacaoRemocao (110), and so on, and ends with SolicitacaoHomeCare (930) followed by
        /// Outos (1000).
        /// </summary>
        [Description("Outros")]
        [EnumMemberAttribute(Value = "main.classificacaoProtocolo.outos")]
        Outos = 1000,
        /// <summary>
        /// The explicit 110 is needed here. A member written without a number takes the previous
        /// member's value plus one, so after Outos this member would become 1001, and each later
        /// member that omitted its number would count on from there.
        /// </summary>
        [Description("Autorização de Remoção")]
        [EnumMemberAttribute(Value = "main.classificacaoProtocolo.autorizacaoRemocao")]
        AutorizacaoRemocao = 110,
        [Description("Negativa de Remoção")]
        [EnumMemberAttribute(Value = "main.classificacaoProtocolo.negativaRemocao")]
        NegativaRemocao = 120,
        [Description("Orientações de Auditoria de Enfermagem")]
        [EnumMemberAttribute(Value = "main.classificacaoProtocolo.orientacaoAuditoriaEnfermagem")]
        OrientacaoAuditoriaEnfermagem = 130,
        [Description("Atualização Cadastral")]
        [EnumMemberAttribute(Value = "main.classificacaoProtocolo.atualizacaoCadastral")]
        AtualizacaoCadastral = 140,
        [Description("Cartão")]
        [EnumMemberAttribute(Value = "main.classificacaoProtocolo.cartao")]
        Cartao = 150,
        [Description("Contrato")]
        [EnumMemberAttribute(Value = "main.classificacaoProtocolo.contrato")]
        Contrato = 160,
        [Description("Portabilidade")]
        [EnumMemberAttribute(Value = "main.classificacaoProtocolo.portabilidade")]
        Portabilidade = 170,
        [Description("Reajuste de Mensalidade")]
        [EnumMemberAttribute(Value = "main.classificacaoProtocolo.reajusteMensalidade")]
        ReajusteMensalidade = 180,
        [Description("Baixa Utilização")]
        [EnumMemberAttribute(Value = "main.classificacaoProtocolo.baixaUtilizacao")]
        BaixaUtilizacao = 190,
        /// <summary>
        /// FinalizacaoProtocolo also has a Financeiro, numbered 30, so casting the int between the
        /// two enums changes meaning. Financeiro (200) cast to FinalizacaoProtocolo lands on
        /// ViverBem. A mapping between them has to go by name or key, and the keys differ in prefix
        /// as well.
        /// </summary>
        [Description("Financeiro")]
        [EnumMemberAttribute(Value = "main.classificacaoProtocolo.financeiro")]
        Financeiro = 200,
        [Description("Insatisfação")]
        [EnumMemberAttribute(Value = "main.classificacaoProtocolo.insatisfacao")]
        Insatisfacao = 210,
        [Description("Mudança de Cidade")]
        [EnumMemberAttribute(Value = "main.classificacaoProtocolo.mudancaCidade")]
        MudancaCidade = 220,
        [Description("Óbito")]
        [EnumMemberAttribute(Value = "main.classificacaoProtocolo.obito")]
        Obito = 230,
        /// <summary>
        /// Numbering jumps from Obito (230) to 260, so 240 and 250 have no member. A 240 cast to
        /// this enum stays 240, prints as "240" and fails Enum.IsDefined.
        /// </summary>
        [Description("Continuidade Assistencial")]
        [EnumMemberAttribute(Value = "main.classificacaoProtocolo.continuidadeAssistencial")]
        ContinuidadeAssistencial = 260,
        [Description("Desconto de Mensalidade")]
        [EnumMemberAttribute(Value = "main.classificacaoProtocolo.descontoMensalidade")]
        DescontoMensalidade = 270,
        [Description("Inclusão de Dependente")]
        [EnumMemberAttribute(Value = "main.classificacaoProtocolo.inclusaoDependente")]
        InclusaoDependente = 280,
        [Description("Inclusão de PJ")]
        [EnumMemberAttribute(Value = "main.classificacaoProtocolo.inclusaoPJ")]
        InclusaoPJ = 290,
        [Description("Migração")]
        [EnumMemberAttribute(Value = "main.classificacaoProtocolo.migracao")]
        Migracao = 300,
        [Description("Orçamento e Informação do Plano")]
        [EnumMemberAttribute(Value = "main.classificacaoProtocolo.orcamentoInformacaoPlano")]
        OrcamentoInformacaoPlano = 310,
        [Description("Portabilidade de Carência")]
        [EnumMemberAttribute(Value = "main.classificacaoProtocolo.portabilidadeCarencia")]
        PortabilidadeCarencia = 320,
        /// <summary>
        /// Renegociacao (330) is a member separate from RenegociacaoDivida (80), with its own
        /// number, label and key. A comparison against one never matches the other, so code that
        /// groups renegotiations has to name both.
        /// </summary>
        [Description("Renegociação")]
        [EnumMemberAttribute(Value = "main.classificacaoProtocolo.renegociacao")]
        Renegociacao = 330,
        /// <summary>
        /// LevantamentoDados (340), LevantamentoValores (370) and LevantamentoInformacoes (710) are
        /// three distinct members. Their numbers are not contiguous, so a range test such as 340 to
        /// 370 would miss 710.
        /// </summary>
        [Description("Levantamento de dados")]
        [EnumMemberAttribute(Value = "main.classificacaoProtocolo.levantamentoDados")]
        LevantamentoDados = 340,
        [Description("Solicitação de informe de rendimentos")]
        [EnumMemberAttribute(Value = "main.classificacaoProtocolo.solicitacaoInformeRendimentos")]
        SolicitacaoInformeRendimentos = 350,
        [Description("Desconto concedido")]
        [EnumMemberAttribute(Value = "main.classificacaoProtocolo.descontoConcedido")]
        DescontoConcedido = 360,
        [Description("Levantamento de valores")]
        [EnumMemberAttribute(Value = "main.classificacaoProtocolo.levantamentoValores")]
        LevantamentoValores = 370,
        [Description("Resposta a solicitação de esclarecimento")]
        [EnumMemberAttribute(Value = "main.classificacaoProtocolo.respostaSolicitacaoEsclarecimento")]
        RespostaSolicitacaoEsclarecimento = 380,
        [Description("Cobrança indevida ou Cobrança a maior")]
        [EnumMemberAttribute(Value = "main.classificacaoProtocolo.cobrancaIndevidaOuMaior")]
        CobrancaIndevidaOuMaior = 390,
        [Description("Esclarecimento sobre cobrança")]
        [EnumMemberAttribute(Value = "main.classificacaoProtocolo.esclarecimentoCobranca")]
        EsclarecimentoCobranca = 400,
        [Description("Esclarecimento sobre valor de pagamento")]
        [EnumMemberAttribute(Value = "main.classificacaoProtocolo.esclarecimentoPagamento")]
        EsclarecimentoPagamento = 410,
        [Description("Pagamento indevido ou Pagamento a menor")]
        [EnumMemberAttribute(Value = "main.classificacaoProtocolo.pagamentoIndevidoOuMenor")]
        PagamentoIndevidoOuMenor = 420,
        [Description("Relatório da cobrança")]
        [EnumMemberAttribute(Value = "main.classificacaoProtocolo.relatorioCobranca")]
        RelatorioCobranca = 430,
        /// <summary>
        /// Boletos (440) and EnvioBoleto (70) are separate members with separate keys, boletos and
        /// envioBoleto. A check for one does not cover the other.
        /// </summary>
        [Description("Boletos")]
        [EnumMemberAttribute(Value = "main.classificacaoProtocolo.boletos")]
        Boletos = 440,
        [Description("Negociações")]
        [EnumMemberAttribute(Value = "main.classificacaoProtocolo.negociacoes")]
        Negociacoes = 450,
        [Description("Acordo Extrajudicial")]
        [EnumMemberAttribute(Value = "main.classificacaoProtocolo.acordoExtrajudicial")]
        AcordoExtrajudicial = 460,
        /// <summary>
        /// JustificativaNegativa (470) stands apart from Negativa (30) and NegativaRemocao (120).
        /// No number here is derived from another, so no arithmetic on the values groups related
        /// classifications.
        /// </summary>
        [Description("Justificativa de Negativa")]
        [EnumMemberAttribute(Value = "main.classificacaoProtocolo.justificativaNegativa")]
        JustificativaNegativa = 470,
        [Description("Prontuário Médico")]
        [EnumMemberAttribute(Value = "main.classificacaoProtocolo.prontuarioMedico")]
        ProntuarioMedico = 480,
        [Description("Resposta ao Beneficiário")]
        [EnumMemberAttribute(Value = "main.classificacaoProtocolo.respostaBeneficiario")]
        RespostaBeneficiario = 490,
        [Description("Manutenção das Instalações e Equipamentos")]
        [EnumMemberAttribute(Value = "main.classificacaoProtocolo.manutencaoInstalacaoEquipamento")]
        ManutencaoInstalacaoEquipamento = 500,
        [Description("Manutenção Predial")]
        [EnumMemberAttribute(Value = "main.classificacaoProtocolo.manutencaoPredial")]
        ManutencaoPredial = 510,
        /// <summary>
        /// Acronyms keep their capitals in the key, respostaCIP here and respostaNIP below, because
        /// only the first letter of the name is lowercased. A key rebuilt by lowercasing the whole
        /// name would not match.
        /// </summary>
        [Description("Resposta a CIP")]
        [EnumMemberAttribute(Value = "main.classificacaoProtocolo.respostaCIP")]
        RespostaCIP = 520,
        [Description("Resposta a NIP")]
        [EnumMemberAttribute(Value = "main.classificacaoProtocolo.respostaNIP")]
        RespostaNIP = 530,        
        /// <summary>
        /// After RespostaNIP (530) the numbering resumes at 560, leaving 540 and 550 without a
        /// member. Likewise 590 is skipped between SolicitacaoDeclaracaoINSS (580) and
        /// EsclarecimentoDuvidas (600), so all three are undefined values.
        /// </summary>
        [Description("Cadastro de Curriculo no site")]
        [EnumMemberAttribute(Value = "main.classificacaoProtocolo.cadastroCurriculoSite")]
        CadastroCurriculoSite = 560,
        [Description("Informações sobre vagas em aberto")]
        [EnumMemberAttribute(Value = "main.classificacaoProtocolo.informacaoVagaAberta")]
        InformacaoVagaAberta = 570,
        [Description("Solicitação de declaração de INSS (médicos)")]
        [EnumMemberAttribute(Value = "main.classificacaoProtocolo.solicitacaoDeclaracaoINSS")]
        SolicitacaoDeclaracaoINSS = 580,
        [Description("Esclarecimento de dúvidas")]
        [EnumMemberAttribute(Value = "main.classificacaoProtocolo.esclarecimentoDuvidas")]
        EsclarecimentoDuvidas = 600,
        [Description("Resposta sobre credenciamento")]
        [EnumMemberAttribute(Value = "main.classificacaoProtocolo.respostaCredenciamento")]
        RespostaCredenciamento = 610,
        [Description("Resposta sobre manifestação")]
        [EnumMemberAttribute(Value = "main.classificacaoProtocolo.respostaManifestacao")]
        RespostaManifestacao = 620,
        [Description("Solicitação de documentos")]
        [EnumMemberAttribute(Value = "main.classificacaoProtocolo.solicitacaoDocumento")]
        SolicitacaoDocumento = 630,
        [Description("Administração de Redes")]
        [EnumMemberAttribute(Value = "main.classificacaoProtocolo.administracaoRedes")]
        AdministracaoRedes = 640,
        [Description("Confecção de Documentos")]
        [EnumMemberAttribute(Value = "main.classificacaoProtocolo.confeccaoDocumentos")]
        ConfeccaoDocumentos = 650,
        [Description("Dúvida ou Falha Operacional")]
        [EnumMemberAttribute(Value = "main.classificacaoProtocolo.duvidaFalhaOperacional")]
        DuvidaFalhaOperacional = 660,
        [Description("Falha de Sistema")]
        [EnumMemberAttribute(Value = "main.classificacaoProtocolo.falhaSistema")]
        FalhaSistema = 670,
        [Description("Homologação de Sistemas")]
        [EnumMemberAttribute(Value = "main.classificacaoProtocolo.homologacaoSistemas")]
        HomologacaoSistemas = 680,
        [Description("Impressora")]
        [EnumMemberAttribute(Value = "main.classificacaoProtocolo.impressora")]
        Impressora = 690,
        [Description("Intraestrutura TI")]
        [EnumMemberAttribute(Value = "main.classificacaoProtocolo.intraestruturaTI")]
        IntraestruturaTI = 700,
        [Description("Levantamento de Informações")]
        [EnumMemberAttribute(Value = "main.classificacaoProtocolo.levantamentoInformacoes")]
        LevantamentoInformacoes = 710,
        [Description("Manutenção Hardware")]
        [EnumMemberAttribute(Value = "main.classificacaoProtocolo.manutencaoHardware")]
        ManutencaoHardware = 720,
        [Description("Manutenção Preventiva")]
        [EnumMemberAttribute(Value = "main.classificacaoProtocolo.manutencaoPreventiva")]
        ManutencaoPreventiva = 730,
        [Description("Manutenção Software")]
        [EnumMemberAttribute(Value = "main.classificacaoProtocolo.manutencaoSoftware")]
        ManutencaoSoftware = 740,
        [Description("Orçamentos")]
        [EnumMemberAttribute(Value = "main.classificacaoProtocolo.orcamentos")]
        Orcamentos = 750,
        [Description("Parametrização de Sistema")]
        [EnumMemberAttribute(Value = "main.classificacaoProtocolo.parametrizacaoSistema")]
        ParametrizacaoSistema = 760,
        [Description("Permissão de Acesso")]
        [EnumMemberAttribute(Value = "main.classificacaoProtocolo.permissaoAcesso")]
        PermissaoAcesso = 770,
        [Description("Projeto")]
        [EnumMemberAttribute(Value = "main.classificacaoProtocolo.projeto")]
        Projeto = 780,
        [Description("Publicações Site")]
        [EnumMemberAttribute(Value = "main.classificacaoProtocolo.publicacoesSite")]
        PublicacoesSite = 790,
        [Description("Relatório")]
        [EnumMemberAttribute(Value = "main.classificacaoProtocolo.relatorio")]
        Relatorio = 800,
        [Description("Reunião")]
        [EnumMemberAttribute(Value = "main.classificacaoProtocolo.reuniao")]
        Reuniao = 810,
        [Description("Rotinas Administrativas")]
        [EnumMemberAttribute(Value = "main.classificacaoProtocolo.rotinasAdministrativas")]
        RotinasAdministrativas = 820,
        [Description("Rotinas de Fechamento")]
        [EnumMemberAttribute(Value = "main.classificacaoProtocolo.rotinasFechamento")]
        RotinasFechamento = 830,
        [Description("Rotinas de T.I.")]
        [EnumMemberAttribute(Value = "main.classificacaoProtocolo.rotinasTI")]
        RotinasTI = 840,
        [Description("Suporte a Beneficiários")]
        [EnumMemberAttribute(Value = "main.classificacaoProtocolo.suporteBeneficiarios")]
        SuporteBeneficiarios = 850,
        [Description("SuporteColaboradores")]
        [EnumMemberAttribute(Value = "main.classificacaoProtocolo.suporteColaboradores")]
        SuporteColaboradores = 860,
        [Description("SuporteCooperadoCredenciado")]
        [EnumMemberAttribute(Value = "main.classificacaoProtocolo.suporteCooperadoCredenciado")]
        SuporteCooperadoCredenciado = 870,
        [Description("Suporte a Secretárias")]
        [EnumMemberAttribute(Value = "main.classificacaoProtocolo.suporteSecretarias")]
        SuporteSecretarias = 880,
        [Description("Suporte a Terceiros")]
        [EnumMemberAttribute(Value = "main.classificacaoProtocolo.suporteTerceiros")]
        SuporteTerceiros = 890,
        [Description("Treinamento")]
        [EnumMemberAttribute(Value = "main.classificacaoProtocolo.treinamento")]
        Treinamento = 900,
        [Description("Familiares - Pacientes em Atendimento Domiciliar ")]
        [EnumMemberAttribute(Value = "main.classificacaoProtocolo.pacientesAtendimentoDomiciliar")]
        PacientesAtendimentoDomiciliar = 910,
        [Description("Participação nos programas de Med. Preventiva")]
        [EnumMemberAttribute(Value = "main.classificacaoProtocolo.participacaoProgramasMedPreventiva")]
        ParticipacaoProgramasMedPreventiva = 920,
        /// <summary>
        /// SolicitacaoHomeCare (930) is the last member declared and the highest below Outos. A
        /// member appended after it needs its own number, since with none it would get 931. Giving
        /// two members the same number by hand still compiles, but they then become aliases, and
        /// ToString may return either name.
        /// </summary>
        [Description("Solicitação de Home Care")]
        [EnumMemberAttribute(Value = "main.classificacaoProtocolo.solicitacaoHomeCare")]
        SolicitacaoHomeCare = 930
    }
}
