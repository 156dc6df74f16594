/*
 * Runs stored reports through their states: creation, general edits, typed text (Digitado),
 * finalisation with signing responsibles (Laudado) and delivery (Entregue). It also builds PDFs
 * and trimmed view models for the typing and finalising screens. Failures are reported, not
 * thrown: each method adds a message to the inherited Mensagens collection and returns false or
 * null. Each write opens a session and transaction, saves the report and then the log entry from
 * GeraLog when one is produced, and rolls back on any exception. Inclui, Merge and FinalizarLaudo
 * share one rule for who may set a responsible's PodeImprimirAssinatura flag: the responsible, an
 * Administrador, or a Secretaria linked to that responsible.
 */
using Pelnerex.LorlaTec.Dominio.Entidades;
using Pelnerex.LorlaTec.Dominio.ObjetosValor;
using Pelnerex.LorlaTec.Dominio.Pdf;
using Pelnerex.LorlaTec.Dominio.ViewModels;
using Fenbetec.Dominio.Entidades;
using Fenbetec.Dominio.Extensoes;
using Fenbetec.Dominio.ObjetosValor;
using Fenbetec.Dominio.Repositorios;
using Fenbetec.Dominio.Servicos;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;

namespace Pelnerex.LorlaTec.Dominio.Servicos
{
    /// <summary>
    /// CRUD service for Laudo that overrides validation, insert and merge and adds the
    /// status-changing operations.
    /// </summary>
    public class ServicoLaudo : ServicoCrud<Laudo>
    {
        public ServicoLaudo(
            IRepositorioHelper repositorioHelper,
            ServicoUsuarioMed servicoUsuarioMed,
            IServicoPdf servicoPdf,
            ServicoFeriado servicoFeriado,
            ServicoAtendimentoClinica servicoAtendimentoClinica,
            ServicoLaudoTemplate servicoLaudoTemplate,
            ServicoContratadoSecretaria servicoContratadoSecretaria
        )
            : base(repositorioHelper)
        {
            _servicoUsuarioMed = servicoUsuarioMed;
            _servicoPdf = servicoPdf;
            _servicoFeriado = servicoFeriado;
            _servicoAtendimentoClinica = servicoAtendimentoClinica;
            _servicoLaudoTemplate = servicoLaudoTemplate;
            _servicoContratadoSecretaria = servicoContratadoSecretaria;
        }

        #region READONLY

        /// <summary>
        /// Collaborators that resolve users, templates, clinic visits, holidays-based deadlines,
        /// secretary links and PDF output; all are set once by the constructor.
        /// </summary>
        private readonly ServicoUsuarioMed _servicoUsuarioMed;
        private readonly IServicoPdf _servicoPdf;
        private readonly ServicoFeriado _servicoFeriado;
        private readonly ServicoAtendimentoClinica _servicoAtendimentoClinica;
        private readonly ServicoLaudoTemplate _servicoLaudoTemplate;
        private readonly ServicoContratadoSecretaria _servicoContratadoSecretaria;

        #endregion //READONLY

