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
    /// Guia SP/SADT
    /// </summary>
    public class GuiaSpSadt : EntidadeBase, IAggregateRoot, IRetorno
    {
        /// <summary>
        /// Defaults: elective exam, a non-accident form, empty procedure lists, and a request date
        /// of now.
        /// </summary>
        public GuiaSpSadt()
        {
            AtendimentoRn = false;
            ProcedimentosSolicitados = new List<ProcedimentoSolicitado>();
            ProcedimentosExecutados = new List<ProcedimentoExecutado>();
            DataSolicitacao = DateTime.Now;
            StatusGuia = new StatusGuia();
            IndicacaoAcidente = IndicacaoAcidente.NaoAcidente;
            CaraterAtendimento = CaraterAtendimento.Eletiva;
            TipoAtendimento = TipoAtendimento.Exame;
        }

        /// <summary>
        /// Constructor da classe para clonagem de dados
        /// </summary>      
        public GuiaSpSadt(
            AtendimentoClinica atendimentoClinica,
            FaturamentoLote fatLote,
            string numeroGuiaPrestador,
            string sequencialTransacao,
            DateTime? dataSolicitacao,
            ContratadoConvenio contratadoConvenioSolicitante,
            TipoGuia tipoGuia)
        {
            // This constructor builds a form from a clinic visit. atendimentoClinica must be
            // non-null, since the beneficiary, requester and CBO are all read from it.
            this.AtendimentoClinica = atendimentoClinica;
            this.FaturamentoLote = fatLote;

            this.NumeroGuiaPrestador = numeroGuiaPrestador;
            this.SequencialTransacao = sequencialTransacao;

            this.Beneficiario = atendimentoClinica.Beneficiario;
            this.BeneficiarioConvenio = atendimentoClinica.BeneficiarioConvenio;
            this.ContratadoConvenioSolicitante = contratadoConvenioSolicitante;
            this.ProfissionalSolicitante = atendimentoClinica.ProfissionalSolicitante;

            this.CboProfissionalSolicitante = atendimentoClinica.CboProfissionalSolicitante;
            // A missing request date falls back to the current local time.
            this.DataSolicitacao = dataSolicitacao ?? DateTime.Now;
            this.IndicacaoAcidente = IndicacaoAcidente.NaoAcidente;
            this.CaraterAtendimento = CaraterAtendimento.Eletiva;


            this.TipoAtendimento = Pelnerex.LorlaTec.Dominio.ObjetosValor.TipoAtendimento.Exame;

            this.StatusGuia = new StatusGuia();


            // Goes through the normalising setter, so a "0" operator number from the visit becomes
            // null.
            NumeroGuiaOperadora = atendimentoClinica.NumeroGuiaOperadora;
            TipoGuia = tipoGuia;

        }

        public GuiaSpSadt(
            string numeroGuiaPrestador,
            BeneficiarioConvenio beneficiarioConvenio,
            string numeroGuiaOperadora,
            DateTime? dataAutorizacao,
            DateTime? dataValidade,
            Profissional profissional,
            bool atendimentoRn,
            int caraterAtendimento,
            Cbo cbo,
            DateTime? dataSolicitacao,
            int indicacaoAcidente,
            int tipoAtendimento,
            StatusSolicitacao statusSolicitacao,
            StatusCancelamento statusCancelamento
            )
        {
            // beneficiarioConvenio and profissional must be non-null, because both are
            // dereferenced below.
            NumeroGuiaPrestador = numeroGuiaPrestador;
            BeneficiarioConvenio = beneficiarioConvenio;
            Beneficiario = beneficiarioConvenio.Beneficiario;
            NumeroGuiaOperadora = numeroGuiaOperadora;
            DataAutorizacao = dataAutorizacao;
            DataValidade = dataValidade;
            ProfissionalSolicitante = profissional;
            // Uses the professional's first health-plan link, or null when there is none.
            ContratadoConvenioSolicitante = profissional.Convenios.FirstOrDefault();
            AtendimentoRn = atendimentoRn;
            // Only 1 and 2 are kept as given. 0 and anything from 3 up become Eletiva, so 2 stays
            // 2 and 5 becomes Eletiva.
            CaraterAtendimento = caraterAtendimento == 0 || caraterAtendimento >= 3 ? CaraterAtendimento.Eletiva : (CaraterAtendimento)caraterAtendimento;
            CboProfissionalSolicitante = cbo;
            DataSolicitacao = dataSolicitacao ?? DateTime.Now;
            // The int values are cast without a range check.
            IndicacaoAcidente = (IndicacaoAcidente)indicacaoAcidente;
            TipoAtendimento = (TipoAtendimento)tipoAtendimento;
            StatusGuia = new StatusGuia() { StatusCancelamento = statusCancelamento, StatusSolicitacao = statusSolicitacao };

            ProcedimentosSolicitados = new List<ProcedimentoSolicitado>();
            ProcedimentosExecutados = new List<ProcedimentoExecutado>();
        }


        private string _numeroGuiaOperadora;
        /// <summary>
        /// Same rule as in GuiaConsulta: blank or "0" is stored as null.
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

        public long? GuiaConsultaId { get; set; }

        public long? AtendimentoId { get; set; }

        /// <summary>
        /// Número da guia principal
        /// </summary>
        [TamanhoString(20)]
        public string NumeroGuiaPrincipal { get; set; }

        /// <summary>
        /// Número da guia na operadora.
        /// </summary>
        [TamanhoString(20)]
        public string NumeroGuiaOperadora
        {
            get { return _numeroGuiaOperadora; }
            set
            {
                _numeroGuiaOperadora = value;
                SetNumeroGuiaOperadora(value);
            }
        }

        /// <summary>
        ///  Data de validade da senha para o atendimento do paciente pelo prestador.
        /// </summary>
        [NaoSerializarOData]
        public DateTime? DataValidade { get; set; }

        /// <summary>
        /// Dados do beneficiário que está sendo atendido. (Obrigatório caso não seja usado o campo “NumeroCarteira” no dado “OutrosDadosAtendimento”)
        /// </summary>
        [Obrigatorio]
        public Beneficiario Beneficiario { get; set; }

        /// <summary>
        /// dados do beneficiario convenio 
        /// </summary>
        public BeneficiarioConvenio BeneficiarioConvenio { get; set; }

        /// <summary>
        /// Indica se a guia é referente a atendimento de recém-nascido.
        /// </summary>
        [NaoSerializarOData]
        public bool AtendimentoRn { get; set; }

        /// <summary>
        /// Valores permitidos: NaoAcidente, Outros, Trabalho e Transito.
        /// Um dos dados da identificação por desconto na folha de pagamento da operadora. Usado apenas em faturas Unimes.*
        /// Se o valor informado for diferente de NaoAcidente, deverá ter ao menos um CID10 cadastrado na guia principal/resumo de internação.
        /// </summary>
        [Obrigatorio]
        [NaoSerializarOData]
        public IndicacaoAcidente  IndicacaoAcidente { get; set; }

        /// <summary>
        /// Código do prestador solicitante na operadora. Preenchimento obrigatório em caso de empresas.
        /// </summary>
        [Obrigatorio]
        public ContratadoConvenio ContratadoConvenioSolicitante { get; set; }

        /// <summary>
        /// Profissional solicitante.
        /// </summary>
        [Obrigatorio]
        public Profissional ProfissionalSolicitante { get; set; }

        /// <summary>
        /// Conselho do profissional solicitante.
        /// </summary>
        [Obrigatorio]
        [NaoSerializarOData]
        public Cbo CboProfissionalSolicitante { get; set; }

        /// <summary>
        /// Carater de atendimento: 1 = Eletiva, 2 = Urgência.
        /// </summary>
        [Obrigatorio]
        [NaoSerializarOData]
        public CaraterAtendimento CaraterAtendimento { get; set; }

        /// <summary>
        /// Data do pedido do médico solicitante
        /// </summary>
        [Obrigatorio]
        public DateTime DataSolicitacao { get; set; }

        /// <summary>
        /// Indicação clínica. Preenchimento obrigatório em caso de SADT.
        /// Descrição CID10 Principal caso a guia seja de SP/SADT.
        /// </summary>
        [TamanhoString(500)]
        [NaoSerializarOData]
        public string IndicacaoClinica { get; set; }

        /// <summary>
        /// Tipo de atendimento.
        /// </summary>
        [NaoSerializarOData]
        public TipoAtendimento TipoAtendimento { get; set; }

        /// <summary>
        /// Data de autorização da guia.
        /// </summary>
        public DateTime? DataAutorizacao { get; set; }

        /// <summary>
        /// Lista de procedimentos solicitados.
        /// </summary>
        [NaoSerializarOData]
        public IList<ProcedimentoSolicitado> ProcedimentosSolicitados { get; set; }

        /// <summary>
        /// Lista de procedimentos executados.
        /// </summary>
        [NaoSerializarOData]
        public IList<ProcedimentoExecutado> ProcedimentosExecutados { get; set; }

        /// <summary>
        /// Status da Guia
        /// </summary>
        [Obrigatorio]
        public StatusGuia StatusGuia { get; set; }
        public AtendimentoClinica AtendimentoClinica { get;  set;}
        public FaturamentoLote FaturamentoLote { get; set; }
        public TipoGuia? TipoGuia { get; set; }
        public GrupoProcedimento GrupoProcedimento { get; set; }

        /// <summary>
        /// Justificativa do cancelamento da guia.
        /// </summary>
        [TamanhoString(500)]
        public string JustificativaCancelamento { get; set; }

        /// <summary>
        /// Adiciona um procedimento solicitado.
        /// </summary>
        public ProcedimentoSolicitado AddProcedimentoSolicitado(Procedimento procedimento, decimal qdeSolicitada,
            decimal qdeAutorizada = 0, decimal qdeExecutada = 0, TipoDespesa? tipoDespesa = default, DateTime? dataUltimaExecucao = default)
        {
            // The list is created on first use for forms built without the default constructor.
            if (ProcedimentosSolicitados == null)
            {
                ProcedimentosSolicitados = new List<ProcedimentoSolicitado>();
            }

            // The item number is Count + 1 taken before the Add, so the third item gets 3. Numbers
            // are not reassigned when an item is removed.
            var item = new ProcedimentoSolicitado
            {
                GuiaSpSadt = this,
                Procedimento = procedimento,
                QuantidadeSolicitada = qdeSolicitada,
                QuantidadeAutorizada = qdeAutorizada,
                QuantidadeExecutada = qdeExecutada,
                ItemSequencialGuiaSpSadt = ProcedimentosSolicitados.Count + 1,
                TipoDespesa = tipoDespesa,
                StatusGlosa = new StatusGlosa(),
                DataUltimaExecucao = dataUltimaExecucao
            };
            ProcedimentosSolicitados.Add(item);
            return item;
        }

        /// <summary>
        /// Remove um procedimento solicitado.
        /// </summary>
        public void RemoveProcedimentoSolicitado(ProcedimentoSolicitado procedimentoSolicitado) => ProcedimentosSolicitados?.Remove(procedimentoSolicitado);

        /// <summary>
        /// Adiciona um procedimento executado.
        /// </summary>
        public ProcedimentoExecutado AddProcedimentoExecutado(long procedimentoSolicitadoId,
            ContratadoConvenio contratadoConvenioExecutante,
            decimal quantidadeExecutada, DateTime dataExecucaoInicial, DateTime dataExecucaoFinal,
            string numeroLote = null, string numeroProtocolo = null)
        {
            // An Id not found in the list gives null, and the overload below then returns null
            // without adding anything.
            var procSol = ProcedimentosSolicitados
                .FirstOrDefault(x => x.Id == procedimentoSolicitadoId);

            return AddProcedimentoExecutado(procSol, contratadoConvenioExecutante, quantidadeExecutada, dataExecucaoInicial, dataExecucaoFinal, numeroLote, numeroProtocolo);
        }

        /// <summary>
        /// Adiciona um procedimento executado.
        /// </summary>
        public ProcedimentoExecutado AddProcedimentoExecutado(ProcedimentoSolicitado procedimentoSolicitado,
            ContratadoConvenio contratadoConvenioExecutante,
            decimal quantidadeExecutada, DateTime dataExecucaoInicial, DateTime dataExecucaoFinal,
            string numeroLote = null, string numeroProtocolo = null, decimal valor = 0)
        {
            // The list is created before the null check, so even a rejected call leaves an empty
            // list in place.
            if (ProcedimentosExecutados == null)
            {
                ProcedimentosExecutados = new List<ProcedimentoExecutado>();
            }

            if (procedimentoSolicitado == null)
            {
                return null;
            }

            // An item with zero authorised is treated as authorised by its first execution.
            // Executing 3 on such an item sets QuantidadeAutorizada to 3.
            if (procedimentoSolicitado.QuantidadeAutorizada == 0)
            {
                procedimentoSolicitado.QuantidadeAutorizada = quantidadeExecutada;
            }

            // The executed quantity on the requested item adds up across executions: 2 and then 1
            // give 3.
            procedimentoSolicitado.QuantidadeExecutada += quantidadeExecutada;
            // ValorTotal is the unit value times the quantity, for example 12.50 × 2 = 25.00. With
            // the default valor of 0 both values stay zero.
            var item = new ProcedimentoExecutado
            {
                GuiaSpSadt = this,
                ProcedimentoSolicitado = procedimentoSolicitado,
                QuantidadeExecutada = quantidadeExecutada,
                ContratadoConvenioExecutante = contratadoConvenioExecutante,
                DataExecucaoInicial = dataExecucaoInicial,
                DataExecucaoFinal = dataExecucaoFinal,
                NumeroLote = numeroLote,
                NumeroProtocolo = numeroProtocolo,
                ValorUnitario = valor,
                ValorTotal = valor * quantidadeExecutada
            };
            ProcedimentosExecutados.Add(item);
            return item;
        }

        /// <summary>
        /// Removes every execution of one batch and gives its quantities back to the requested
        /// items.
        /// </summary>
        public void CancelaLote(string numeroLote)
        {
            // The quantities are given back first, while the executions are still in the list to
            // be enumerated. Removing them in the same foreach would break the enumeration.
            foreach (var proc in ProcedimentosExecutados.Where(x => x.NumeroLote == numeroLote))
            {
                // Looks up the requested item by Id in this form's list. It must be found, or this
                // line throws.
                RetornaProcedimentoSolicitado(proc.ProcedimentoSolicitado.Id).QuantidadeExecutada -= proc.QuantidadeExecutada;
            }

            // Iterating backwards keeps the remaining indices valid while RemoveAt shifts the
            // items.
            for (int i = ProcedimentosExecutados.Count -1 ; i >= 0; i--)
            {
                if (ProcedimentosExecutados[i].NumeroLote == numeroLote)
                {
                    ProcedimentosExecutados.RemoveAt(i);
                }
            }
        }


        /// <summary>
        /// A null Id gives null without searching.
        /// </summary>
        public ProcedimentoSolicitado RetornaProcedimentoSolicitado(long? id)
        {
            if (id != null)
            {
                return ProcedimentosSolicitados.FirstOrDefault(x => x.Id == id);
            }
            else
                return null;
        }

        /// <summary>
        /// Any() on an empty list is false, so a form with no requested procedures returns true.
        /// </summary>
        public bool TodosProcedimentosSolicitadosComGlosa()
        {
            return !(ProcedimentosSolicitados.Any(x => x.TemGlosa == false));
        }

        /// <summary>
        /// Cria uma lista com procedimentos solicitados que estão disponíveis para um procedimento informado, não considerando datas.
        /// A filtragem é baseada no código do procedimento e na tabela, sem considerar a data de validade dos procedimentos na guia.
        /// </summary>
        /// <param name="tabelaCodigo"> Tabela do procedimento</param>
        /// <param name="procedimentoCodigo">Codigo de procedimento</param>
        /// <returns>Lista de procedimentos solicitados com uma quantidade autorizada superior a quantidade executada, que não possu glosa</returns>
        public List<ProcedimentoSolicitado> ProcedimentosDisponiveisParaExecucao(int tabelaCodigo, string procedimentoCodigo)
        {
            var items = new List<ProcedimentoSolicitado>();
            // Keeps items of an active form that have no glosa, matching both the
            // procedure code and the table code. Validity dates are not considered.
            var disponiveis = ProcedimentosSolicitados.Where(x => 
                             x.GuiaSpSadt.StatusGuia.Ativa &&
                             x.TemGlosa == false &&
                             x.Procedimento.Codigo == procedimentoCodigo &&
                             x.Procedimento.TabelaProcedimento.Codigo == tabelaCodigo
                         );

            foreach (var item in disponiveis)
            {
                // Only items with a positive remaining quantity are returned, so fully executed
                // items drop out.
                if (item.QuantidadeDisponivelParaExecucao() > 0)
                {
                    items.Add(item);
                }
            }
            return items;
        }

        /// <summary>
        /// Adds up the remaining quantity of every available item. With 2 and 3 left, it returns 5.
        /// </summary>
        public decimal QuantidadeDisponivelParaExecucao(int tabelaCodigo, string procedimentoCodigo)
        {
            var qtde = 0.0m;
            foreach (var item in ProcedimentosDisponiveisParaExecucao(tabelaCodigo, procedimentoCodigo))
            {
                qtde += item.QuantidadeDisponivelParaExecucao();
            }
            return qtde;
        }

        /// <summary>
        /// Adds the quantity to the first available item only. When nothing is available, it does
        /// nothing.
        /// </summary>
        public void AddProcedimentoSolicitado(int tabelaCodigo, string procedimentoCodigo, decimal qde)
        {
            var item = ProcedimentosDisponiveisParaExecucao(tabelaCodigo, procedimentoCodigo).FirstOrDefault();
            if (item != null) { item.QuantidadeAutorizada += qde; } //filtra item sem glosa, disponiveis para a execução.
            //OBS. Não estamos considerando data de validade do procedimento.
        }

        /// <summary>
        /// Takes authorised quantity from the available items in list order, taking up to each
        /// item's remaining amount.
        /// </summary>
        public void RemoveProcedimentoSolicitado(int tabelaCodigo, string procedimentoCodigo, decimal qtdeRemocao)
        {
            var disponiveis = ProcedimentosDisponiveisParaExecucao(tabelaCodigo, procedimentoCodigo);

            // Example: items with 2 and 3 remaining and a removal of 4. The first item loses 2,
            // then the second loses the other 2. When the total remaining is less than requested,
            // the difference is not removed and no error is raised.
            var qtdeRemovida = qtdeRemocao;
            foreach (var procedimentoSolicitado in disponiveis)
            {
                if (qtdeRemovida == 0)
                {
                    return;
                }

                //o que ainda está disponível
                var disponivelParaExecucao = procedimentoSolicitado.QuantidadeDisponivelParaExecucao();

                //quantidade É maior que a remover
                if (disponivelParaExecucao >= qtdeRemovida)
                {
                    //apenas reduz o valor remanescente
                    procedimentoSolicitado.QuantidadeAutorizada -= qtdeRemovida;
                    // The rest fits within this item, so no further items are touched.
                    break;
                }
                else
                {
                    //remove o que pode reduzir esse um, segue o laço para remover o próximo da lista
                    procedimentoSolicitado.QuantidadeAutorizada -= disponivelParaExecucao;
                    // This item has been reduced to exactly its executed quantity; the loop
                    // carries on with the rest.
                    qtdeRemovida -= disponivelParaExecucao;
                }
            }
        }
    }
}
