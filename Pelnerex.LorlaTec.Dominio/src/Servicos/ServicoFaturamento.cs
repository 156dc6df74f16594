/*
 * Works out whether clinic attendances can be billed, estimates what they are worth, and turns a
 * selected batch into a persisted billing. ConsultaNaoFaturados and ConsultaSemConvenio load
 * attendances, recompute each status with RetornaStatusFaturamento, and return slim copies.
 * Faturar runs that same status check on each selected attendance, resolves the paying Pessoa, and
 * then, inside one repository session transaction, creates guides grouped into lots, marks the
 * attendances billed, and writes the financial movement, its installments and account balances.
 * RetornaSituacaoParaFaturamento totals the billable value of one private-pay attendance. Failures
 * are reported through Mensagens together with a false or null return.
 */
using Pelnerex.LorlaTec.Dominio.Entidades;
using Pelnerex.LorlaTec.Dominio.ObjetosValor;
using Pelnerex.LorlaTec.Dominio.ViewModels;
using Fenbetec.Dominio.Entidades;
using Fenbetec.Dominio.Extensoes;
using Fenbetec.Dominio.Repositorios;
using Fenbetec.Dominio.Servicos;
using Fenbetec.Dominio.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;

namespace Pelnerex.LorlaTec.Dominio.Servicos
{
    /// <summary>
    /// Billing service over Faturamento. The injected services provide lookups, pricing and
    /// sequence numbers. Persistence in Faturar goes through a session opened from the base class's
    /// Repositorio, so every write there shares one transaction.
    /// </summary>
    public class ServicoFaturamento : ServicoCrud<Faturamento>
    {
        private readonly ServicoAtendimentoClinica _servicoAtendimentoClinica;
        private readonly ServicoConvenio _servicoConvenio;
        private readonly ServicoUsuarioMed _servicoUsuarioMed;
        /// <summary>
        /// Pricing source: returns the convenio's valuation (value and procedure) for an exam or
        /// expense on a given date, and answers whether all items of an attendance are valued.
        /// </summary>
        private readonly ServicoValoracaoProcedimento _servicoValoracaoProcedimento;
        /// <summary>
        /// Supplies the lot number and the per-guide transaction sequential used by Faturar.
        /// </summary>
        private readonly ServicoSequence _servicoSequence;
        /// <summary>
        /// Answers whether a contratado has a contract with a convenio; used only in the Operadora
        /// checks of RetornaStatusFaturamento.
        /// </summary>
        private readonly ServicoContratadoConvenio _servicoContratadoConvenio;
        private readonly ServicoBeneficiario _servicoBeneficiario;
        private readonly ServicoPessoa _servicoPessoa;

        public ServicoFaturamento(
            IRepositorioHelper repositorioHelper,
            ServicoAtendimentoClinica servicoAtendimentoClinica,
            ServicoConvenio servicoConvenio,
            ServicoUsuarioMed servicoUsuarioMed,
            ServicoValoracaoProcedimento servicoValoracaoProcedimento,
            ServicoContratadoConvenio servicoContratadoConvenio,
            ServicoSequence servicoSequence,
            ServicoBeneficiario servicoBeneficiario,
            ServicoPessoa servicoPessoa
        ) : base(repositorioHelper)
        {
            this._servicoAtendimentoClinica = servicoAtendimentoClinica;
            this._servicoConvenio = servicoConvenio;
            this._servicoUsuarioMed = servicoUsuarioMed;
            this._servicoValoracaoProcedimento = servicoValoracaoProcedimento;
            this._servicoContratadoConvenio = servicoContratadoConvenio;
            this._servicoSequence = servicoSequence;
            this._servicoBeneficiario = servicoBeneficiario;
            this._servicoPessoa = servicoPessoa;
        }