        /// <summary>
        /// Rejects a report whose responsibles include the same user twice, comparing by the user
        /// Id reached through each signature. Two responsibles signing as user 7 give one
        /// duplicate, so the check fails.
        /// </summary>
        public override bool Valida(Laudo entidade)
        {
            var duplicados = entidade.Responsaveis.GetDuplicados(x => x.AssinaturaUsuarioMed.UsuarioMed.Id);

            if (duplicados.Count > 0)
            {
                Mensagens.Add("Os Responsáveis informados são iguais");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Stores the typed HTML and description and marks the report Digitado; usuarioId is an
        /// authentication user id, resolved to the internal user before anything changes.
        /// </summary>
        public bool DigitarLaudo(LaudoDigitadoViewModel laudoDigitado, long usuarioId)
        {
            var laudo = Retorna(laudoDigitado.Id);

            if (laudo == null)
            {
                Mensagens.Add(new Exception("Laudo não encontrado"), HttpStatusCode.InternalServerError);
                return false;
            }

            var usuarioMed = _servicoUsuarioMed.RetornaPorAuthUsuarioId(usuarioId);

            if (usuarioMed == null)
            {
                Mensagens.Add(new Exception("Usuário não encontrado"), HttpStatusCode.InternalServerError);
                return false;
            }

            // The template id comes from the view model and is attached as returned, with no
            // existence check.
            var laudoTemplate = _servicoLaudoTemplate.Retorna(laudoDigitado.LaudoTemplateId);

            // Typing time and last-change time are set separately from the same clock, so they can
            // differ by a few ticks.
            laudo.StatusLaudo = StatusLaudo.Digitado;
            laudo.DataDigitacao = DateTime.Now;
            laudo.UsuarioDigitacao = usuarioMed;
            laudo.LaudoTemplate = laudoTemplate;
            laudo.Html = laudoDigitado.Html;
            laudo.Descricao = laudoDigitado.Descricao;
            laudo.UltimaAlteracao = DateTime.Now;

            // The report update and its log entry share one transaction, so neither is kept
            // without the other.
            using (var sessao = Repositorio.AbrirSessao())
            {
                var repLaudo = sessao.GetRepositorio<Laudo>();
                var repLog = sessao.GetRepositorio<LogEntidade>();

                try
                {
                    sessao.IniciaTransacao();

                    repLaudo.Altera(laudo);
                    var logEntidade = GeraLog(laudo, usuarioMed.Login, TipoLog.Alteracao);

                    if (logEntidade != null)
                        repLog.Inclui(logEntidade);

                    sessao.CommitaTransacao();
                }
                catch (Exception ex)
                {
                    sessao.RollBackTransacao();
                    // Turns the database exception into a message on Mensagens; the caller only
                    // sees false.
                    TryTranslateErrorDataBase(laudo, ex);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Replaces the report's responsibles with the submitted ones, checks who may release each
        /// signature, and marks the report Laudado. Returns the merged instance, or null with a
        /// message.
        /// </summary>
        public Laudo FinalizarLaudo(LaudoFinalizadoViewModel laudoFinalizado, string usuarioLogin)
        {
            var laudo = Consulta(x => x.Id == laudoFinalizado.Id).FirstOrDefault();

            if (laudo == null)
            {
                Mensagens.Add("Laudo não encontrado");
                return null;
            }

            // The count checks run in order. An existing list of 1 and a new list of 0 gives the
            // removal message. An empty list before and after gives the nothing-included message.
            // A new list of 3 gives the limit message.
            if (laudo.Responsaveis.Count > 0 && laudoFinalizado.Responsaveis.Count == 0)
            {
                Mensagens.Add(new Exception("Não é possível remover todos os responsáveis do laudo"), HttpStatusCode.InternalServerError);
                return null;
            }

            if (laudoFinalizado.Responsaveis.Count == 0)
            {
                Mensagens.Add(new Exception("Nenhum responsável foi incluído"), HttpStatusCode.InternalServerError);
                return null;
            }

            if (laudoFinalizado.Responsaveis.Count > 2)
            {
                Mensagens.Add(new Exception("São permitidos somente dois responsáveis por laudo"), HttpStatusCode.InternalServerError);
                return null;
            }

            // Submitted responsibles are matched to stored ones by Id; an unmatched Id counts as a
            // new responsible.
            foreach (var responsavel in laudoFinalizado.Responsaveis)
            {
                var responsavelBase = laudo.Responsaveis.FirstOrDefault(x => x.Id == responsavel.Id);
                if (responsavelBase != null)
                {
                    // For a stored responsible, permission matters only when the flag changes,
                    // whether it is granted or withdrawn.
                    if (responsavelBase.PodeImprimirAssinatura != responsavel.PodeImprimirAssinatura)
                    {
                        // A responsible may always change their own flag; anyone else is checked
                        // by their user type.
                        if (responsavel.AssinaturaUsuarioMed.UsuarioMed.Login != usuarioLogin)
                        {
                            var usuarioMed = _servicoUsuarioMed.RetornaPorLogin(usuarioLogin);

                            // The switch compares exact strings, so a type with different casing
                            // falls to the default branch and is rejected.
                            switch (usuarioMed.Tipo)
                            {
                                case "Administrador":
                                    // Nothing follows in the loop body, so continue here has the
                                    // same effect as break in the other branches.
                                    continue;

                                case "Secretaria":
                                    // A Secretaria passes only if some link record pairs the
                                    // responsible's user as contracted party with this secretary.
                                    var contratado = _servicoContratadoSecretaria.Consulta(x => x.Contratado.Id == responsavel.AssinaturaUsuarioMed.UsuarioMed.Id && x.Secretaria.Id == usuarioMed.Id);

                                    if (contratado.Count == 0)
                                    {
                                        Mensagens.Add(new Exception("Somente a secretária do responsável ou o responsável pelo laudo pode liberar a assinatura"), HttpStatusCode.InternalServerError);
                                        return null;
                                    }

                                    break;

                                default:
                                    Mensagens.Add(new Exception("Somente o responsável pelo laudo pode liberar a assinatura"), HttpStatusCode.InternalServerError);
                                    return null;
                            }
                        }
                    }
                }
                else
                {
                    // A new responsible is checked only when it arrives with the flag set; adding
                    // one without release needs no permission.
                    if (responsavel.PodeImprimirAssinatura &&
                        responsavel.AssinaturaUsuarioMed.UsuarioMed.Login != usuarioLogin)
                    {
                        var usuarioMed = _servicoUsuarioMed.RetornaPorLogin(usuarioLogin);

                        switch (usuarioMed.Tipo)
                        {
                            case "Administrador":
                                break;

                            case "Secretaria":
                                var contratado = _servicoContratadoSecretaria.Consulta(x => x.Contratado.Id == responsavel.AssinaturaUsuarioMed.UsuarioMed.Id && x.Secretaria.Id == usuarioMed.Id);

                                if (contratado.Count == 0)
                                {
                                    Mensagens.Add(new Exception("Somente a secretária do responsável ou o responsável pelo laudo pode liberar a assinatura"), HttpStatusCode.InternalServerError);
                                    return null;
                                }

                                break;

                            default:
                                Mensagens.Add(new Exception("Somente o responsável pelo laudo pode liberar a assinatura"), HttpStatusCode.InternalServerError);
                                return null;
                        }
                    }
                }
            }

            // Back-references are set before the collection is swapped in, so each responsible
            // points at this report when merged.
            foreach (var item in laudoFinalizado.Responsaveis)
                item.Laudo = laudo;

            laudo.StatusLaudo = StatusLaudo.Laudado;
            laudo.Responsaveis = laudoFinalizado.Responsaveis;
            laudo.UltimaAlteracao = DateTime.Now;

            using (var sessao = Repositorio.AbrirSessao())
            {
                var repLaudo = sessao.GetRepositorio<Laudo>();
                var repLog = sessao.GetRepositorio<LogEntidade>();

                try
                {
                    sessao.IniciaTransacao();

                    // Merge returns the instance attached to the session; it is kept so the log
                    // and the return value use the persisted state.
                    laudo = repLaudo.Merge(laudo);

                    var logEntidade = GeraLog(laudo, usuarioLogin, TipoLog.Alteracao);

                    if (logEntidade != null)
                        repLog.Inclui(logEntidade);

                    sessao.CommitaTransacao();
                }
                catch (Exception ex)
                {
                    sessao.RollBackTransacao();

                    TryTranslateErrorDataBase(laudo, ex);
                    return null;
                }
            }

            return laudo;
        }

        /// <summary>
        /// Marks the report delivered, stamping time and delivering user, and saves it through the
        /// inherited Altera with that user's login.
        /// </summary>
        public bool EntregarLaudo(long laudoId, long usuarioId)
        {
            var laudo = Retorna(laudoId);
            var usuarioMed = _servicoUsuarioMed.RetornaPorAuthUsuarioId(usuarioId);

            if (usuarioMed == null)
            {
                Mensagens.Add(new Exception("Usuário não encontrado"), HttpStatusCode.InternalServerError);
                return false;
            }

            laudo.StatusLaudo = StatusLaudo.Entregue;
            laudo.DataEntrega = DateTime.Now;
            laudo.UsuarioEntrega = usuarioMed;

            return Altera(laudo, usuarioMed.Login);
        }

        public byte[] GerarLaudoPdf(long laudoId, bool todosLaudosAtendimento, long appDeployId)
        {
            var laudo = Retorna(laudoId);

            var laudos = new List<Laudo>() { laudo };

            if (todosLaudosAtendimento)
                laudos = Consulta(x => x.AtendimentoClinica.Id == laudo.AtendimentoClinica.Id);

            // appDeployId is passed through unchanged to the PDF service.
            return _servicoPdf.GerarLaudoPdf(laudo.AtendimentoClinica, laudos, appDeployId);
        }

        /// <summary>
        /// Validates a new report and inserts it with an inclusion log entry. The checks run in
        /// order: null request, empty HTML, more than two responsibles, signature permission, then
        /// an existing report for the same exam.
        /// </summary>
        public override bool Inclui(Laudo entidade, string loginUsuario)
        {
            if (entidade == null)
            {
                Mensagens.Add(new Exception("menu.mensagem.requisicao.vazia"), HttpStatusCode.NoContent);
                return false;
            }

            if (string.IsNullOrEmpty(entidade.Html))
            {
                Mensagens.Add(new Exception("O laudo não pode estar vazio"), HttpStatusCode.InternalServerError);
                return false;
            }

            if (entidade.Responsaveis.Count > 2)
            {
                Mensagens.Add(new Exception("São permitidos somente dois responsáveis por laudo"), HttpStatusCode.InternalServerError);
                return false;
            }

            // Only responsibles that arrive with the flag set need permission here, since a new
            // report has no earlier flag state to compare.
            foreach (var responsavel in entidade.Responsaveis.Where(x => x.PodeImprimirAssinatura))
            {
                if (responsavel.AssinaturaUsuarioMed.UsuarioMed.Login != loginUsuario)
                {
                    var usuarioMed = _servicoUsuarioMed.RetornaPorLogin(loginUsuario);

                    switch (usuarioMed.Tipo)
                    {
                        case "Administrador":
                            break;

                        case "Secretaria":
                            var contratado = _servicoContratadoSecretaria.Consulta(x => x.Contratado.Id == responsavel.AssinaturaUsuarioMed.UsuarioMed.Id && x.Secretaria.Id == usuarioMed.Id);

                            if (contratado.Count == 0)
                            {
                                Mensagens.Add(new Exception("Somente a secretária do responsável ou o responsável pelo laudo pode liberar a assinatura"), HttpStatusCode.InternalServerError);
                                return false;
                            }

                            break;

                        default:
                            Mensagens.Add(new Exception("Somente o responsável pelo laudo pode liberar a assinatura"), HttpStatusCode.InternalServerError);
                            return false;
                    }
                }
            }

            // One exam can have at most one report; reports without an exam skip this check.
            if (entidade.AtendimentoClinicaExame != null)
            {
                var laudo = Consulta(x => x.AtendimentoClinicaExame.Id == entidade.AtendimentoClinicaExame.Id).FirstOrDefault();

                if (laudo != null)
                {
                    Mensagens.Add(new Exception("Já existe um laudo cadastrado para esse exame"), HttpStatusCode.InternalServerError);
                    return false;
                }
            }

            // The expected delivery date is worked out by the holiday service from the current
            // time and the fixed argument 24.
            entidade.DataPrevisaoEntrega = _servicoFeriado.CalculaPrazo(DateTime.Now, 24);
            // The incoming visit is replaced by the stored one loaded by Id, so the request must
            // carry a visit with a valid Id.
            entidade.AtendimentoClinica = _servicoAtendimentoClinica.Retorna(entidade.AtendimentoClinica.Id);

            if (!Validacoes(entidade)) return false;
            // A creation date sent by the caller is kept; only a missing one is filled with now.
            entidade.CriadoEm = entidade.CriadoEm ?? DateTime.Now;
            entidade.UltimaAlteracao = DateTime.Now;

            using (var sessao = Repositorio.AbrirSessao())
            {
                var repLaudo = sessao.GetRepositorio<Laudo>();
                var repLogEntidade = sessao.GetRepositorio<LogEntidade>();

                try
                {
                    sessao.IniciaTransacao();

                    repLaudo.Inclui(entidade);

                    var logEntidade = GeraLog(entidade, loginUsuario, TipoLog.Inclusao);

                    if (logEntidade != null)
                        repLogEntidade.Inclui(logEntidade);

                    sessao.CommitaTransacao();
                }
                catch (Exception ex)
                {
                    sessao.RollBackTransacao();
                    TryTranslateErrorDataBase(entidade, ex);
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Updates an existing report. The stored copy is loaded first so each responsible's flag
        /// can be compared with its saved value.
        /// </summary>
        public override Laudo Merge(Laudo entidade, string loginUsuario)
        {
            var laudo = Retorna(entidade.Id);

            // The cast yields null both when linking returns nothing and when it returns something
            // other than a Laudo; either case is treated as not found.
            entidade = entidade.VincularColecoes() as Laudo;

            if (entidade == null)
            {
                Mensagens.Add(new Exception("menu.mensagem.registro.nao.encontrado"), HttpStatusCode.NotFound);
                return null;
            }

            if (string.IsNullOrEmpty(entidade.Html))
            {
                Mensagens.Add(new Exception("O laudo não pode estar vazio"), HttpStatusCode.InternalServerError);
                return null;
            }

            if (entidade.Responsaveis.Count > 2)
            {
                Mensagens.Add(new Exception("São permitidos somente dois responsáveis por laudo"), HttpStatusCode.InternalServerError);
                return null;
            }

            foreach (var responsavel in entidade.Responsaveis)
            {
                // If no stored report exists, every responsible is compared against false, so only
                // those with the flag set are checked.
                var responsavelBase = laudo?.Responsaveis.FirstOrDefault(x => x.Id == responsavel.Id);
                // A responsible already on the report who changes the flag, or a new one who has it set.
                if ((responsavelBase?.PodeImprimirAssinatura ?? false) != responsavel.PodeImprimirAssinatura)
                {
                    if (responsavel.AssinaturaUsuarioMed.UsuarioMed.Login != loginUsuario)
                    {
                        var usuarioMed = _servicoUsuarioMed.RetornaPorLogin(loginUsuario);

                        switch (usuarioMed.Tipo)
                        {
                            case "Administrador":
                                break;

                            case "Secretaria":
                                var contratado = _servicoContratadoSecretaria.Consulta(x => x.Contratado.Id == responsavel.AssinaturaUsuarioMed.UsuarioMed.Id && x.Secretaria.Id == usuarioMed.Id);

                                if (contratado.Count == 0)
                                {
                                    Mensagens.Add(new Exception("Somente a secretária do responsável ou o responsável pelo laudo pode liberar a assinatura"), HttpStatusCode.InternalServerError);
                                    return null;
                                }

                                break;

                            default:
                                Mensagens.Add(new Exception("Somente o responsável pelo laudo pode liberar a assinatura"), HttpStatusCode.InternalServerError);
                                return null;
                        }
                    }
                }
            }

            // Existence is confirmed here before validation and saving, which is what turns an
            // unknown Id into NotFound.
            if (Retorna(entidade.Id) == null)
            {
                Mensagens.Add(new Exception("menu.mensagem.registro.nao.encontrado"), HttpStatusCode.NotFound);
                return null;
            }

            if (!Validacoes(entidade)) return null;

            entidade.UltimaAlteracao = DateTime.Now;

            using (var sessao = Repositorio.AbrirSessao())
            {
                var repLaudo = sessao.GetRepositorio<Laudo>();
                var repLogEntidade = sessao.GetRepositorio<LogEntidade>();

                try
                {
                    sessao.IniciaTransacao();

                    // The report and its log share one transaction; the merged instance is
                    // returned to the caller.
                    entidade = repLaudo.Merge(entidade);

                    var logEntidade = GeraLog(entidade, loginUsuario, TipoLog.Alteracao);

                    if (logEntidade != null)
                        repLogEntidade.Inclui(logEntidade);

                    sessao.CommitaTransacao();
                }
                catch (Exception ex)
                {
                    sessao.RollBackTransacao();
                    TryTranslateErrorDataBase(entidade, ex);
                    return null;
                }
            }

            return entidade;
        }

        /// <summary>
        /// Projects a report into the typing screen model, with visit, patient, requesting
        /// professional, exam, HTML and description.
        /// </summary>
        public LaudoDigitadoViewModel RetornaLaudoDigitado(long laudoId)
        {
            var laudo = Retorna(laudoId);

            var result = new LaudoDigitadoViewModel()
            {
                Id = laudo.Id,
                AtendimentoId = laudo.AtendimentoClinica.Id,
                BeneficiarioNome = laudo.AtendimentoClinica.Beneficiario.Nome,
                ProfissionalNome = laudo.AtendimentoClinica.ProfissionalSolicitante?.Nome,
                AtendimentoData = laudo.AtendimentoClinica.DataAtendimento,
                LaudoTemplate = laudo.LaudoTemplate,
                Exame = laudo.AtendimentoClinicaExame?.Exame,
                Html = laudo.Html,
                Descricao = laudo.Descricao
            };

            // The view model holds the same template object as the loaded report, so clearing its
            // HTML and exam list also changes that loaded object.
            if (result.LaudoTemplate != null)
            {
                result.LaudoTemplate.Html = null;
                result.LaudoTemplate.Exames = null;
            }

            return result;
        }

        /// <summary>
        /// Projects a report into the finalising screen model using the report's own responsibles
        /// collection.
        /// </summary>
        public LaudoFinalizadoViewModel RetornaLaudoFinalizado(long laudoId)
        {
            var laudo = Retorna(laudoId);

            var result = new LaudoFinalizadoViewModel()
            {
                Id = laudo.Id,
                Responsaveis = laudo.Responsaveis
            };

            // Clearing each back-reference removes the report → responsible → report loop that
            // FinalizarLaudo creates. Removing the signature image drops the image data, and both
            // changes apply to the loaded entities themselves.
            foreach (var responsavel in result.Responsaveis)
            {
                responsavel.Laudo = null;
                responsavel.AssinaturaUsuarioMed.Imagem = null;
            }

            return result;
        }
    }
}
