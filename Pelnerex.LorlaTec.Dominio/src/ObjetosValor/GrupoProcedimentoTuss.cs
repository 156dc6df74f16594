/*
 * Groups of procedures as an int-backed enum with 30 members, each numbered by hand so that
 * together they cover 1 to 30 once each, while the declaration order follows no numeric sequence.
 * Each member carries a Description attribute with Portuguese display text and an EnumMember key
 * under the main.grupoProcedimentoTuss prefix. No member is 0, so a field of this type left at its
 * default holds a value with no name, and Enum.IsDefined reports false for it.
 */
namespace Pelnerex.LorlaTec.Dominio.ObjetosValor
{
    using System.ComponentModel;
    using System.Runtime.Serialization;

    public enum GrupoProcedimentoTuss
    {
        /// <summary>
        /// Because every value is explicit, moving a declaration leaves its number alone, and
        /// Radioterapia stays 21 wherever it is written. A new group given no value takes one more
        /// than the member just above it, which can clash with an existing number: one added at the
        /// end without a value would take 9, which MedicinaNuclear already has.
        /// </summary>
        [Description("Radioterapia")]
        [EnumMember(Value = "main.grupoProcedimentoTuss.radioterapia")]
        Radioterapia = 21,

        [Description("Exames Específicos")]
        [EnumMember(Value = "main.grupoProcedimentoTuss.examesEspecificos")]
        ExamesEspecificos = 6,

        [Description("Sistema Nervoso - Central e Periférico")]
        [EnumMember(Value = "main.grupoProcedimentoTuss.sistemaNervosoCentralPeriferico")]
        SistemaNervosoCentralPeriferico = 28,

        [Description("Pele e Tecido Celular Subcutâneo/ Mucosas e Anexos")]
        [EnumMember(Value = "main.grupoProcedimentoTuss.peleTecidoCelularSubcutaneoMucosasAnexos")]
        PeleTecidoCelularSubcutaneoMucosasAnexos = 18,

        [Description("Métodos Diagnósticos por Imagem")]
        [EnumMember(Value = "main.grupoProcedimentoTuss.metodosDiagnosticosImagem")]
        MetodosDiagnosticosImagem = 11,

        [Description("Olhos")]
        [EnumMember(Value = "main.grupoProcedimentoTuss.olhos")]
        Olhos = 13,

        [Description("Eletrofisiológicos/Mecânicos e Funcionais")]
        [EnumMember(Value = "main.grupoProcedimentoTuss.eletrofisiologicosMecanicosFuncionais")]
        EletrofisiologicosMecanicosFuncionais = 4,

        [Description("Sistema Genital e Reprodutor Feminino")]
        [EnumMember(Value = "main.grupoProcedimentoTuss.sistemaGenitalReprodutorFeminino")]
        SistemaGenitalReprodutorFeminino = 25,

        [Description("Endoscópicos")]
        [EnumMember(Value = "main.grupoProcedimentoTuss.endoscopicos")]
        Endoscopicos = 5,

        [Description("Anatomia Patológica e Citopatologia")]
        [EnumMember(Value = "main.grupoProcedimentoTuss.anatomiaPatologicaCitopatologia")]
        AnatomiaPatologicaCitopatologia = 3,

        /// <summary>
        /// CabecaPescoco holds the lowest value, 1. Enum.GetValues returns members sorted by value,
        /// so listings built from it begin here and end at SistemaUrinario, not in the order
        /// written in this file.
        /// </summary>
        [Description("Cabeça e Pescoço")]
        [EnumMember(Value = "main.grupoProcedimentoTuss.cabecaPescoco")]
        CabecaPescoco = 1,

        [Description("Sistema Músculo-Esquelético e Articulações")]
        [EnumMember(Value = "main.grupoProcedimentoTuss.sistemaMusculoEsqueleticoArticulacoes")]
        SistemaMusculoEsqueleticoArticulacoes = 27,

