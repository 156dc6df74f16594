/*
 * Protocol categories with explicit values from 1 to 42, 23 unused; each member pairs an
 * EnumMember string under main.categoriaProtocolo, which serializers honouring EnumMember such as
 * DataContractSerializer write instead of the name, with a Portuguese Description label available
 * through reflection.
 */
using System.ComponentModel;
using System.Runtime.Serialization;

namespace Pelnerex.LorlaTec.Dominio.ObjetosValor
{
    /// <summary>
    /// Numbering starts at 1, so default 0 is not a named category and needs handling wherever a
    /// value may be unset.
    /// </summary>
    public enum CategoriaProtocolo
    {
        /// <summary>
        /// Keys are the member name with its first letter lowercased: MedicoCooperado becomes
        /// medicoCooperado.
        /// </summary>
        [EnumMember(Value = "main.categoriaProtocolo.medicoCooperado")]
        [Description("Médico Cooperado")]
        MedicoCooperado = 1,
        [EnumMember(Value = "main.categoriaProtocolo.hospitalClinicaCredenciada")]
        [Description("Hospital/Clínica Credenciada")]
        HospitalClinicaCredenciada = 2,
        [EnumMember(Value = "main.categoriaProtocolo.hospitalClinicaDaldaren")]
        [Description("Hospital/Clínica Daldaren")]
        HospitalClinicaDaldaren = 3,
        [EnumMember(Value = "main.categoriaProtocolo.operadora")]
        [Description("Operadora")]
        Operadora = 4,
        [EnumMember(Value = "main.categoriaProtocolo.cobertura")]
        [Description("Cobertura")]
        Cobertura = 5,
        [EnumMember(Value = "main.categoriaProtocolo.carencia")]
        [Description("Carência")]
        Carencia = 6,
        [EnumMember(Value = "main.categoriaProtocolo.fatura")]
        [Description("Fatura")]
        Fatura = 7,
        [EnumMember(Value = "main.categoriaProtocolo.cancelamentoPlano")]
        [Description("Cancelamento de Plano")]
        CancelamentoPlano = 8,
        [EnumMember(Value = "main.categoriaProtocolo.compraPlano")]
        [Description("Compra Plano")]
        CompraPlano = 9,
        /// <summary>
        /// Description carries accents (Alteração) that the ASCII member name and key omit.
        /// </summary>
        [EnumMember(Value = "main.categoriaProtocolo.alteracaoCadastral")]
        [Description("Alteração Cadastral")]
        AlteracaoCadastral = 10,
        [EnumMember(Value = "main.categoriaProtocolo.estorno")]
        [Description("Estorno")]
        Estorno = 11,
        [EnumMember(Value = "main.categoriaProtocolo.posicaoPagamento")]
        [Description("Posição de Pagamento")]
        PosicaoPagamento = 12,
        /// <summary>
        /// Key lowercases only the first letter (irpf) while the label stays upper-case IRPF.
        /// </summary>
        [EnumMember(Value = "main.categoriaProtocolo.irpf")]
        [Description("IRPF")]
        Irpf = 13,
        [EnumMember(Value = "main.categoriaProtocolo.parceriaDoacao")]
        [Description("Parceria/Doação")]
        ParceriaDoacao = 14,
        /// <summary>
        /// Label begins with a digit and ordinal sign and is sentence-case, unlike the title-case
        /// labels around it.
        /// </summary>
        [EnumMember(Value = "main.categoriaProtocolo.segundaViaBoleto")]
        [Description("2ª via de boleto")]
        SegundaViaBoleto = 15,
        [EnumMember(Value = "main.categoriaProtocolo.envioCartao")]
        [Description("Envio de Cartão")]
        EnvioCartao = 16,
        [EnumMember(Value = "main.categoriaProtocolo.documentos")]
        [Description("Documentos")]
        Documentos = 17,
        [EnumMember(Value = "main.categoriaProtocolo.guiaMedico")]
        [Description("Guia Médico")]
        GuiaMedico = 18,
        [EnumMember(Value = "main.categoriaProtocolo.procedimentoMedico")]
        [Description("Procedimento Médico")]
        ProcedimentoMedico = 19,
        [EnumMember(Value = "main.categoriaProtocolo.atendimento")]
        [Description("Atendimento")]
        Atendimento = 20,
        [EnumMember(Value = "main.categoriaProtocolo.auditoriaEnfermagem")]
        [Description("Auditoria Enfermagem")]
        AuditoriaEnfermagem = 21,
        /// <summary>
        /// Value 23 is skipped after Cadastro, so numbers are not contiguous; code that iterates by
        /// range or casts arbitrary ints must not assume every number from 1 to 42 is defined.
        /// </summary>
        [EnumMember(Value = "main.categoriaProtocolo.cadastro")]
        [Description("Cadastro")]
        Cadastro = 22,
        /// <summary>
        /// Explicit numbers mean adding a member never shifts Comercial or later values that may
        /// already be stored or serialized numerically.
        /// </summary>
        [EnumMember(Value = "main.categoriaProtocolo.comercial")]
        [Description("Comercial")]
        Comercial = 24,
        [EnumMember(Value = "main.categoriaProtocolo.contabilidade")]
        [Description("Contabilidade")]
        Contabilidade = 25,
        [EnumMember(Value = "main.categoriaProtocolo.contasMedicas")]
        [Description("Contas Médicas")]
        ContasMedicas = 26,
        [EnumMember(Value = "main.categoriaProtocolo.faturamento")]
        [Description("Faturamento")]
        Faturamento = 27,
        [EnumMember(Value = "main.categoriaProtocolo.financeiro")]
        [Description("Financeiro")]
        Financeiro = 28,
        [EnumMember(Value = "main.categoriaProtocolo.juridico")]
        [Description("Jurídico")]
        Juridico = 29,
        [EnumMember(Value = "main.categoriaProtocolo.manutencao")]
        [Description("Manutenção")]
        Manutencao = 30,
        [EnumMember(Value = "main.categoriaProtocolo.ouvidoria")]
        [Description("Ouvidoria")]
        Ouvidoria = 31,
        /// <summary>
        /// Only the first letter is lowercased, so the acronym keys come out as pA, rH and tI, and
        /// lookups must use that exact casing.
        /// </summary>
        [EnumMember(Value = "main.categoriaProtocolo.pA")]
        [Description("PA")]
        PA = 32,
        [EnumMember(Value = "main.categoriaProtocolo.qualidade")]
        [Description("Qualidade")]
        Qualidade = 33,
        [EnumMember(Value = "main.categoriaProtocolo.regulacao")]
        [Description("Regulação")]
        Regulacao = 34,
        [EnumMember(Value = "main.categoriaProtocolo.rH")]
        [Description("RH")]
        RH = 35,
        [EnumMember(Value = "main.categoriaProtocolo.secretaria")]
        [Description("Secretaria")]
        Secretaria = 36,
        /// <summary>
        /// Label T.I. has dots that the member name and key lack.
        /// </summary>
        [EnumMember(Value = "main.categoriaProtocolo.tI")]
        [Description("T.I.")]
        TI = 37,
        [EnumMember(Value = "main.categoriaProtocolo.viverBem")]
        [Description("Viver Bem")]
        ViverBem = 38,
        /// <summary>
        /// Encaminhamento and Reembolso each come as an Inicial and Continuidade pair at
        /// consecutive values 39 to 42.
        /// </summary>
        [EnumMember(Value = "main.categoriaProtocolo.encaminhamentoInicial")]
        [Description("Encaminhamento Inicial")]
        EncaminhamentoInicial = 39,
        [EnumMember(Value = "main.categoriaProtocolo.encaminhamentoContinuidade")]
        [Description("Encaminhamento Continuidade")]
        EncaminhamentoContinuidade = 40,
        [EnumMember(Value = "main.categoriaProtocolo.reembolsoInicial")]
        [Description("Reembolso Inicial")]
        ReembolsoInicial = 41,
        /// <summary>
        /// Highest value, 42; the trailing comma lets new members be appended without touching this
        /// line.
        /// </summary>
        [EnumMember(Value = "main.categoriaProtocolo.reembolsoContinuidade")]
        [Description("Reembolso Continuidade")]
        ReembolsoContinuidade = 42,

    }
}
