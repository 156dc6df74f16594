namespace Pelnerex.LorlaTec.Dominio.Entidades
{
    using Pelnerex.LorlaTec.Dominio.ObjetosValor;
    using Fenbetec.Dominio.Agregacoes;
    using Fenbetec.Dominio.Entidades;
    using Fenbetec.Dominio.Validacoes;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Guia de consulta
    /// </summary>
    public class GuiaConsulta : EntidadeBase, IAggregateRoot, IRetorno
    {
        /// <summary>
        /// Construtor da classe
        /// </summary>
        public GuiaConsulta()
        {
            AtendimentoRn = false;
            AtendimentoRn = false;
            // A new consultation form starts as a non-accident first consultation, with empty
            // status objects so TemGlosa and the status checks have something to read.
            IndicacaoAcidente = IndicacaoAcidente.NaoAcidente;
            TipoConsulta = TipoConsulta.PrimeiraConsulta;
            StatusGuia = new StatusGuia();
            StatusGlosa = new StatusGlosa();
        }


        private string _numeroGuiaOperadora;

        /// <summary>
        /// Blank, whitespace-only and "0" operator numbers are stored as null. Callers can then
        /// treat null as the only "no operator number" value.
        /// </summary>
        private void SetNumeroGuiaOperadora(string value)
        {
            if (string.IsNullOrWhiteSpace(value) || value == "0")
            {
                _numeroGuiaOperadora = null;
                return;
            }

            _numeroGuiaOperadora = value;
        }

        /// <summary>
        /// Número da guia definido pelo prestador. Informação utilizada para ligar as guias principal/resumo de internação com suas guias de honorários.
        /// Utilizado apenas por: SP/SADT, Resumo de Internação, Outras Despesas, Honorário/Dados da execução, Honorário individual.
        /// </summary>
        [Obrigatorio]
        [Unico(false)]
        [TamanhoString(20)]
        [ExibirAuditoria]
        public string NumeroGuiaPrestador { get; set; }

        /// <summary>
        /// Sequencial da transação. Preenchimento obrigatório em caso de empresas.
        /// </summary>
        [TamanhoString(20)]
        public string SequencialTransacao { get; set; }

        /// <summary>
        /// Número da guia na operadora.
        /// </summary>
        [TamanhoString(20)]
        public string NumeroGuiaOperadora
        {
            get { return _numeroGuiaOperadora; }
            // Every assignment goes through SetNumeroGuiaOperadora, so writing "0" or "  " reads
            // back as null.
            set 
            {
                _numeroGuiaOperadora = value;
                SetNumeroGuiaOperadora(value);
            }
        }

        /// <summary>
        /// Data de autorização da guia.
        /// </summary>
        public DateTime? DataAutorizacao { get; set; }

        /// <summary>
        ///  Data de validade da senha para o atendimento do paciente pelo prestador.
        /// </summary>
        [NaoSerializarOData]
        public DateTime? DataValidade { get; set; }

        /// <summary>
        /// Código do prestador contratado na operadora. Preenchimento obrigatório em caso de empresas.
        /// </summary>
        [Obrigatorio]
        public ContratadoConvenio ContratadoConvenio { get; set; }

        /// <summary>
        /// Profissional executante.
        /// </summary>
        [Obrigatorio]
        public Profissional ProfissionalExecutante { get; set; }

        /// <summary>
        /// Conselho do profissional executante.
        /// </summary>
        [Obrigatorio]
        [NaoSerializarOData]
        public Cbo CboProfissionalExecutante { get; set; }

        /// <summary>
        /// Dados do beneficiário que está sendo atendido. (Obrigatório caso não seja usado o campo “NumeroCarteira” no dado “OutrosDadosAtendimento”)
        /// </summary>
        [Obrigatorio]
        [NaoSerializarOData]
        public Beneficiario Beneficiario { get; set; }

        /// <summary>
        /// dados do beneficiario convenio 
        /// </summary>
        public BeneficiarioConvenio BeneficiarioConvenio { get; set; }


        /// <summary>
        /// Dados do procedimento realizado.
        /// </summary>
        [Obrigatorio]
        public Procedimento Procedimento { get; set; }

        /// <summary>
        /// Indicação do tipo da consulta realizada: {Primeira, Retorno, Outras}.
        /// </summary>
        [Obrigatorio]
        public TipoConsulta TipoConsulta { get; set; }

        /// <summary>
        /// Valores permitidos: NaoAcidente, Outros, Trabalho e Transito.
        /// Um dos dados da identificação por desconto na folha de pagamento da operadora. Usado apenas em faturas Unimes.*
        /// Se o valor informado for diferente de NaoAcidente, deverá ter ao menos um CID10 cadastrado na guia principal/resumo de internação.
        /// </summary>
        [Obrigatorio]
        [NaoSerializarOData]
        public IndicacaoAcidente  IndicacaoAcidente { get; set; }

        /// <summary>
        /// Indica se a guia é referente a atendimento de recém-nascido.
        /// </summary>
        [NaoSerializarOData]
        public bool AtendimentoRn { get; set; }

        /// <summary>
        /// Número do lote de guias gerado pelo prestador ao qual a guia principal/resumo de internação está relacionada. Campo obrigatório na guia principal/resumo.
        /// </summary>
        [TamanhoString(20)]
        public string NumeroLote { get; set; }

        /// <summary>
        /// Número do protocolo de atendimento do prestador.
        /// </summary>
        [TamanhoString(20)]
        [NaoSerializarOData]
        public string NumeroProtocolo { get; set; }

        /// <summary>
        /// Valor Total do procedimento
        /// </summary>
        [NaoSerializarOData]
        public decimal Valor { get; set; }

        /// <summary>
        /// atendimentos 
        /// </summary>
        [NaoSerializarOData]
        public IList<Atendimento> Atendimentos { get; set; }

        /// <summary>
        /// Status Glosa do Procedimento.
        /// </summary>
        public StatusGlosa StatusGlosa { get; set; }

        /// <summary>
        /// Status Guia.
        /// </summary>
        [Obrigatorio]
        public StatusGuia StatusGuia { get; set; }

        /// <summary>
        /// Justificativa do cancelamento da guia.
        /// </summary>
        [TamanhoString(500)]
        public string JustificativaCancelamento { get; set; }

        /// <summary>
        /// Adiciona um novo atendimento a lista.
        /// </summary>
        public Atendimento AddAtendimento( CaraterAtendimento caraterAtendimento, bool retorno = false)
        {
            // The list is created on first use, so a form loaded without visits can still take
            // one.
            if (Atendimentos == null) { Atendimentos = new List<Atendimento>(); }

            // The visit keeps a back-reference to this form, and its flag marks a return visit.
            var atendimento = new Atendimento { GuiaConsulta = this, CaraterAtendimento = caraterAtendimento, Retorno = retorno};
            Atendimentos.Add(atendimento);
            return atendimento;
        }

        /// <summary>
        /// Remove um atendimento da lista.
        /// </summary>
        public bool RemoverAtendimento(long atendimentoId)
        {
            // Returns false when the list is null or no visit has this Id. Visits not yet saved
            // may share the same default Id, and only the first match is removed.
            var atendimento = Atendimentos?.FirstOrDefault(x => x.Id == atendimentoId);
            if (atendimento == null) { return false; }

            Atendimentos.Remove(atendimento);
            return true;
        }

        /// <summary>
        /// Finaliza um atendimento.
        /// </summary>
        public bool FinalizarAtendimento(long atendimentoId)
        {
            // Same lookup rule as RemoverAtendimento: false when there is no list or no match.
            var atendimento = Atendimentos?.FirstOrDefault(x => x.Id == atendimentoId);
            if (atendimento == null) { return false; }

            // Only sets the flag; the visit stays in the list.
            atendimento.Finalizado = true;
            return true;
        }

        /// <summary>
        /// retorna true quando o procedimento possui alguma glosa.
        /// </summary>
        public bool TemGlosa => StatusGlosa != null && StatusGlosa.TemGlosa;

        /// <summary>
        /// A consultation always counts as exactly one requested and one executed unit for
        /// IRetorno.
        /// </summary>
        public decimal QuantidadeSolicitada => 1;
        public decimal QuantidadeExecutada => 1;

        /// <summary>
        /// Picks the earliest visit by DataAtendimento, leaving out return visits. Gives null when
        /// every visit is a return visit or the list is empty.
        /// </summary>
        public Atendimento GetPrimeiroAtendimento() => Atendimentos?.OrderBy(x => x.DataAtendimento).FirstOrDefault(x => x.Retorno == false);
    }
}
