/*
 * Handles exam budgets (Orcamento): validation, creation with an optional new beneficiary, updates
 * and PDF export. Before saving, Inclui and Merge both price each exam line that has no unit
 * value. They use the valuation for the budget's Convenio at the current time, then recompute the
 * line totals and the budget total. Inclui then stores the beneficiary, the budget and a log entry
 * in one transaction.
 */
using Pelnerex.LorlaTec.Dominio.Entidades;
using Pelnerex.LorlaTec.Dominio.Pdf;
using Fenbetec.Dominio.Entidades;
using Fenbetec.Dominio.Extensoes;
using Fenbetec.Dominio.ObjetosValor;
using Fenbetec.Dominio.Repositorios;
using Fenbetec.Dominio.Servicos;
using Fenbetec.Dominio.ViewModels;
using System;
using System.Linq;
using System.Net;

namespace Pelnerex.LorlaTec.Dominio.Servicos
{
    public class ServicoOrcamento : ServicoCrud<Orcamento>
    {
        private readonly ServicoValoracaoProcedimento _servicoValoracaoProcedimento;
        private readonly ServicoExame _servicoExame;
        private readonly ServicoBeneficiario _servicoBeneficiario;
        private readonly IServicoPdf _servicoPdf;

        public ServicoOrcamento(IRepositorioHelper repositorioHelper, 
                                ServicoValoracaoProcedimento servicoValoracaoProcedimento,
                                ServicoExame servicoExame,
                                ServicoBeneficiario servicoBeneficiario,
                                IServicoPdf servicoPdf) : base(repositorioHelper)
        {
            _servicoValoracaoProcedimento = servicoValoracaoProcedimento;
            _servicoExame = servicoExame;
            _servicoBeneficiario = servicoBeneficiario;
            _servicoPdf = servicoPdf;
        }

        public override bool Valida(Orcamento entidade)
        {
            // A budget needs at least one exam; once AtendimentoClinicaId is set it counts as
            // concluded and cannot be changed.
            if (entidade.Exames.Count < 1)
            {
                Mensagens.Add(new Exception("O orçamento precisa de pelo menos um exame vinculado"), HttpStatusCode.InternalServerError);
                return false;
            }

            if (entidade.AtendimentoClinicaId.HasValue)
            {
                Mensagens.Add(new Exception("Não é permitido alterar dados do orçamento depois de concluído"), HttpStatusCode.InternalServerError);
                return false;
            }

            return true;
        }