        [Description("Nariz e Seios Paranasais")]
        [EnumMember(Value = "main.grupoProcedimentoTuss.narizSeiosParanasais")]
        NarizSeiosParanasais = 12,

        [Description("Genética")]
        [EnumMember(Value = "main.grupoProcedimentoTuss.genetica")]
        Genetica = 7,

        [Description("Medicina Nuclear")]
        [EnumMember(Value = "main.grupoProcedimentoTuss.medicinaNuclear")]
        MedicinaNuclear = 9,

        /// <summary>
        /// The key for this group is shorter than its Description. Display text and key are set
        /// independently, so editing one does not change the other.
        /// </summary>
        [Description("Consultas / Visitas Hospitalares ou Acompanhamento de Pacientes")]
        [EnumMember(Value = "main.grupoProcedimentoTuss.consultasVisitasAcompanhamentos")]
        ConsultasVisitasAcompanhamentos = 2,

        [Description("Procedimentos Clínicos Ambulatoriais e Hospitalares")]
        [EnumMember(Value = "main.grupoProcedimentoTuss.procedimentosClinicosAmbulatoriaisHospitalares")]
        ProcedimentosClinicosAmbulatoriaisHospitalares = 19,

        [Description("Orelha")]
        [EnumMember(Value = "main.grupoProcedimentoTuss.orelha")]
        Orelha = 14,

        [Description("Parede Torácica")]
        [EnumMember(Value = "main.grupoProcedimentoTuss.paredeToracica")]
        ParedeToracica = 17,

        [Description("Sistema Respiratório e Mediastino")]
        [EnumMember(Value = "main.grupoProcedimentoTuss.sistemaRespiratorioMediastino")]
        SistemaRespiratorioMediastino = 29,

        [Description("Sistema Cardio-Circulatório")]
        [EnumMember(Value = "main.grupoProcedimentoTuss.sistemaCardioCirculatorio")]
        SistemaCardioCirculatorio = 23,

        [Description("Sistema Digestivo e Anexos")]
        [EnumMember(Value = "main.grupoProcedimentoTuss.sistemaDigestivoAnexos")]
        SistemaDigestivoAnexos = 24,

        [Description("Sistema Urinário")]
        [EnumMember(Value = "main.grupoProcedimentoTuss.sistemaUrinario")]
        SistemaUrinario = 30,

        [Description("Sistema Genital Reprodutor Masculino")]
        [EnumMember(Value = "main.grupoProcedimentoTuss.sistemaGenitalReprodutorMasculino")]
        SistemaGenitalReprodutorMasculino = 26,

        [Description("Transplante de Orgãos ou Tecidos")]
        [EnumMember(Value = "main.grupoProcedimentoTuss.transplanteOrgaos")]
        TransplanteOrgaos = 20,

        [Description("Outros Procedimentos Invasivos")]
        [EnumMember(Value = "main.grupoProcedimentoTuss.outrosProcedimentosInvasivos")]
        OutrosProcedimentosInvasivos = 16,

        [Description("Medicina Transfusional")]
        [EnumMember(Value = "main.grupoProcedimentoTuss.medicinaTransfusional")]
        MedicinaTransfusional = 10,

        /// <summary>
        /// Outros (15) and OutrosProcedimentosInvasivos (16) are separate groups with adjacent
        /// numbers and distinct keys.
        /// </summary>
        [Description("Outros")]
        [EnumMember(Value = "main.grupoProcedimentoTuss.outros")]
        Outros = 15,

        [Description("Procedimentos Gerais")]
        [EnumMember(Value = "main.grupoProcedimentoTuss.procedimentosGerais")]
        ProcedimentosGerais = 22,

        /// <summary>
        /// ProcedimentosLaboratoriais is 8 though written last. The highest number, 30, belongs to
        /// SistemaUrinario, so the first free number above the range is 31.
        /// </summary>
        [Description("Procedimentos Laboratoriais")]
        [EnumMember(Value = "main.grupoProcedimentoTuss.procedimentosLaboratoriais")]
        ProcedimentosLaboratoriais = 8
    }
}