        /// <summary>
        /// Returns unbilled, non-cancelled attendances of one convenio and one executing contratado
        /// in the period, each with a freshly derived status and an estimated ValorPrevisto.
        /// Callers get detached copies, not the loaded entities.
        /// </summary>
        public List<AtendimentoClinica> ConsultaNaoFaturados(long convenioId, long contratadoId, DateTime periodoInicio, DateTime periodoFim)
        {
            // Both period bounds are inclusive DateTime comparisons, so a periodoFim at midnight
            // leaves out attendances later that same day. The "<= DisponivelFaturamento" test
            // depends on the enum's numeric order: any status with a larger underlying value is
            // filtered out.
            var lista = this._servicoAtendimentoClinica.Consulta(x =>
                x.Convenio.Id == convenioId
                && x.ContratadoExecutante.Id == contratadoId
                && x.DataAtendimento >= periodoInicio
                && x.DataAtendimento <= periodoFim
                && x.Faturamento == null
                && x.StatusAtendimentoClinica != StatusAtendimentoClinica.Cancelado
                && x.StatusAtendimentoClinica <= StatusAtendimentoClinica.DisponivelFaturamento
            );

            foreach (var item in lista)
            {
                // The stored status is replaced by the derived one, so the caller sees the current
                // blocking reason rather than the persisted value.
                item.StatusAtendimentoClinica = RetornaStatusFaturamento(item);

                // Only non-cancelled exams count. An explicit Valor on the exam wins over the
                // convenio valuation. When neither exists, the exam adds nothing, so the estimate
                // can be lower than the final bill.
                foreach (var itemexame in item.Exames.Where(x => !x.Cancelado))
                {
                    if (itemexame.Valor != null)
                    {
                        // ValorPrevisto is added to, not reset, so the sum starts from whatever
                        // value the loaded entity already holds. For example, Valor 50 with
                        // QuantidadeExecutada 2 adds 100.
                        item.ValorPrevisto += (itemexame.Valor.Value * itemexame.QuantidadeExecutada);
                    }
                    else
                    {
                        var valor = _servicoValoracaoProcedimento.RetornaValoracao(item.Convenio, itemexame.Exame, itemexame.DataExecucao);
                        if (valor != null)
                        {
                            item.ValorPrevisto += (valor.Valor * itemexame.QuantidadeExecutada);
                        }
                    }
                }

                // Expenses have no per-item override: they are always priced through the convenio
                // valuation on their execution date, and an expense with no valuation adds
                // nothing.
                foreach(var itemdespesa in item.Despesas.Where(x => !x.Cancelado))
                {
                    var valor = _servicoValoracaoProcedimento.RetornaValoracao(item.Convenio, itemdespesa.Despesa, itemdespesa.DataExecucao);
                    if (valor != null)
                    {
                        item.ValorPrevisto += (valor.Valor * itemdespesa.Quantidade);
                    }
                }
            }

            // Projects each attendance into a new object carrying only id, value, date, status,
            // executor name and beneficiary name and CPF, cutting the result off from the loaded
            // object graph. A null ContratadoExecutante or Beneficiario would throw here.
            lista = lista.Select(x => new AtendimentoClinica()
            {
                Id = x.Id,
                ValorPrevisto = x.ValorPrevisto,
                DataAtendimento = x.DataAtendimento,
                StatusAtendimentoClinica = x.StatusAtendimentoClinica,
                ContratadoExecutante = new UsuarioMed()
                {
                    Id = x.ContratadoExecutante.Id,
                    Nome = x.ContratadoExecutante.Nome
                },
                Beneficiario = new Beneficiario()
                {
                    Id = x.Beneficiario.Id,
                    Nome = x.Beneficiario.Nome,
                    Cpf = x.Beneficiario.Cpf
                }
            }).ToList();

            return lista;
        }

        /// <summary>
        /// Lists attendances that have no convenio in the inclusive period. A contratadoId of 0
        /// means any executor. Unlike ConsultaNaoFaturados, it does not filter on billing or
        /// cancellation and computes no value: ValorPrevisto passes through as stored.
        /// </summary>
        public List<AtendimentoClinica> ConsultaSemConvenio(long contratadoId, DateTime periodoInicio, DateTime periodoFim)
        {
            List<AtendimentoClinica> lista;
            if (contratadoId == 0)
            {
                lista = this._servicoAtendimentoClinica.Consulta(x =>
                    x.Convenio == null
                    && x.DataAtendimento >= periodoInicio
                    && x.DataAtendimento <= periodoFim
                );

            }
            else
            {
                lista = this._servicoAtendimentoClinica.Consulta(x =>
                    x.Convenio == null
                    && x.ContratadoExecutante.Id == contratadoId
                    && x.DataAtendimento >= periodoInicio
                    && x.DataAtendimento <= periodoFim
                );
            }

            foreach (var item in lista)
            {
                // With Convenio null, RetornaStatusFaturamento stops at its first check, so every
                // item here gets AguardandoConvenio.
                item.StatusAtendimentoClinica = RetornaStatusFaturamento(item);
            }

            lista = lista.Select(x => new AtendimentoClinica()
            {
                Id = x.Id,
                ValorPrevisto = x.ValorPrevisto,
                DataAtendimento = x.DataAtendimento,
                StatusAtendimentoClinica = x.StatusAtendimentoClinica,
                ContratadoExecutante = new UsuarioMed()
                {
                    Id = x.ContratadoExecutante.Id,
                    Nome = x.ContratadoExecutante.Nome
                },
                Beneficiario = new Beneficiario()
                {
                    Id = x.Beneficiario.Id,
                    Nome = x.Beneficiario.Nome,
                    Cpf = x.Beneficiario.Cpf
                }
            }).ToList();

            return lista;
        }

