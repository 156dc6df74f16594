/*
 * Keeps price periods for a procedure under an insurer and finds the period that covers an
 * execution date. Valida widens the dates to whole days, rejects dates before 1900 and overlapping
 * periods for the same insurer and procedure, and requires an exam or expense mapped to that
 * procedure for the insurer before handing over to the base validation. RetornaValoracao maps an
 * exam or expense to the insurer's procedure and picks the period containing the date. The two All
 * methods use it to check that every active item of a clinic attendance can be priced.
 */
using System;
using System.Linq;
using Pelnerex.LorlaTec.Dominio.Entidades;
using Fenbetec.Dominio.Extensoes;
using Fenbetec.Dominio.ObjetosValor;
using Fenbetec.Dominio.Repositorios;
using Fenbetec.Dominio.Servicos;
using Fenbetec.Dominio.ViewModels;

namespace Pelnerex.LorlaTec.Dominio.Servicos
{
    public class ServicoValoracaoProcedimento : ServicoCrud<ValoracaoProcedimento>
    {
        private readonly ServicoExameProcedimento _servicoExameProcedimento;
        private readonly ServicoDespesaProcedimento _servicoDespesaProcedimento;

        public ServicoValoracaoProcedimento(IRepositorioHelper repositorioHelper, ServicoExameProcedimento servicoExameProcedimento, ServicoDespesaProcedimento servicoDespesaProcedimento) 
            : base(repositorioHelper)
        {
            _servicoExameProcedimento = servicoExameProcedimento;
            _servicoDespesaProcedimento = servicoDespesaProcedimento;
        }

        public override bool Valida(ValoracaoProcedimento entidade)
        {
            // With DataInicio at the start of its day and DataFim at the end of its day, a period
            // covers both boundary days in full, which the comparisons below rely on.
            entidade.DataInicio = entidade.DataInicio.StartOfDay();
            entidade.DataFim = entidade.DataFim.EndOfDay();

            if (entidade.DataInicio < new DateTime(1900, 01, 01))
            {
                Mensagens.Add("Data início inválida");
                return false;
            }

            if (entidade.DataFim < new DateTime(1900, 01, 01))
            {
                Mensagens.Add("Data fim inválida");
                return false;
            }

            // A new entry is compared only with the latest-ending existing period for the same
            // insurer and procedure, and must start after that one ends.
            if (entidade.Id == 0)
            {
                // The rows come ordered by Id descending and are then sorted by DataFim, so the Id
                // order only settles ties. For example, against an existing 01 Jan–30 Jun a new
                // start of 15 Jun is rejected and 01 Jul is accepted.
                var valoracaoExistente = Consulta(x => x.Convenio == entidade.Convenio &&
                                                        x.Procedimento == entidade.Procedimento,
                                                  x => x.Id, TipoOrdenacao.Decrescente)
                                        .OrderByDescending(x => x.DataFim)
                                        .FirstOrDefault();
                
                if (valoracaoExistente != null && entidade.DataInicio < valoracaoExistente.DataFim)
                {
                    Mensagens.Add("Já existe valoração para o procedimento nesse período para esse convênio");
                    return false;
                }
            }
            else
            {
                // An edited period is checked against every other period for the pair, leaving
                // itself out by Id.
                var valoracoes = Consulta(x => x.Convenio == entidade.Convenio &&
                                              x.Procedimento == entidade.Procedimento && 
                                              x.Id != entidade.Id);

                foreach (var valoracao in valoracoes)
                {
                    // A start or end that falls inside another period is a clash; editing to 10–20
                    // Mar against an existing 01–15 Mar fails here on the start.
                    if (entidade.DataInicio.Between(valoracao.DataInicio, valoracao.DataFim))
                    {
                        Mensagens.Add("Já existe valoração para o procedimento nesse período para esse convênio");
                        return false;
                    }
                    if (entidade.DataFim.Between(valoracao.DataInicio, valoracao.DataFim))
                    {
                        Mensagens.Add("Já existe valoração para o procedimento nesse período para esse convênio");
                        return false;
                    }
                    // A period lying wholly inside this one is also a clash.
                    if (entidade.DataInicio < valoracao.DataInicio && entidade.DataFim > valoracao.DataFim)
                    {
                        Mensagens.Add("Já existe valoração para o procedimento nesse período para esse convênio");
                        return false;
                    }
                }
            }

            // Both lookups run before deciding, and the period is allowed if either an exam or an
            // expense maps the procedure for this insurer.
            var existeProcedimentoExame = _servicoExameProcedimento.ExisteProcedimentoParaConvenio(entidade.Convenio.Id, entidade.Procedimento.Id);
            var existeProcedimentoDespesa = _servicoDespesaProcedimento.ExisteProcedimentoParaConvenio(entidade.Convenio.Id, entidade.Procedimento.Id);
            if (!existeProcedimentoExame && !existeProcedimentoDespesa)
            {
                Mensagens.Add("Não existe exame/despesa cadastrado para valoração");
                return false;
            }
            return base.Valida(entidade);
        }