        public override bool Inclui(Orcamento entidade, string loginUsuario)
        {
            entidade = entidade.VincularColecoes() as Orcamento;

            // The as cast gives null when VincularColecoes returns null or something other than an
            // Orcamento, and the request is then answered as empty.
            if (entidade == null)
            {
                Mensagens.Add(new Exception("menu.mensagem.requisicao.vazia"), HttpStatusCode.NoContent);
                return false;
            }

            // Id 0 marks a beneficiary not yet stored, and only then are the birth date and
            // duplicates checked.
            if (entidade.Beneficiario.Id == 0)
            {
                // Birth dates that are not after the cutoff are refused, which also catches an
                // unset DateTime default.
                if (entidade.Beneficiario.DataNascimento <= new DateTime(1900, 1, 1))
                {
                    Mensagens.Add(new Exception("Data de Nascimento inválida"), HttpStatusCode.InternalServerError);
                    return false;
                }

                // The typed name is upper-cased before it is compared with stored names, so a
                // match on name and birth date counts as a duplicate.
                if (_servicoBeneficiario.Consulta(x => x.Nome == entidade.Beneficiario.Nome.ToUpper() &&
                        x.DataNascimento == entidade.Beneficiario.DataNascimento).Count > 0)
                {
                    Mensagens.Add(new Exception("Beneficiário já cadastrado"), HttpStatusCode.InternalServerError);
                    return false;
                }
            }            

            entidade.DataSolicitacao = DateTime.Now;

            // A missing exam or valuation aborts the whole insert. For example, Quantidade 2 at
            // Valor 35 gives a ValorTotal of 70.
            foreach (var item in entidade.Exames.Where(x => x.ValorUnitario == 0))
            {
                var exame = _servicoExame.Retorna(item.Exame.Id);

                if (exame == null)
                {
                    Mensagens.Add(new Exception("Exame " + item.Exame.Sinonimo + " não encontrado"), HttpStatusCode.InternalServerError);
                    return false;
                }

                var valoracao = _servicoValoracaoProcedimento.RetornaValoracao(entidade.Convenio, exame, DateTime.Now);

                if (valoracao == null)
                {
                    Mensagens.Add(new Exception("Valoração não encontrada para o exame: " + item.Exame.Sinonimo), HttpStatusCode.InternalServerError);
                    return false;
                }

                item.ValorUnitario = valoracao.Valor;
                item.ValorTotal = item.Quantidade * item.ValorUnitario;
            }

            // Recomputes totals for lines with a set unit price, including the ones just priced
            // above unless their valuation was 0.
            foreach (var item in entidade.Exames.Where(x => x.ValorUnitario != 0))
                item.ValorTotal = item.Quantidade * item.ValorUnitario;

            // The budget total is the sum of the line totals, so it must follow both loops.
            entidade.ValorTotal = entidade.Exames.Sum(x => x.ValorTotal);

            // Validation runs after pricing, so it sees the final values.
            if (!Validacoes(entidade))
                return false;

            // An existing creation time is kept; only UltimaAlteracao always takes the current
            // time.
            entidade.CriadoEm = entidade.CriadoEm ?? DateTime.Now;
            entidade.UltimaAlteracao = DateTime.Now;

            using (var sessao = Repositorio.AbrirSessao())
            {
                var repo = sessao.GetRepositorio<Orcamento>();
                var repoBenef = sessao.GetRepositorio<Beneficiario>();
                var repoLog = sessao.GetRepositorio<LogEntidade>();

                try
                {
                    sessao.IniciaTransacao();                    

                    // The new beneficiary is inserted before the budget in the same transaction,
                    // so a later failure rolls both back.
                    if (entidade.Beneficiario.Id == 0)
                        repoBenef.Inclui(entidade.Beneficiario);

                    repo.Inclui(entidade);

                    var log = GeraLog(entidade, loginUsuario, TipoLog.Inclusao);

                    // GeraLog may return null, and then no log row is written.
                    if (log != null)
                        repoLog.Inclui(log);

                    sessao.CommitaTransacao();
                }
                catch (Exception ex)
                {
                    // Any exception undoes the transaction and is passed to
                    // TryTranslateErrorDataBase before the method returns false.
                    sessao.RollBackTransacao();
                    TryTranslateErrorDataBase(entidade, ex);
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Uses the same pricing and totals as Inclui but returns null on a missing exam or
        /// valuation; the beneficiary checks are not repeated, and base.Merge does the save.
        /// </summary>
        public override Orcamento Merge(Orcamento entidade, string loginUsuario)
        {
            foreach (var item in entidade.Exames.Where(x => x.ValorUnitario == 0))
            {
                var exame = _servicoExame.Retorna(item.Exame.Id);

                if (exame == null)
                {
                    Mensagens.Add(new Exception("Exame " + item.Exame.Sinonimo + " não encontrado"), HttpStatusCode.InternalServerError);
                    return null;
                }

                var valoracao = _servicoValoracaoProcedimento.RetornaValoracao(entidade.Convenio, exame, DateTime.Now);

                if (valoracao == null)
                {
                    Mensagens.Add(new Exception("Valoração não encontrada para o exame: " + item.Exame.Sinonimo), HttpStatusCode.InternalServerError);
                    return null;
                }

                item.ValorUnitario = valoracao.Valor;
                item.ValorTotal = item.Quantidade * item.ValorUnitario;
            }

            foreach (var item in entidade.Exames.Where(x => x.ValorUnitario != 0))
                item.ValorTotal = item.Quantidade * item.ValorUnitario;

            entidade.ValorTotal = entidade.Exames.Sum(x => x.ValorTotal);

            return base.Merge(entidade, loginUsuario);
        }

        /// <summary>
        /// Loads the budget by id and passes it, with appDeployId, to the PDF service, returning
        /// the bytes it produces.
        /// </summary>
        public byte[] GerarOrcamentoPdf(long orcamentoId, long appDeployId)
        {
            var orcamento = Retorna(orcamentoId);
            return _servicoPdf.GerarOrcamentoPdf(orcamento, appDeployId);
        }
    }
}