        /// <summary>
        /// Derives the billing status by running ordered checks where the first failure wins, so
        /// the order decides which reason is reported. For example, an Operadora attendance missing
        /// both the card and the requesting professional yields AguardandoCartaoConvenio. Only an
        /// attendance passing every check gets DisponivelFaturamento, which Faturar and
        /// RetornaSituacaoParaFaturamento require.
        /// </summary>
        public StatusAtendimentoClinica RetornaStatusFaturamento(AtendimentoClinica atendimento)
        {
            if (atendimento.Convenio == null)
            {
                return StatusAtendimentoClinica.AguardandoConvenio;
            }

            // Operadora convenios need, in this order: a convenio CNPJ, the beneficiary's convenio
            // card, a requesting professional, and that professional's CBO.
            if (atendimento.Convenio.TipoConvenio == TipoConvenio.Operadora && string.IsNullOrEmpty(atendimento.Convenio.Cnpj))
            {
                return StatusAtendimentoClinica.AguardandoCnpj;
            }

            if (atendimento.Convenio.TipoConvenio == TipoConvenio.Operadora && atendimento.BeneficiarioConvenio == null)
            {
                return StatusAtendimentoClinica.AguardandoCartaoConvenio;
            }

            if (atendimento.ProfissionalSolicitante == null && atendimento.Convenio.TipoConvenio == TipoConvenio.Operadora)
            {
                return StatusAtendimentoClinica.AguardandoProfissional;
            }

            if (atendimento.CboProfissionalSolicitante == null && atendimento.Convenio.TipoConvenio == TipoConvenio.Operadora)
            {
                return StatusAtendimentoClinica.ProfissionalSemCbo;
            }

            // For Particular, a requesting professional and CBO are required only when the
            // executor is a Prestador. When the executor is a Profissional, Faturar fills both
            // from the executor instead.
            if (atendimento.ProfissionalSolicitante == null && atendimento.Convenio.TipoConvenio == TipoConvenio.Particular && atendimento.ContratadoExecutante is Prestador)
            {
                return StatusAtendimentoClinica.AguardandoProfissional;
            }

            if (atendimento.CboProfissionalSolicitante == null && atendimento.Convenio.TipoConvenio == TipoConvenio.Particular && atendimento.ContratadoExecutante is Prestador)
            {
                return StatusAtendimentoClinica.ProfissionalSemCbo;
            }

            // Pending exam or expense execution is checked before contracts and valuations. An
            // attendance with unexecuted items never reaches the later checks.
            if (atendimento.AnyExamesSemExecucao())
            {
                return StatusAtendimentoClinica.AguardandoExecucaoExame;
            }

            if (atendimento.AnyDespesasSemExecucao())
            {
                return StatusAtendimentoClinica.AguardandoExecucaoDespesa;
            }

            // ProfissionalSolicitante.Id can be read here without a null check: for Operadora, the
            // check above already returned when the requesting professional was null.
            if (atendimento.Convenio.TipoConvenio == TipoConvenio.Operadora && !this._servicoContratadoConvenio.ContratadoTemConvenio(atendimento.ProfissionalSolicitante.Id, atendimento.Convenio.Id))
            {
                return StatusAtendimentoClinica.ProfissionalSolicitanteSemConvenio;
            }

            if (atendimento.Convenio.TipoConvenio == TipoConvenio.Operadora && !this._servicoContratadoConvenio.ContratadoTemConvenio(atendimento.ContratadoExecutante.Id, atendimento.Convenio.Id))
            {
                return StatusAtendimentoClinica.ContratadoExecutanteSemConvenio;
            }

            // The valuation checks apply to every convenio type and come last, so they are
            // reported only once all other data is complete.
            if (!this._servicoValoracaoProcedimento.AllExamesTemValoracao(atendimento))
            {
                return StatusAtendimentoClinica.AguardandoValoracaoExames;
            }

            if (!this._servicoValoracaoProcedimento.AllDespesasTemValoracao(atendimento))
            {
                return StatusAtendimentoClinica.AguardandoValoracaoDespesas;
            }

            return StatusAtendimentoClinica.DisponivelFaturamento;
        }