        public ValoracaoProcedimento RetornaValoracao(Convenio convenio, Exame exame, DateTime? dataExecucao)
        {
            // Without an execution date no period can match, so null is returned before any
            // lookup.
            if (dataExecucao == null)
                return null;
            var procedimentoExame = exame.RetornaProcedimentodoConvenio(convenio.Id);
            if (procedimentoExame == null)
                return null;
            // Both bounds are inclusive; when several periods match, FirstOrDefault takes the
            // first one returned.
            return Consulta(x => x.Procedimento.Id == procedimentoExame.Procedimento.Id &&
                                x.Convenio.Id == convenio.Id &&
                                x.DataInicio <= dataExecucao &&
                                x.DataFim >= dataExecucao).FirstOrDefault();
        }

        public ValoracaoProcedimento RetornaValoracao(Convenio convenio, Despesa despesa, DateTime? dataExecucao)
        {
            if (dataExecucao == null)
                return null;
            var procedimentoDespesa = despesa.RetornaProcedimentodoConvenio(convenio.Id);
            if (procedimentoDespesa == null)
                return null;
            // Applies the same rule as the exam overload, using the expense's mapping to the
            // insurer's procedure.
            return Consulta(x => x.Procedimento.Id == procedimentoDespesa.Procedimento.Id &&
                                x.Convenio.Id == convenio.Id &&
                                x.DataInicio <= dataExecucao &&
                                x.DataFim >= dataExecucao).FirstOrDefault();
        }

        /// <summary>
        /// An active exam that already has its own Valor needs no period; an exam without an
        /// execution date fails at once.
        /// </summary>
        public bool AllExamesTemValoracao(AtendimentoClinica atendimentoClinica)
        {
            // An attendance with no active exams returns true.
            var exames = atendimentoClinica.ExamesAtivos();
            foreach (var atendimentoClinicaExame in exames)
            {
                if (atendimentoClinicaExame.DataExecucao == null)
                    return false;

                if (atendimentoClinicaExame.Valor.HasValue)
                    continue;

                var valoracao = RetornaValoracao(atendimentoClinica.Convenio, atendimentoClinicaExame.Exame, atendimentoClinicaExame.DataExecucao);

                if (valoracao == null)
                    return false;
            }
            return true;
        }

        public bool AllDespesasTemValoracao(AtendimentoClinica atendimentoClinica)
        {
            // Unlike the exam check, a missing date or an item's own value gets no special case
            // here: a null DataExecucao makes RetornaValoracao return null, which fails the
            // attendance. An attendance with no active expenses returns true.
            var despesas = atendimentoClinica.DespesasAtivas();
            foreach (var atendimentoClinicaExame in despesas)
            {
                var valoracao = RetornaValoracao(atendimentoClinica.Convenio, atendimentoClinicaExame.Despesa, atendimentoClinicaExame.DataExecucao);

                if (valoracao == null)
                    return false;
            }
            return true;
        }

    }
}