        /// <summary>
        /// Bills the attendances listed in faturamentoVm for one convenio and one contratado.
        /// Validation returns false at the first problem, before any session is opened. All writes
        /// then happen in one transaction that rolls back on any exception. Returns true only after
        /// the commit.
        /// </summary>
        public bool Faturar(FaturamentoViewModel faturamentoVm, string tokenLogin)
        {
            var lstAtendimentos = new List<AtendimentoClinica>();

            // Missing convenio or contratado ends the call with a message tagged
            // InternalServerError.
            Convenio convenio = this._servicoConvenio.Retorna(faturamentoVm.ConvenioId);
            if (convenio == null)
            {
                this.Mensagens.Add(new Exception("Convênio não encontrado!"), HttpStatusCode.InternalServerError);
                return false;
            }

            UsuarioMed contratado = this._servicoUsuarioMed.Retorna(faturamentoVm.ContratadoId);
            if (contratado == null)
            {
                this.Mensagens.Add(new Exception("Contratado não encontrado!"), HttpStatusCode.InternalServerError);
                return false;
            }

            // Each id is loaded and checked on its own, and a single invalid id rejects the whole
            // batch.
            foreach (var atendimentoId in faturamentoVm.AtendimentoIds)
            {
                AtendimentoClinica atendimentoClinica = this._servicoAtendimentoClinica.Retorna(atendimentoId);
                if (atendimentoClinica == null)
                {
                    this.Mensagens.Add(new Exception("Registro não encontrado!"), HttpStatusCode.InternalServerError);
                    return false;
                }

                //Regrar para somente atendimentos permitidos selecionados
                if (RetornaStatusFaturamento(atendimentoClinica) != StatusAtendimentoClinica.DisponivelFaturamento)
                {
                    this.Mensagens.Add(new Exception("Atendimento não disponível para faturamento!"), HttpStatusCode.InternalServerError);
                    return false;
                }

                // Second guard, after the status check: rejects attendances that are already
                // billed, cancelled, or belong to a convenio or executor other than the ones
                // requested. Convenio.Id is safe to read because a null Convenio already failed
                // the status check.
                if (atendimentoClinica.Faturamento != null
                    || atendimentoClinica.StatusAtendimentoClinica == StatusAtendimentoClinica.Cancelado
                    || atendimentoClinica.Convenio.Id != convenio.Id
                    || atendimentoClinica.ContratadoExecutante == null
                    || atendimentoClinica.ContratadoExecutante.Id != contratado.Id)
                {
                    this.Mensagens.Add(new Exception("Atendimento não disponível para faturamento!"), HttpStatusCode.InternalServerError);
                    return false;
                }

                // For a Particular attendance run by a Profissional, the status check did not
                // require a requester. Here the executor becomes the requester and its first CBO
                // is used. These in-memory changes are saved later by repAtendimento.Altera.
                if(atendimentoClinica.ProfissionalSolicitante == null && atendimentoClinica.Convenio.TipoConvenio == TipoConvenio.Particular && atendimentoClinica.ContratadoExecutante is Profissional)
                {
                    atendimentoClinica.ProfissionalSolicitante = (Profissional)atendimentoClinica.ContratadoExecutante;

                    if(atendimentoClinica.ProfissionalSolicitante.Cbos.Count == 0)
                    {
                        this.Mensagens.Add("Profissional sem cbo cadastrado");
                        return false;
                    }

                    // FirstOrDefault cannot return null here because the empty-list case returned
                    // just above.
                    atendimentoClinica.CboProfissionalSolicitante = atendimentoClinica.ProfissionalSolicitante.Cbos.FirstOrDefault().Cbo;
                }

                lstAtendimentos.Add(atendimentoClinica);
            }

            // When a beneficiary id is given, it must exist. If it has no CPF, the request's CPF,
            // with its mask removed, is put on it and validated. On validation failure, Mensagens
            // is replaced by the beneficiary service's messages rather than added to.
            Beneficiario beneficiario = null;
            if (faturamentoVm.BeneficiarioId != null)
            {
                beneficiario = this._servicoBeneficiario.Retorna(faturamentoVm.BeneficiarioId.Value);
                if(beneficiario == null)
                {
                    this.Mensagens.Add("Responsável não encontrado");
                    return false;
                }

                if (string.IsNullOrEmpty(beneficiario.Cpf))
                {
                    if (string.IsNullOrEmpty(faturamentoVm.BeneficiarioCpf))
                    {
                        this.Mensagens.Add("Responsável sem CPF");
                        return false;
                    }

                    beneficiario.Cpf = faturamentoVm.BeneficiarioCpf.RemoveMascara();
                    if (!this._servicoBeneficiario.Valida(beneficiario))
                    {
                        this.Mensagens = this._servicoBeneficiario.Mensagens;
                        return false;
                    }
                }
            }

            // Chooses the paying Pessoa in priority order: the beneficiary (by CPF), then the
            // Pessoa sent in the request, then the convenio (by CNPJ). An existing Pessoa with
            // matching CpfCnpj is reused. Otherwise a new one with Id 0 is built and inserted
            // inside the transaction.
            Pessoa pessoa;
            if (beneficiario != null)
            {
                pessoa = this._servicoPessoa.Consulta(x => x.CpfCnpj == beneficiario.Cpf).FirstOrDefault();
                if (pessoa == null)
                {
                    pessoa = new Pessoa()
                    {
                        RazaoSocial = beneficiario.Nome,
                        NomeFantasia = beneficiario.Nome,
                        CpfCnpj = beneficiario.Cpf,
                        TipoPessoa = TipoPessoa.Cliente,

                        Logradouro = beneficiario.Logradouro,
                        NumeroLogradouro = beneficiario.NumeroLogradouro,
                        ComplementoEndereco = beneficiario.ComplementoEndereco,
                        Cep = beneficiario.Cep,
                        Bairro = beneficiario.Bairro,
                        Municipio = beneficiario.Municipio,
                        UfMunicipio = beneficiario.UfMunicipio,

                        CriadoEm = DateTime.Now,
                        UltimaAlteracao = DateTime.Now
                    };

                    // A new payer built from the beneficiary inherits the beneficiary's address
                    // and copies of all its contacts.
                    foreach (var contato in beneficiario.Contatos)
                    {
                        pessoa.AddContato(contato.TipoContato, contato.Descricao);
                    }
                }
            }
            else if (faturamentoVm.Pessoa != null)
            {
                // The request's document must pass ValidaCpf after its mask is removed, so this
                // path accepts only a CPF, not a CNPJ.
                faturamentoVm.Pessoa.CpfCnpj = faturamentoVm.Pessoa.CpfCnpj.RemoveMascara();

                if (!faturamentoVm.Pessoa.CpfCnpj.ValidaCpf())
                {
                    this.Mensagens.Add("O CPF informado não é válido");
                    return false;
                }

                pessoa = this._servicoPessoa.Consulta(x => x.CpfCnpj == faturamentoVm.Pessoa.CpfCnpj).FirstOrDefault();

                if(pessoa == null)
                {
                    pessoa = new Pessoa()
                    {
                        RazaoSocial = faturamentoVm.Pessoa.RazaoSocial,
                        NomeFantasia = faturamentoVm.Pessoa.RazaoSocial,
                        CpfCnpj = faturamentoVm.Pessoa.CpfCnpj,
                        TipoPessoa = TipoPessoa.Cliente,

                        CriadoEm = DateTime.Now,
                        UltimaAlteracao = DateTime.Now
                    };

                    // After the mask is removed, a phone longer than 10 characters is stored as
                    // mobile and anything shorter as residential. For example, 11 digits gives
                    // TelefoneCelular and 10 gives TelefoneResidencial. An empty phone adds no
                    // contact.
                    faturamentoVm.Pessoa.Telefone = faturamentoVm.Pessoa.Telefone.RemoveMascara();

                    if (!string.IsNullOrEmpty(faturamentoVm.Pessoa.Telefone))
                    {
                        pessoa.AddContato(faturamentoVm.Pessoa.Telefone.Length > 10 ? TipoContato.TelefoneCelular : TipoContato.TelefoneResidencial, faturamentoVm.Pessoa.Telefone);
                    }
                }
            }
            else
            {
                // With no beneficiary and no request Pessoa, the convenio itself pays. The new
                // Pessoa uses Nome as RazaoSocial when RazaoSocial is empty.
                pessoa = this._servicoPessoa.Consulta(x => x.CpfCnpj == convenio.Cnpj).FirstOrDefault();

                if (pessoa == null)
                {
                    pessoa = new Pessoa()
                    {
                        RazaoSocial = string.IsNullOrEmpty(convenio.RazaoSocial) ? convenio.Nome : convenio.RazaoSocial,
                        NomeFantasia = convenio.Nome,
                        CpfCnpj = convenio.Cnpj,
                        TipoPessoa = TipoPessoa.Cliente,

                        CriadoEm = DateTime.Now,
                        UltimaAlteracao = DateTime.Now
                    };
                }
            }

            // The logged-in user becomes ResponsavelMovimentacao of the financial movement, so an
            // unknown login stops billing.
            UsuarioMed usuarioToken = this._servicoUsuarioMed.RetornaPorLogin(tokenLogin);
            if (usuarioToken == null)
            {
                this.Mensagens.Add("Usuário não encontrado");
                return false;
            }
            // Rejects due dates on or before 1900-01-01, which also catches an unset DateTime
            // (0001-01-01). A payment date is optional but gets the same bound when present.
            if (faturamentoVm.MovimentacaoFinanceira.DataVencimento <= new DateTime(1900, 01, 01))
            {
                this.Mensagens.Add("Data de Vencimento inválida");
                return false;
            }
            if (faturamentoVm.MovimentacaoFinanceira.DataPagamento != null && faturamentoVm.MovimentacaoFinanceira.DataPagamento <= new DateTime(1900, 01, 01))
            {
                this.Mensagens.Add("Data de Pagamento inválida");
                return false;
            }

            // Every repository below comes from the same session, so the Pessoa, contract links,
            // guides, attendances, billing, movements and account balance commit or roll back
            // together.
            using (IRepositorioSessao sessao = this.Repositorio.AbrirSessao())
            {
                var repFaturamento = sessao.GetRepositorio<Faturamento>();
                var repAtendimento = sessao.GetRepositorio<AtendimentoClinica>();
                var repGuia = sessao.GetRepositorio<GuiaSpSadt>();
                var repConta = sessao.GetRepositorio<Conta>();
                var repMovimentacao = sessao.GetRepositorio<MovimentacaoFinanceira>();
                var repPessoa = sessao.GetRepositorio<Pessoa>();
                var repContratadoConvenio = sessao.GetRepositorio<ContratadoConvenio>();
                var repBeneficiario = sessao.GetRepositorio<Beneficiario>();

                try
                {
                    sessao.IniciaTransacao();

                    // Id 0 marks a Pessoa built above and not yet stored; a reused Pessoa is not
                    // inserted again.
                    if (pessoa.Id == 0)
                    {
                        repPessoa.Inclui(pessoa);
                    }

                    // Merges the beneficiary whose Cpf may have been filled from the request, but
                    // only when the request carried a CPF.
                    if(!string.IsNullOrEmpty(faturamentoVm.BeneficiarioCpf))
                    {
                        repBeneficiario.Merge(beneficiario);
                    }

                    Faturamento faturamento = new Faturamento(convenio, contratado, faturamentoVm.PeriodoInicio, faturamentoVm.PeriodoFim, pessoa);

                    // One lot number is drawn per billing, and every lot created below reuses it.
                    string numeroLote = this._servicoSequence.GetNextNumeroLote();
                    
                    var loteCorrente = faturamento.AddLote(numeroLote);
                    // A lot holds at most 100 guides. The counter is incremented before the test,
                    // so the 101st attendance opens a new lot and restarts at 1. For example, 250
                    // attendances give lots of 100, 100 and 50.
                    var numeroGuiaLote = 0;
                    foreach (AtendimentoClinica atendimentoClinica in lstAtendimentos)
                    {
                        numeroGuiaLote++;
                        if(numeroGuiaLote > 100)
                        {
                            numeroGuiaLote = 1;
                            loteCorrente = faturamento.AddLote(numeroLote);
                        }

                        // The provider guide number is the attendance id. The execution billing
                        // number is a new sequential per guide.
                        string numeroGuiaPrestador = atendimentoClinica.Id.ToString();
                        string numeroCobrancaExecucao = this._servicoSequence.GetNextSequencialTransacao();

                        var contratadoConvenio = new ContratadoConvenio();
                        // The guide's contract link comes from the executor for a Consulta and
                        // from the requesting professional otherwise, matched by convenio id. When
                        // no link exists, one is created with the requester as Contratado and
                        // inserted in this transaction.
                        if (atendimentoClinica.TipoAtendimentoConsultaClinica == TipoAtendimentoConsultaClinica.Consulta)
                        {
                            contratadoConvenio = atendimentoClinica.ContratadoExecutante.Convenios.FirstOrDefault(x => x.Convenio.Id == atendimentoClinica.Convenio.Id);
                        }
                        else
                        {
                            contratadoConvenio = atendimentoClinica.ProfissionalSolicitante.Convenios.FirstOrDefault(x => x.Convenio.Id == atendimentoClinica.Convenio.Id);
                        }
                        
                        if (contratadoConvenio == null)
                        {
                            contratadoConvenio = new ContratadoConvenio()
                            {
                                Contratado = atendimentoClinica.ProfissionalSolicitante,
                                Convenio = atendimentoClinica.Convenio
                            };

                            repContratadoConvenio.Inclui(contratadoConvenio);
                        }

                        var guia = new GuiaSpSadt(atendimentoClinica, loteCorrente, numeroGuiaPrestador, numeroCobrancaExecucao, faturamento.DataFaturamento, contratadoConvenio, TipoGuia.Faturamento);

                        // The executor's own convenio link, created and inserted when absent, is
                        // attached to each executed procedure. An executor that is neither
                        // Profissional nor Prestador makes the cast throw, which rolls the
                        // transaction back.
                        ContratadoConvenio contratadoConvenioExecutante;
                        if(atendimentoClinica.ContratadoExecutante is Profissional)
                        {
                            contratadoConvenioExecutante = ((Profissional)atendimentoClinica.ContratadoExecutante).Convenios.FirstOrDefault(x => x.Convenio.Id == atendimentoClinica.Convenio.Id);
                            if(contratadoConvenioExecutante == null)
                            {
                                contratadoConvenioExecutante = new ContratadoConvenio()
                                {
                                    Contratado = atendimentoClinica.ContratadoExecutante,
                                    Convenio = atendimentoClinica.Convenio
                                };

                                repContratadoConvenio.Inclui(contratadoConvenioExecutante);
                            }
                        }
                        else
                        {
                            contratadoConvenioExecutante = ((Prestador)atendimentoClinica.ContratadoExecutante).Convenios.FirstOrDefault(x => x.Convenio.Id == atendimentoClinica.Convenio.Id);
                            if (contratadoConvenioExecutante == null)
                            {
                                contratadoConvenioExecutante = new ContratadoConvenio()
                                {
                                    Contratado = atendimentoClinica.ContratadoExecutante,
                                    Convenio = atendimentoClinica.Convenio
                                };

                                repContratadoConvenio.Inclui(contratadoConvenioExecutante);
                            }
                        }

                        decimal valorExecutar;
                        Procedimento procedimento;
                        ProcedimentoSolicitado procedimentoSolicitado;
                        // Each non-cancelled exam becomes one requested procedure, linked back to
                        // the exam, plus one executed procedure. The executed procedure has the
                        // same quantity, uses DataExecucao as both its start and end, and carries
                        // the lot number and unit value. An explicit Valor takes its procedure
                        // from the exam's mapping for this convenio; otherwise the valuation
                        // supplies both value and procedure.
                        foreach (var itemexame in atendimentoClinica.Exames.Where(x => !x.Cancelado))
                        {
                            if (itemexame.Valor != null)
                            {
                                valorExecutar = itemexame.Valor.Value;
                                procedimento = itemexame.Exame.RetornaProcedimentodoConvenio(convenio.Id).Procedimento;
                            }
                            else
                            {
                                var valor = _servicoValoracaoProcedimento.RetornaValoracao(convenio, itemexame.Exame, itemexame.DataExecucao);
                                valorExecutar = valor.Valor;
                                procedimento = valor.Procedimento;
                            }

                            procedimentoSolicitado = guia.AddProcedimentoSolicitado(procedimento, itemexame.QuantidadeExecutada, decimal.Zero, decimal.Zero);
                            procedimentoSolicitado.AtendimentoClinicaExame = itemexame;

                            guia.AddProcedimentoExecutado(procedimentoSolicitado, contratadoConvenioExecutante, itemexame.QuantidadeExecutada, itemexame.DataExecucao.Value, itemexame.DataExecucao.Value, loteCorrente.NumeroLote, null, valorExecutar);
                        }

                        // Expenses follow the same pattern, always priced by valuation, and also
                        // copy the expense type onto the requested procedure.
                        foreach (var itemdespesa in atendimentoClinica.Despesas.Where(x => !x.Cancelado))
                        {
                            var valor = this._servicoValoracaoProcedimento.RetornaValoracao(convenio, itemdespesa.Despesa, itemdespesa.DataExecucao.Value);

                            procedimentoSolicitado = guia.AddProcedimentoSolicitado(valor.Procedimento, itemdespesa.Quantidade, decimal.Zero, decimal.Zero);
                            procedimentoSolicitado.AtendimentoClinicaDespesa = itemdespesa;
                            procedimentoSolicitado.TipoDespesa = itemdespesa.Despesa.TipoDespesa;

                            guia.AddProcedimentoExecutado(procedimentoSolicitado, contratadoConvenioExecutante, itemdespesa.Quantidade, itemdespesa.DataExecucao.Value, itemdespesa.DataExecucao.Value, loteCorrente.NumeroLote, null, valor.Valor);
                        }

                        // Links the attendance to the billing and sets it to Faturado. This keeps
                        // it out of later ConsultaNaoFaturados results and makes the Faturamento
                        // guard reject it.
                        repGuia.Inclui(guia);
                        atendimentoClinica.Faturamento = faturamento;
                        atendimentoClinica.StatusAtendimentoClinica = StatusAtendimentoClinica.Faturado;
                        repAtendimento.Altera(atendimentoClinica);
                    }

                    // The billing total is the amount sent in the request, not the sum of the
                    // guide values computed above.
                    faturamento.ValorTotal = faturamentoVm.MovimentacaoFinanceira.ValorOriginal;
                    repFaturamento.Inclui(faturamento);

                    faturamentoVm.MovimentacaoFinanceira.Pessoa = faturamento.Pessoa;
                    faturamentoVm.MovimentacaoFinanceira.DataMovimentacao = DateTime.Now;
                    faturamentoVm.MovimentacaoFinanceira.ResponsavelMovimentacao = usuarioToken;
                    // ValorFinal is the value of one installment: (ValorOriginal - Desconto +
                    // Acrescimo) / NumeroParcela. For example, (1000 - 100 + 50) / 2 = 475. A
                    // NumeroParcela of 0 throws DivideByZeroException, which rolls everything
                    // back.
                    faturamentoVm.MovimentacaoFinanceira.ValorFinal = (faturamentoVm.MovimentacaoFinanceira.ValorOriginal - faturamentoVm.MovimentacaoFinanceira.Desconto + faturamentoVm.MovimentacaoFinanceira.Acrescimo) / (decimal)faturamentoVm.MovimentacaoFinanceira.NumeroParcela;
                    faturamentoVm.MovimentacaoFinanceira.StatusMovimentacaoFinanceira = faturamentoVm.MovimentacaoFinanceira.StatusMovimentacaoFinanceira;
                    faturamentoVm.MovimentacaoFinanceira.Faturamento = faturamento;

                    faturamentoVm.MovimentacaoFinanceira.CriadoEm = DateTime.Now;
                    faturamentoVm.MovimentacaoFinanceira.UltimaAlteracao = DateTime.Now;

                    #region AJUSTES NO SALDO DA CONTA
                    if (faturamentoVm.MovimentacaoFinanceira.DataPagamento != null)
                    {
                        // Adds the current hour, minute and second to the payment date, so a date
                        // at midnight becomes that date at the present time of day. This places it
                        // among other movements paid the same day.
                        faturamentoVm.MovimentacaoFinanceira.DataPagamento = faturamentoVm.MovimentacaoFinanceira.DataPagamento.Value.AddHours(DateTime.Now.Hour).AddMinutes(DateTime.Now.Minute).AddSeconds(DateTime.Now.Second);
                        // If the account is not found, no balance is touched. Otherwise the
                        // movement records the account balance before it, and the account moves by
                        // one installment's ValorFinal: down for Pagar, up for any other type.
                        var contaMovimentacao = repConta.Consulta(x => x.Id == faturamentoVm.MovimentacaoFinanceira.Conta.Id).FirstOrDefault();
                        if (contaMovimentacao != null)
                        {
                            faturamentoVm.MovimentacaoFinanceira.Saldo = contaMovimentacao.Saldo;
                            if (faturamentoVm.MovimentacaoFinanceira.TipoMovimentacaoFinanceira == TipoMovimentacaoFinanceira.Pagar)
                            {
                                contaMovimentacao.Saldo -= faturamentoVm.MovimentacaoFinanceira.ValorFinal;
                            }
                            else
                            {
                                contaMovimentacao.Saldo += faturamentoVm.MovimentacaoFinanceira.ValorFinal;
                            }
                            repConta.Merge(contaMovimentacao);

                            // Movements on the same account paid after this one need their running
                            // balances rebuilt. This movement takes the Saldo of the earliest
                            // later one, and then each Saldo in date order equals the previous
                            // Saldo minus (Pagar) or plus the previous ValorFinal. For example,
                            // inserting a 100 receipt before a payment holding Saldo 500 gives the
                            // new movement 500 and that payment 600.
                            List<MovimentacaoFinanceira> lstMovimentacoesDatasMaiores = repMovimentacao.Consulta(x => x.Conta.Id == faturamentoVm.MovimentacaoFinanceira.Conta.Id && x.DataPagamento != null && x.DataPagamento > faturamentoVm.MovimentacaoFinanceira.DataPagamento).OrderBy(x => x.DataPagamento).ToList();
                            if (lstMovimentacoesDatasMaiores.Count >= 1)
                            {
                                if (faturamentoVm.MovimentacaoFinanceira.DataPagamento < lstMovimentacoesDatasMaiores[0].DataPagamento)
                                {
                                    faturamentoVm.MovimentacaoFinanceira.Saldo = lstMovimentacoesDatasMaiores[0].Saldo;
                                }

                                lstMovimentacoesDatasMaiores.Add(faturamentoVm.MovimentacaoFinanceira);
                                lstMovimentacoesDatasMaiores = lstMovimentacoesDatasMaiores.OrderBy(x => x.DataPagamento).ToList();
                                for (int i = 1; i < lstMovimentacoesDatasMaiores.Count(); i++)
                                {
                                    if (lstMovimentacoesDatasMaiores[i - 1].TipoMovimentacaoFinanceira == TipoMovimentacaoFinanceira.Pagar)
                                    {
                                        lstMovimentacoesDatasMaiores[i].Saldo = lstMovimentacoesDatasMaiores[i - 1].Saldo - lstMovimentacoesDatasMaiores[i - 1].ValorFinal;
                                    }
                                    else
                                    {
                                        lstMovimentacoesDatasMaiores[i].Saldo = lstMovimentacoesDatasMaiores[i - 1].Saldo + lstMovimentacoesDatasMaiores[i - 1].ValorFinal;
                                    }
                                }
                            }
                        }
                    }
                    #endregion
                    // The request's movement is the first installment. It is numbered 1 only when
                    // there are several. Each further installment is a clone numbered i + 1, due i
                    // months later, unpaid, and pointing to the first as its principal. For
                    // example, 3 installments fall due at the due date and one and two months
                    // after it.
                    for (int i = 0; i < faturamentoVm.MovimentacaoFinanceira.NumeroParcela; i++)
                    {
                        if (i == 0)
                        {
                            if (faturamentoVm.MovimentacaoFinanceira.NumeroParcela > 1)
                            {
                                faturamentoVm.MovimentacaoFinanceira.Parcela = 1;
                            }
                            repMovimentacao.Inclui(faturamentoVm.MovimentacaoFinanceira);
                        }
                        else
                        {
                            MovimentacaoFinanceira movimentacaoParcela = faturamentoVm.MovimentacaoFinanceira.Clone();
                            movimentacaoParcela.Parcela = i + 1;
                            movimentacaoParcela.DataVencimento = movimentacaoParcela.DataVencimento.AddMonths(i);
                            movimentacaoParcela.DataPagamento = null;
                            movimentacaoParcela.MovimentacaoFinanceiraPrincipal = faturamentoVm.MovimentacaoFinanceira;
                            movimentacaoParcela.StatusMovimentacaoFinanceira = movimentacaoParcela.StatusMovimentacaoFinanceira;
                            repMovimentacao.Inclui(movimentacaoParcela);
                        }
                    }

                    // The commit is the only point where the billing becomes durable.
                    sessao.CommitaTransacao();
                    return true;
                }
                catch (Exception e)
                {
                    sessao.RollBackTransacao();
                    this.Mensagens.Add(e, System.Net.HttpStatusCode.InternalServerError);
                    return false;
                }
            }
        }

        /// <summary>
        /// Returns the amount to bill for one private-pay attendance, or null with a message when
        /// it does not exist, has no convenio, is Operadora, is already billed, or its status is
        /// not DisponivelFaturamento.
        /// </summary>
        public decimal? RetornaSituacaoParaFaturamento(long atendimentoClinicaId)
        {
            var atendimentoClinica = this._servicoAtendimentoClinica.Retorna(atendimentoClinicaId);
            if (atendimentoClinica == null)
            {
                this.Mensagens.Add(new Exception("Atendimento não encontrado"), HttpStatusCode.InternalServerError);
                return null;
            }

            if (atendimentoClinica.Convenio == null)
            {
                this.Mensagens.Add("Informe o convênio do beneficiário!");
                return null;
            }

            if (atendimentoClinica.Convenio.TipoConvenio == TipoConvenio.Operadora)
            {
                this.Mensagens.Add("Faturamento individual é permitido somente para particular");
                return null;
            }

            if (atendimentoClinica.Faturamento != null)
            {
                this.Mensagens.Add("Faturamento já realizado!");
                return null;
            }

            var status = RetornaStatusFaturamento(atendimentoClinica);
            if (status != StatusAtendimentoClinica.DisponivelFaturamento)
            {
                // The status's description text becomes the error message, so the caller sees the
                // specific blocking reason.
                this.Mensagens.Add(new Exception(status.GetDescription()), HttpStatusCode.InternalServerError);
                return null;
            }

            // Totals active exams and expenses the same way ConsultaNaoFaturados estimates, but
            // starting from zero. For example, an exam with Valor 30 times 2 plus an expense
            // valued at 10 times 3 gives 90.
            decimal valorFaturar = 0;
            foreach (var itemExame in atendimentoClinica.ExamesAtivos())
            {
                if (itemExame.Valor != null)
                {
                    valorFaturar += itemExame.Valor.Value * itemExame.QuantidadeExecutada;
                }
                else
                {
                    var valor = _servicoValoracaoProcedimento.RetornaValoracao(atendimentoClinica.Convenio, itemExame.Exame, itemExame.DataExecucao);
                    if (valor != null)
                    {
                        valorFaturar += (valor.Valor * itemExame.QuantidadeExecutada);
                    }
                }
            }

            foreach (var itemDespesa in atendimentoClinica.DespesasAtivas())
            {
                var valor = _servicoValoracaoProcedimento.RetornaValoracao(atendimentoClinica.Convenio, itemDespesa.Despesa, itemDespesa.DataExecucao);
                if (valor != null)
                {
                    valorFaturar += (valor.Valor * itemDespesa.Quantidade);
                }
            }

            return valorFaturar;

        }
    }
}
