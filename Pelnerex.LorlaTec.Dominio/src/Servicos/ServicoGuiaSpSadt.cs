/*
 * Manages SP/SADT guides on top of the generic CRUD service. It validates and stores guides,
 * groups the procedures requested during an attendance into one open guide per procedure group,
 * and sends guides to the TISS integration for authorization, status checks, cancellation and lot
 * submission. It also removes lots, imports authorizations found through the integration, and
 * produces PDFs and a production report. Most public methods load entities through the injected
 * services, add a message to Mensagens and return false or null at the first problem, then persist
 * with Salva, Inclui or Altera. Prestador guide numbers, transaction sequentials and lot numbers
 * all come from the shared sequence service, and integration errors replace this service's
 * Mensagens with the integration service's messages.
 */
using Pelnerex.LorlaTec.Dominio.Entidades;
using Pelnerex.LorlaTec.Dominio.Integracao;
using Pelnerex.LorlaTec.Dominio.ObjetosValor;
using Pelnerex.LorlaTec.Dominio.Pdf;
using Pelnerex.LorlaTec.Dominio.ViewModels;
using Pelnerex.Dratarel.Integracao.ViewModels.Integracao.Beneficiario.ProcedimentoSemExecucao;
using Procedimento = Pelnerex.LorlaTec.Dominio.Entidades.Procedimento;
using Fenbetec.Auth.Dominio.ViewModels;
using Fenbetec.Dominio;
using Fenbetec.Dominio.Entidades;
using Fenbetec.Dominio.Extensoes;
using Fenbetec.Dominio.Repositorios;
using Fenbetec.Dominio.Servicos;
using Fenbetec.Dominio.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Net;

namespace Pelnerex.LorlaTec.Dominio.Servicos
{
    /// <summary>
    /// Guide service whose Consulta, Retorna, Salva, Inclui, Altera, Exclui and Mensagens come from
    /// ServicoCrud; the methods below layer guide rules and integration calls over them.
    /// </summary>
    public class ServicoGuiaSpSadt : ServicoCrud<GuiaSpSadt>
    {
        /// <summary>
        /// Collaborators are kept for the lifetime of the service; none of them is replaced after
        /// construction.
        /// </summary>
        private readonly ServicoProcedimentoRecorrente _servicoProcedimentoRecorrente;
        private readonly ServicoConsulta<Atendimento> _servicoAtendimento;
        private readonly ServicoProcedimento _servicoProcedimento;
        /// <summary>
        /// Single source of NumeroGuiaPrestador, SequencialTransacao and NumeroLote values for
        /// every method in this class.
        /// </summary>
        private readonly ServicoSequence _servicoSequence;
        /// <summary>
        /// Used for lot removal and for the external query of procedures without execution; its
        /// Mensagens is inspected after RemoveLote.
        /// </summary>
        private readonly IServicoIntegracao _servicoIntegracao;
        /// <summary>
        /// Used for authorization, status, cancellation and lot calls; after each call its
        /// Mensagens is checked with HasErro and copied over this service's Mensagens on error.
        /// </summary>
        private readonly IServicoIntegracaoTiss _servicoIntegracaoTiss;
        private readonly ServicoProcedimentoSolicitado _servicoProcedimentoSolicitado;
        private readonly ServicoContratadoConvenio _servicoContratadoConvenio;
        private readonly ServicoConsulta<ProcedimentoExecutado> _servicoProcedimentoExecutado;
        private readonly ServicoConsulta<BeneficiarioConvenio> _servicoBeneficiarioConvenio;
        private readonly ServicoConsulta<Beneficiario> _servicoBeneficiario;
        private readonly ServicoProfissional _servicoProfissional;
        private readonly ServicoEquipeSadt _servicoEquipeSadt;
        private readonly IServicoPdf _servicoPdf;
        private readonly ServicoUsuarioMed _servicoUsuarioMed;
        private readonly ServicoContratadoProcedimento _servicoContratadoProcedimento;
        private readonly ServicoCbo _servicoCbo;
        private readonly ServicoAtendimentoClinica _servicoAtendimentoClinica;
        private readonly ServicoJustificativaProcedimento _servicoJustificativaProcedimento;

        /// <summary>
        /// Receives every collaborator by injection and hands only the repository helper to the
        /// base CRUD service.
        /// </summary>
        public ServicoGuiaSpSadt(IRepositorioHelper repositorioHelper,
                                 ServicoProcedimentoRecorrente servicoProcedimentoRecorrente,
                                 ServicoConsulta<Atendimento> servicoAtendimento,
                                 ServicoSequence servicoSequence,
                                 ServicoProcedimento servicoProcedimento,
                                 IServicoIntegracao servicoIntegracao,
                                 IServicoIntegracaoTiss servicoIntegracaoTiss,
                                 ServicoProcedimentoSolicitado servicoProcedimentoSolicitado,
                                 ServicoContratadoConvenio servicoContratadoConvenio,
                                 ServicoConsulta<ProcedimentoExecutado> servicoProcedimentoExecutado,
                                 ServicoConsulta<BeneficiarioConvenio> servicoBeneficiarioConvenio,
                                 ServicoConsulta<Beneficiario> servicoBeneficiario,
                                 ServicoProfissional servicoProfissional,
                                 IServicoPdf servicoPdf,
                                 ServicoEquipeSadt servicoEquipeSadt,
                                 ServicoUsuarioMed servicoUsuarioMed,
                                 ServicoContratadoProcedimento servicoContratadoProcedimento,
                                 ServicoCbo servicoCbo,
                                 ServicoAtendimentoClinica servicoAtendimentoClinica,
                                 ServicoJustificativaProcedimento servicoJustificativaProcedimento) : base(repositorioHelper)
        {
            _servicoProcedimentoRecorrente = servicoProcedimentoRecorrente;
            _servicoAtendimento = servicoAtendimento;
            _servicoSequence = servicoSequence;
            _servicoProcedimento = servicoProcedimento;
            _servicoIntegracao = servicoIntegracao;
            _servicoIntegracaoTiss = servicoIntegracaoTiss;
            _servicoProcedimentoSolicitado = servicoProcedimentoSolicitado;
            _servicoContratadoConvenio = servicoContratadoConvenio;
            _servicoProcedimentoExecutado = servicoProcedimentoExecutado;
            _servicoBeneficiarioConvenio = servicoBeneficiarioConvenio;
            _servicoBeneficiario = servicoBeneficiario;
            _servicoProfissional = servicoProfissional;
            _servicoEquipeSadt = servicoEquipeSadt;
            _servicoPdf = servicoPdf;
            _servicoUsuarioMed = servicoUsuarioMed;
            _servicoContratadoProcedimento = servicoContratadoProcedimento;
            _servicoCbo = servicoCbo;
            _servicoAtendimentoClinica = servicoAtendimentoClinica;
            _servicoJustificativaProcedimento = servicoJustificativaProcedimento;
        }

        /// <summary>
        /// Override of the base validation that rejects duplicate guide numbers; both checks always
        /// run, so a guide can collect two messages in one call.
        /// </summary>
        public override bool Valida(GuiaSpSadt entidade)
        {
            var valido = true;

            // Runs before the duplicate checks; whatever it returns is not used here.
            entidade.TodosProcedimentosSolicitadosComGlosa();

            // The prestador number must be unique across all guides; excluding the guide's own Id
            // lets an existing guide be saved again without matching itself.
            if (Consulta(x => x.NumeroGuiaPrestador == entidade.NumeroGuiaPrestador && x.Id != entidade.Id).Count > 0)
            {
                // The message key is the camelCase property name, so the error is tied to that
                // field.
                this.Mensagens.Add(entidade.GetPropertyName(x => x.NumeroGuiaPrestador).FromPascalToCamelCase(), "Nº da guia no Prestador já cadastrado!", null);
                valido = false;
            }
            // The operator number is checked only when it has text, and only among guides of the
            // same convênio; for example operator number "X" on guide 10 in convênio 3 clashes
            // with guide 11 in convênio 3 but not with a guide in convênio 4.
            if (!string.IsNullOrWhiteSpace(entidade.NumeroGuiaOperadora) && Consulta(x => x.NumeroGuiaOperadora == entidade.NumeroGuiaOperadora && x.BeneficiarioConvenio.Convenio.Id == entidade.BeneficiarioConvenio.Convenio.Id && x.Id != entidade.Id).Count > 0)
            {
                this.Mensagens.Add(entidade.GetPropertyName(x => x.NumeroGuiaOperadora).FromPascalToCamelCase(), "Nº da Guia na Operadora já cadastrado!", null);
                valido = false;
            }

            return valido;
        }

        /// <summary>
        /// Saves through the base service and, only when that succeeds, refreshes the recurring
        /// procedures for the guide; a failed save leaves them untouched.
        /// </summary>
        public override bool Salva(GuiaSpSadt entidade, string loginUsuario)
        {
            var result = base.Salva(entidade, loginUsuario);

            if (result == true)
            {
                _servicoProcedimentoRecorrente.AtualizaProcedimentosRecorrentes(entidade, loginUsuario);
            }

            return result;
        }
      
        /// <summary>
        /// Decides whether the guide may be cancelled by the selected contractor, adding the reason
        /// to Mensagens when it may not.
        /// </summary>
        public bool PodeCancelar(GuiaSpSadt entidade, long contratadoSelecionadoId)
        {
            // Any status other than NaoCancelado blocks; the message is a key built from the
            // status name, e.g. Cancelado gives "main.guiaSpSadt.statusCancelamento.cancelado".
            if (entidade.StatusGuia.StatusCancelamento != StatusCancelamento.NaoCancelado)
            {
                Mensagens.Add(new Exception("main.guiaSpSadt.statusCancelamento." + entidade.StatusGuia.StatusCancelamento.ToString().FromPascalToCamelCase()), HttpStatusCode.InternalServerError, null);
                return false;
            }

            // Executions without an executing contractor are ignored, so a guide with no
            // executions, or only executions by the selected contractor, passes this check.
            if (entidade.ProcedimentosExecutados.Any(x => x.ContratadoConvenioExecutante != null && x.ContratadoConvenioExecutante.Contratado.Id != contratadoSelecionadoId))
            {
                Mensagens.Add(new Exception("A Guia SP/SADT contem procedimento(s) executado(s). Somente o contratado executante pode cancelar!"), HttpStatusCode.InternalServerError, null);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Same pattern as Salva: recurring procedures are refreshed only after a successful
        /// include.
        /// </summary>
        public override bool Inclui(GuiaSpSadt entidade, string loginUsuario)
        {
            var result = base.Inclui(entidade, loginUsuario);

            if (result == true)
            {
                _servicoProcedimentoRecorrente.AtualizaProcedimentosRecorrentes(entidade, loginUsuario);
            }

            return result;
        }

        /// <summary>
        /// Reconciles the procedure list from an attendance screen with the attendance's open
        /// guides: each item is created, added, removed or updated, and every branch saves at once,
        /// so items handled before a failure stay persisted.
        /// </summary>
        public bool SolicitacaoGuiaSpSadt(long atendimentoId, IList<ProcedimentoAtendimentoViewModel> entidade, string usuarioLogin)
        {
            var atendimento = _servicoAtendimento.Retorna(atendimentoId);

            if (atendimento == null)
            {
                Mensagens.Add(new Exception("Não foi possível recuperar o Atendimento!"), HttpStatusCode.InternalServerError, null);
                return false;
            }

            // A missing beneficiary-convênio is accepted only when the consultation's convênio has
            // no integration system.
            if (atendimento.GuiaConsulta.BeneficiarioConvenio == null && atendimento.GuiaConsulta.ContratadoConvenio.Convenio.SistemaIntegracao != SistemaIntegracao.Nenhum)
            {
                Mensagens.Add(new Exception("Não foi possível recuperar o Beneficiario!"), HttpStatusCode.InternalServerError, null);
                return false;
            }

            // Keeps items with a procedure, not yet integrated, and either a positive quantity or
            // a link to a stored request; an item with quantity 0 and no request id is dropped,
            // while quantity 0 with request id 55 is kept so it can be removed.
            var procedimentos = entidade.Where(x => x.Procedimento != null && x.StatusIntegracao == StatusIntegracao.Nenhum && (x.QuantidadeSolicitada > 0 || x.ProcedimentoSolicitadoId.HasValue)).ToList();

            if (!procedimentos.Any())
            {
                Mensagens.Add(new Exception("Nenhum procedimento foi encontrado!"), HttpStatusCode.InternalServerError, null);
                return false;
            }

            foreach (var item in procedimentos)
            {
                // The procedure is reloaded so its stored procedure group drives the lookup of the
                // open guide.
                var procedimento = _servicoProcedimento.Retorna(item.Procedimento.Id);

                if (procedimento == null)
                {
                    Mensagens.Add(new Exception("Procedimento não foi encontrado!"), HttpStatusCode.InternalServerError, null);
                    return false;
                }

                // Null means no open guide for this attendance and group yet, which leads to the
                // create branch.
                var guia = RetornaGrupoGuiaExistente(procedimento, atendimentoId);

                #region < Cria >
                // New guide copying beneficiary, convênio and contractor data from the
                // attendance's consultation guide; the consultation's executing professional and
                // CBO become the requesting professional and CBO here.
                if (guia == null)
                {
                    guia = new GuiaSpSadt()
                    {
                        GuiaConsultaId = atendimento.GuiaConsulta.Id,
                        AtendimentoId = atendimento.Id,
                        NumeroGuiaPrincipal = atendimento.GuiaConsulta.NumeroGuiaOperadora,// guardar o número da guia principal
                        Beneficiario = atendimento.GuiaConsulta.Beneficiario,
                        BeneficiarioConvenio = atendimento.GuiaConsulta.BeneficiarioConvenio,
                        AtendimentoRn = atendimento.GuiaConsulta.AtendimentoRn,
                        IndicacaoAcidente = atendimento.GuiaConsulta.IndicacaoAcidente,
                        ContratadoConvenioSolicitante = atendimento.GuiaConsulta.ContratadoConvenio,
                        ProfissionalSolicitante = atendimento.GuiaConsulta.ProfissionalExecutante,
                        CboProfissionalSolicitante = atendimento.GuiaConsulta.CboProfissionalExecutante,
                        CaraterAtendimento = atendimento.CaraterAtendimento,
                        IndicacaoClinica = atendimento.IndicacaoClinica,
                        TipoAtendimento = atendimento.TipoAtendimento,
                        GrupoProcedimento = item.Procedimento.GrupoProcedimento,
                    };

                    // Authorized and executed quantities start at zero for a fresh request.
                    guia.AddProcedimentoSolicitado(item.Procedimento, item.QuantidadeSolicitada, 0, 0, null, item.DataUltimaExecucao);

                    // A number is drawn only when the guide has none, so an existing prestador
                    // number is never replaced; the same rule repeats in each branch below.
                    if (guia.NumeroGuiaPrestador == null)
                    {
                        guia.NumeroGuiaPrestador = _servicoSequence.GetNextNumeroGuiaPrestador();
                    }

                    // Saving also refreshes recurring procedures; the loop then moves to the next
                    // item.
                    Salva(guia, usuarioLogin);

                    continue;
                }
                #endregion

                // A null result means this item is not yet part of the open guide and is added in
                // the include branch.
                var procedimentoSolicitado = guia.RetornaProcedimentoSolicitado(item.ProcedimentoSolicitadoId);

                #region < Inclui >
                if (procedimentoSolicitado == null)
                {
                    procedimentoSolicitado = guia.AddProcedimentoSolicitado(item.Procedimento, item.QuantidadeSolicitada, 0, 0, null, item.DataUltimaExecucao);

                    // The guide's group is set from the reloaded procedure, the same group used to
                    // find the guide.
                    guia.GrupoProcedimento = procedimento.GrupoProcedimento;

                    if (guia.NumeroGuiaPrestador == null)
                    {
                        guia.NumeroGuiaPrestador = _servicoSequence.GetNextNumeroGuiaPrestador();
                    }
                    Salva(guia, usuarioLogin);

                    continue;
                }
                #endregion

                #region < Exclui >
                // A zero quantity on a stored request removes it from the guide.
                if (item.QuantidadeSolicitada == 0)
                {
                    guia.RemoveProcedimentoSolicitado(procedimentoSolicitado);

                    // When the last request is removed the whole guide is deleted; a null result
                    // from Exclui ends the call with false, leaving earlier items already saved.
                    if (guia.ProcedimentosSolicitados.Count == 0 && Exclui(guia.Id, usuarioLogin) == null)
                    {
                        return false;
                    }

                    // A guide that became empty was deleted above, so there is nothing left to
                    // save.
                    if (guia.ProcedimentosSolicitados.Count == 0)
                    {
                        continue;
                    }

                    // This runs only when the guide still has procedures, so it is saved again.
                    if (guia.NumeroGuiaPrestador == null)
                    {
                        guia.NumeroGuiaPrestador = _servicoSequence.GetNextNumeroGuiaPrestador();
                    }
                    Salva(guia, usuarioLogin);

                    continue;
                }
                #endregion

                #region <Altera >
                // Update branch, reached only for a stored request with a nonzero quantity:
                // quantity and last execution date are overwritten with the item's values.
                procedimentoSolicitado.QuantidadeSolicitada = item.QuantidadeSolicitada;
                procedimentoSolicitado.DataUltimaExecucao = item.DataUltimaExecucao;

                if (guia.NumeroGuiaPrestador == null)
                {
                    guia.NumeroGuiaPrestador = _servicoSequence.GetNextNumeroGuiaPrestador();
                }
                Salva(guia, usuarioLogin);
                #endregion
            }

            // Reached after all items are processed; messages from the Salva calls in the loop
            // stay in Mensagens without changing this result.
            return true;
        }

        /// <summary>
        /// Finds the open guide of an attendance for the procedure's group; once a guide is
        /// integrated it stops matching, so later requests for that group start a new guide, and if
        /// several match the first is used.
        /// </summary>
        public GuiaSpSadt RetornaGrupoGuiaExistente(Procedimento procedimento, long atendimentoId)
        {
            return Consulta(x =>
                x.AtendimentoId == atendimentoId &&
                x.GrupoProcedimento.Id == procedimento.GrupoProcedimento.Id &&
                x.StatusGuia.StatusIntegracao == StatusIntegracao.Nenhum).FirstOrDefault();
        }

        /// <summary>
        /// Sends every non-integrated guide of the attendance to TISS in turn, adding one status
        /// entry per guide; it stops at the first failure, and guides sent before it keep their new
        /// status.
        /// </summary>
        public bool AutorizarGuiaSpSadt(long atendimentoId, string usuarioLogin, out List<StatusIntegracaoGuiasViewModel> statusVm, bool autoGerado = false)
        {
            statusVm = new List<StatusIntegracaoGuiasViewModel>();

            var guiasSpSadt = GetGuiaSpSadtSemIntegracao(atendimentoId).ToList();

            if (guiasSpSadt.Count == 0)
            {
                Mensagens.Add(new Exception("Sem guias para autorização!"), HttpStatusCode.InternalServerError, null);
                return false;
            }

            foreach (var guiaSpSadt in guiasSpSadt)
            {
                // A guide without requested procedures aborts the whole run, including guides not
                // yet sent.
                if (!guiaSpSadt.ProcedimentosSolicitados.Any())
                {
                    Mensagens.Add(new Exception("Nenhum procedimento foi encontrado para autorização!"), HttpStatusCode.InternalServerError, null);
                    return false;
                }

                // Each guide gets its own new transaction sequential before its request is sent.
                guiaSpSadt.SequencialTransacao = _servicoSequence.GetNextSequencialTransacao();

                ContratadoConvenio contratadoConvenio = null;
                if (autoGerado)
                {
                    contratadoConvenio = guiaSpSadt.ContratadoConvenioSolicitante;
                    foreach (var procedimento in guiaSpSadt.ProcedimentosSolicitados)
                    {
                        guiaSpSadt.AddProcedimentoExecutado(procedimento.Id, contratadoConvenio, procedimento.QuantidadeSolicitada, DateTime.Now, DateTime.Now);
                    }
                }

                _servicoIntegracaoTiss.SolicitacaoGuiaSpSadt(guiaSpSadt, contratadoConvenio, usuarioLogin);

                // Altera runs before the integration errors are checked, so whatever status the
                // integration wrote to the guide is stored even when it also reported errors.
                if (!Altera(guiaSpSadt, usuarioLogin))
                {
                    return false;
                }

                if (_servicoIntegracaoTiss.Mensagens.HasErro())
                {
                    Mensagens = _servicoIntegracaoTiss.Mensagens;
                    return false;
                }

                // Records the integration status description, the numeric solicitation status and
                // the matching HTTP status code for this guide.
                statusVm.Add(new StatusIntegracaoGuiasViewModel(guiaSpSadt.StatusGuia.StatusIntegracao.GetDescription(), (int)guiaSpSadt.StatusGuia.StatusSolicitacao, guiaSpSadt.StatusGuia.RetornaStatusCodeStatusSolicitacao()));
            }

            return true;
        }

        /// <summary>
        /// Open guides of the attendance; a null query result becomes an empty list, so callers can
        /// count without a null check.
        /// </summary>
        private List<GuiaSpSadt> GetGuiaSpSadtSemIntegracao(long atendimentoId)
        {
            return Consulta(x => x.AtendimentoId == atendimentoId && x.StatusGuia.StatusIntegracao == StatusIntegracao.Nenhum) ?? new List<GuiaSpSadt>();
        }

        /// <summary>
        /// Builds a standalone guide with no attendance or consultation from the execution screen,
        /// checks each reference in turn, includes it, sends it to TISS and stores the result; the
        /// out guide stays null if any check fails.
        /// </summary>
        public bool SolicitacaoGuiaSpSadtSemSenha(ExecucaoSpSadtViewModel entidade, string usuarioLogin, out GuiaSpSadt guiaSpSadt)
        {
            guiaSpSadt = null;

            if (!entidade.ProcedimentosPermitidos.Any())
            {
                Mensagens.Add(new Exception("Não foi selecionado nenhum procedimento!"), HttpStatusCode.InternalServerError, null);
                return false;
            }

            var beneficiario = _servicoBeneficiario.Retorna(entidade.Beneficiario.Id);

            if (beneficiario == null)
            {
                Mensagens.Add(new Exception("Beneficiário inválido!"), HttpStatusCode.InternalServerError, null);
                return false;
            }

            var beneficiarioConvenio = _servicoBeneficiarioConvenio.Retorna(entidade.BeneficiarioConvenio.Id);

            // The card must belong to the chosen beneficiary; for example beneficiary 7 with a
            // card owned by beneficiary 8 is rejected.
            if (beneficiarioConvenio == null || beneficiarioConvenio.Beneficiario.Id != beneficiario.Id)
            {
                Mensagens.Add(new Exception("Beneficiário e Convênio inválido!"), HttpStatusCode.InternalServerError, null);
                return false;
            }

            // The contractor and convênio link found here serves both as requesting contractor of
            // the guide and as executing contractor of its executions.
            var contratadoConvenio = _servicoContratadoConvenio.Consulta(x => x.Convenio.Id == entidade.Convenio.Id && x.Contratado.Id == entidade.ContratadoExecutante.Id).FirstOrDefault();

            if (contratadoConvenio == null)
            {
                Mensagens.Add(new Exception("Contratado e Convênio inválido!"), HttpStatusCode.InternalServerError, null);
                return false;
            }

            var profissionalSolicitante = _servicoProfissional.Retorna(entidade.ProfissionalSolicitante.Id);

            if (profissionalSolicitante == null)
            {
                Mensagens.Add(new Exception("Profissional Solicitante inválido!"), HttpStatusCode.InternalServerError, null);
                return false;
            }

            // The CBO must be one registered for the requesting professional; its Cbo is what goes
            // on the guide.
            var profissionalCbo = profissionalSolicitante.GetProfissionalCbo(entidade.CboProfissionalSolicitante.Id);

            if (profissionalCbo == null)
            {
                Mensagens.Add(new Exception("Profissional Solicitante e CBO inválido!"), HttpStatusCode.InternalServerError, null);
                return false;
            }

            var sequencialTransacao = _servicoSequence.GetNextSequencialTransacao();

            guiaSpSadt = new GuiaSpSadt()
            {
                GuiaConsultaId = null,
                AtendimentoId = null,
                NumeroGuiaPrincipal = null,
                Beneficiario = beneficiario,
                BeneficiarioConvenio = beneficiarioConvenio,
                AtendimentoRn = entidade.AtendimentoRn,
                IndicacaoAcidente = entidade.IndicacaoAcidente,
                ContratadoConvenioSolicitante = contratadoConvenio,
                ProfissionalSolicitante = profissionalSolicitante,
                CboProfissionalSolicitante = profissionalCbo.Cbo,
                CaraterAtendimento = entidade.CaraterAtendimento,
                IndicacaoClinica = entidade.IndicacaoClinica,
                TipoAtendimento = entidade.TipoAtendimento,
                SequencialTransacao = sequencialTransacao,
                NumeroGuiaPrestador = _servicoSequence.GetNextNumeroGuiaPrestador()
            };

            // True when all selected procedures share one requested quantity above 2: [3,3,3]
            // gives true, [2,2] gives false because 2 is not above 2, and [3,4] gives false
            // because there are two groups. The earlier empty check keeps Max from running on an
            // empty list.
            var cascader = entidade.ProcedimentosPermitidos.GroupBy(x => x.QuantidadeSolicitada).Count() == 1 && entidade.ProcedimentosPermitidos.Max(x => x.QuantidadeSolicitada) > 2;

            foreach (var item in entidade.ProcedimentosPermitidos)
            {
                // An item that points to a stored request is moved into the new guide: it is
                // copied, executed, and removed from its old guide, whatever cascader says.
                if (item.ProcedimentoSolicitadoId > 0)
                {
                    var guiaSpSadtBd = Retorna(item.GuiaSpSadt.Id);

                    var procedimentoSolicitadoBd = guiaSpSadtBd.RetornaProcedimentoSolicitado(item.ProcedimentoSolicitadoId);

                    var procedimentoSolicitado = guiaSpSadt.AddProcedimentoSolicitado(procedimentoSolicitadoBd.Procedimento, item.QuantidadeSolicitada, 0, 0, null, null);

                    // The executed quantity comes from the stored request, while the copied
                    // request uses the item's quantity.
                    guiaSpSadt.AddProcedimentoExecutado(procedimentoSolicitado, contratadoConvenio, procedimentoSolicitadoBd.QuantidadeSolicitada, DateTime.Now, DateTime.Now);

                    guiaSpSadtBd.RemoveProcedimentoSolicitado(procedimentoSolicitadoBd);

                    // The old guide is saved here, before the new guide is included, so the
                    // removal is already stored if the include below fails.
                    Altera(guiaSpSadtBd, usuarioLogin);

                    continue;
                }

                var procedimentoSolicitado2 = guiaSpSadt.AddProcedimentoSolicitado(item.Procedimento, item.QuantidadeSolicitada, 0, 0, null, null);

                // When cascader is true, new procedures are only requested, with no execution yet.
                if (!cascader)
                {
                    guiaSpSadt.AddProcedimentoExecutado(procedimentoSolicitado2, contratadoConvenio, item.QuantidadeSolicitada, DateTime.Now, DateTime.Now);
                }

            }

            // The guide is persisted first; the integration result is stored afterwards by Altera.
            if (!Inclui(guiaSpSadt, usuarioLogin))
            {
                return false;
            }

            _servicoIntegracaoTiss.SolicitacaoGuiaSpSadt(guiaSpSadt, contratadoConvenio, usuarioLogin);

            // As in authorization, the guide is saved before integration errors are checked.
            if (!Altera(guiaSpSadt, usuarioLogin))
            {
                return false;
            }

            if (_servicoIntegracaoTiss.Mensagens.HasErro())
            {
                Mensagens = _servicoIntegracaoTiss.Mensagens;
                return false;
            }

            // The resulting integration status description is returned to the caller through
            // Mensagens on success too.
            Mensagens.Add(new Exception(guiaSpSadt.StatusGuia.StatusIntegracao.GetDescription()), HttpStatusCode.InternalServerError, null);
            return true;
        }

        /// <summary>
        /// Cancels the guide that holds the given requested procedure, locally when the convênio
        /// has no integration and through TISS otherwise.
        /// </summary>
        public bool CancelaGuiaSpSadt(long procedimentoSolicitadoId, long contratadoSelecionado, string usuarioLogin, string justificativaCancelamento, out GuiaSpSadt guiaSpSadt)
        {
            guiaSpSadt = null;

            var procedimentoSolicitado = _servicoProcedimentoSolicitado.Retorna(procedimentoSolicitadoId);

            #region < IFs >
            if (procedimentoSolicitado == null)
            {
                Mensagens.Add(new Exception("Procedimento Solicitado não encontrado!"), HttpStatusCode.InternalServerError, null);
                return false;
            }


            guiaSpSadt = Retorna(procedimentoSolicitado.GuiaSpSadt.Id);

            // Only a null justification is refused; an empty string passes this check.
            if (justificativaCancelamento == null)
            {
                Mensagens.Add(new Exception("Informe a Justificativa de Cancelamento de Guia!"), HttpStatusCode.InternalServerError, null);
                return false;
            }
            // The justification is set before PodeCancelar, so it goes with whichever save
            // follows.
            guiaSpSadt.JustificativaCancelamento = justificativaCancelamento;

            if (!PodeCancelar(guiaSpSadt, contratadoSelecionado))
            {
                return false;
            }

            // Without an integration system the cancellation is purely local: the status becomes
            // Cancelado and the guide is saved.
            if (guiaSpSadt.ContratadoConvenioSolicitante.Convenio.SistemaIntegracao == SistemaIntegracao.Nenhum)
            {
                guiaSpSadt.StatusGuia.StatusCancelamento = StatusCancelamento.Cancelado;

                if (Altera(guiaSpSadt, usuarioLogin))
                {
                    Mensagens.Add(new Exception("Guia de Consulta cancelada com sucesso!"), HttpStatusCode.InternalServerError, null);
                    return true;
                }
                return false;
            }
            #endregion

            // An integrated cancellation gets a new transaction sequential and is sent for this
            // requested procedure.
            guiaSpSadt.SequencialTransacao = _servicoSequence.GetNextSequencialTransacao();

            _servicoIntegracaoTiss.CancelaGuiaSpSadt(guiaSpSadt, procedimentoSolicitadoId, usuarioLogin);

            // Unlike authorization, errors are checked before Altera, so a failed cancellation is
            // not saved.
            if (_servicoIntegracaoTiss.Mensagens.HasErro())
            {
                Mensagens = _servicoIntegracaoTiss.Mensagens;
                return false;
            }

            if (!Altera(guiaSpSadt, usuarioLogin))
            {
                return false;
            }

            // Reports the description of the cancellation status the integration left on the
            // guide.
            Mensagens.Add(new Exception(guiaSpSadt.StatusGuia.StatusCancelamento.GetDescription()), HttpStatusCode.InternalServerError, null);
            return true;
        }

        /// <summary>
        /// Starting from one executed procedure, removes its whole lot through the integration,
        /// then marks the lot as cancelled on every guide that has executions in it.
        /// </summary>
        public bool RemoveLote(long procedimentoExecutadoId, string usuarioLogin)
        {
            var execucao = _servicoProcedimentoExecutado.Retorna(procedimentoExecutadoId);

            if (execucao == null)
            {
                Mensagens.Add(new Exception("Procedimento Executado não encontrado!"), HttpStatusCode.InternalServerError, null);
                return false;
            }

            // Lot removal needs an integrated convênio on the executing contractor.
            if (execucao.ContratadoConvenioExecutante.Convenio.SistemaIntegracao == SistemaIntegracao.Nenhum)
            {
                Mensagens.Add(new Exception("Convênio não possui integração!"), HttpStatusCode.InternalServerError, null);
                return false;
            }

            _servicoIntegracao.RemoveLote(execucao, usuarioLogin, out StatusCancelamento statusCancelamento);

            // Integration errors stop the method before any guide is changed locally.
            if (_servicoIntegracao.Mensagens.HasErro())
            {
                Mensagens = _servicoIntegracao.Mensagens;
                return false;
            }

            // All executions sharing the lot number are mapped to their guides, and Distinct keeps
            // a guide with several executions in the lot from being repeated.
            var guias = _servicoProcedimentoExecutado.Consulta(x => x.NumeroLote == execucao.NumeroLote).Select(x => x.ProcedimentoSolicitado.GuiaSpSadt).Distinct().ToList();

            foreach (var guia in guias)
            {
                guia.CancelaLote(execucao.NumeroLote);

                // Stops at the first failed save; guides saved before it keep the cancelled lot.
                if (!Altera(guia, usuarioLogin))
                {
                    return false;
                }
            }

            // Reports the cancellation status returned by the integration.
            Mensagens.Add(new Exception(statusCancelamento.GetDescription()), HttpStatusCode.InternalServerError, null);
            return true;
        }

        /// <summary>
        /// Asks the integration for the current authorization status of the guide that holds the
        /// requested procedure, then stores it.
        /// </summary>
        public bool StatusAutorizacaoGuiaSpSadt(long procedimentoSolicitadoId, string usuarioLogin, out GuiaSpSadt guiaSpSadt)
        {
            guiaSpSadt = null;

            var procedimentoSolicitado = _servicoProcedimentoSolicitado.Retorna(procedimentoSolicitadoId);

            #region < IFs >
            if (procedimentoSolicitado == null)
            {
                Mensagens.Add(new Exception("Procedimento solicitado não encontrado!"), HttpStatusCode.InternalServerError, null);
                return false;
            }

            guiaSpSadt = Retorna(procedimentoSolicitado.GuiaSpSadt.Id);

            if (guiaSpSadt == null)
            {
                Mensagens.Add(new Exception("Guia SP/SADT não encontrada!"), HttpStatusCode.InternalServerError, null);
                return false;
            }

            // Status queries need an integrated convênio on the requesting contractor.
            if (guiaSpSadt.ContratadoConvenioSolicitante.Convenio.SistemaIntegracao == SistemaIntegracao.Nenhum)
            {
                Mensagens.Add(new Exception("Este convênio não possui integração!"), HttpStatusCode.InternalServerError, null);
                return false;
            }
            #endregion

            // Every status query uses a new transaction sequential.
            guiaSpSadt.SequencialTransacao = _servicoSequence.GetNextSequencialTransacao();

            _servicoIntegracaoTiss.StatusAutorizacaoGuiaSpSadt(guiaSpSadt, usuarioLogin);

            // The guide is saved before integration errors are checked, as in authorization.
            if (!Altera(guiaSpSadt, usuarioLogin))
            {
                return false;
            }

            if (_servicoIntegracaoTiss.Mensagens.HasErro())
            {
                Mensagens = _servicoIntegracaoTiss.Mensagens;
                return false;
            }

            Mensagens.Add(new Exception(guiaSpSadt.StatusGuia.StatusIntegracao.GetDescription()), HttpStatusCode.InternalServerError, null);
            return true;
        }

        /// <summary>
        /// Produces the guide PDF for one requested procedure, with the guide's team and
        /// justifications.
        /// </summary>
        public bool GerarGuiaSpSadtPdf(long procedimentoSolicitadoId, out byte[] pdfByteArray)
        {
            pdfByteArray = null;
            var procedimentoSolicitado = _servicoProcedimentoSolicitado.Retorna(procedimentoSolicitadoId);
            var guiaSpSadt = Retorna(procedimentoSolicitado.GuiaSpSadt.Id);

            #region < IIFs >
            if (guiaSpSadt == null)
            {
                Mensagens.Add("Guia SP/SADT não encontrada!");
                return false;
            }

            // The cancellation check reads the status through the requested procedure's own guide
            // reference, not through the reloaded guide.
            if (procedimentoSolicitado.GuiaSpSadt.StatusGuia.StatusCancelamento == StatusCancelamento.Cancelado)
            {
                Mensagens.Add("Procedimento solicitado está cancelado!");
                return false;
            }
            #endregion

            // Prints only the requests on the same side of authorization as the chosen one: with A
            // authorized 2 and B authorized 0, asking for B prints only B. The list is replaced on
            // the loaded guide in memory only.
            if (procedimentoSolicitado.QuantidadeAutorizada > 0)
            {
                guiaSpSadt.ProcedimentosSolicitados = guiaSpSadt.ProcedimentosSolicitados.Where(x => x.QuantidadeAutorizada > 0).ToList();
            }
            else
            {
                guiaSpSadt.ProcedimentosSolicitados = guiaSpSadt.ProcedimentosSolicitados.Where(x => x.QuantidadeAutorizada == 0).ToList();
            }

            // Team members and justifications are loaded by guide Id, so they cover the whole
            // guide, not only the filtered requests.
            var equipeSadt = _servicoEquipeSadt.Consulta(x => x.ProcedimentoExecutado.GuiaSpSadt.Id == guiaSpSadt.Id).ToList();

            var justificativas = _servicoJustificativaProcedimento.Consulta(x => x.ProcedimentoSolicitado.GuiaSpSadt.Id == guiaSpSadt.Id).ToList();

            return _servicoPdf.GerarGuiaSpSadtPdf(guiaSpSadt, equipeSadt, justificativas, out pdfByteArray);
        }

        /// <summary>
        /// Executes the selected, already requested procedures against their existing guides and
        /// sends all touched guides to TISS as one lot.
        /// </summary>
        public bool ExecutarGuiasComSenha(ExecucaoSpSadtViewModel entidade, string usuarioLogin)
        {
            // Only entries marked Selecionado are executed.
            var procedimentosPermitidos = entidade.ProcedimentosPermitidos.Where(x => x.Selecionado).ToList();

            #region < IFs >

            if (!procedimentosPermitidos.Any())
            {
                Mensagens.Add(new Exception("Não foi selecionado nenhum procedimento!"), HttpStatusCode.InternalServerError, null);
                return false;
            }

            var contratadoConvenio = _servicoContratadoConvenio.Consulta(x => x.Convenio.Id == entidade.Convenio.Id && x.Contratado.Id == entidade.ContratadoExecutante.Id).FirstOrDefault();

            if (contratadoConvenio == null)
            {
                Mensagens.Add(new Exception("Contratado e Convênio inválido!"), HttpStatusCode.InternalServerError, null);
                return false;
            }
            #endregion

            var guias = new List<GuiaSpSadt>();

            // One transaction sequential is shared by every guide in the lot.
            var sequencialTransacao = _servicoSequence.GetNextSequencialTransacao();

            foreach (var item in procedimentosPermitidos)
            {
                var procedimentoSolicitadoBd = _servicoProcedimentoSolicitado.Retorna(item.ProcedimentoSolicitadoId);

                // Guides are kept in a local list, so each is loaded once and collects all of its
                // executions; procedures from guides 5, 5 and 9 give two guides.
                var guiaSpSadt = guias.FirstOrDefault(x => x.Id == procedimentoSolicitadoBd.GuiaSpSadt.Id);

                if (guiaSpSadt == null)
                {
                    guiaSpSadt = Retorna(procedimentoSolicitadoBd.GuiaSpSadt.Id);
                    guiaSpSadt.SequencialTransacao = sequencialTransacao;
                    guias.Add(guiaSpSadt);
                }

                guiaSpSadt.AddProcedimentoExecutado(procedimentoSolicitadoBd.Id, contratadoConvenio, item.QuantidadeExecucao, DateTime.Now, DateTime.Now);
            }

            // The lot number is drawn after all executions have been added.
            var numeroLote = _servicoSequence.GetNextNumeroLote();

            _servicoIntegracaoTiss.LoteGuiaSpSadt(contratadoConvenio, sequencialTransacao, numeroLote, guias, usuarioLogin);

            // On integration errors nothing is saved and the executions exist only in memory.
            if (_servicoIntegracaoTiss.Mensagens.HasErro())
            {
                Mensagens = _servicoIntegracaoTiss.Mensagens;
                return false;
            }

            foreach (var guia in guias)
            {
                // Save results are not checked here; the success message follows whatever they
                // return.
                Altera(guia, usuarioLogin);
            }

            Mensagens.Add(new Exception("Procedimentos realizados com sucesso!"), HttpStatusCode.InternalServerError, null);
            return true;
        }

        /// <summary>
        /// Produces the authorization PDF of a guide that exists, uses an integrated convênio and
        /// is not cancelled.
        /// </summary>
        public bool GerarAutorizacaoGuiaSpSadtPdf(long guiaSpSadtId, out byte[] pdfByteArray, out GuiaSpSadt guiaSpSadt)
        {
            pdfByteArray = null;
            guiaSpSadt = Retorna(guiaSpSadtId);

            #region < IIFs >
            if (guiaSpSadt == null)
            {
                Mensagens.Add("Guia SP/SADT não encontrada!");
                return false;
            }

            // Here the convênio comes from the beneficiary's card rather than from the requesting
            // contractor.
            if (guiaSpSadt.BeneficiarioConvenio.Convenio.SistemaIntegracao == SistemaIntegracao.Nenhum)
            {
                Mensagens.Add("Convênio não possui integração!");
                return false;
            }

            if (guiaSpSadt.StatusGuia.StatusCancelamento == StatusCancelamento.Cancelado)
            {
                Mensagens.Add("Guia SP/SADT está cancelada!");
                return false;
            }
            #endregion

            return _servicoPdf.GerarAutorizacaoGuiaSpSadtPdf(guiaSpSadt, out pdfByteArray);
        }

        /// <summary>
        /// Builds the production report of a contractor: executions whose start date lies in the
        /// range with both ends included, on active guides, sorted by the chosen order. With a
        /// final date at midnight, executions later that day fall outside.
        /// </summary>
        public bool GerarProducaoPdf(long contratadoId, DateTime dataInicial, DateTime dataFinal, int ordemRelatorio, out byte[] pdfByteArray)
        {
            var usuarioMed = _servicoUsuarioMed.Retorna(contratadoId);

            // Each execution becomes one report row with its guide numbers, procedure and
            // requested and executed quantities.
            var execucoesViewModel = _servicoProcedimentoExecutado.Consulta(x => x.ContratadoConvenioExecutante.Contratado.Id == contratadoId &&
                                                                                 x.DataExecucaoInicial >= dataInicial &&
                                                                                 x.DataExecucaoInicial <= dataFinal &&
                                                                                 x.GuiaSpSadt.StatusGuia.Ativa)
                                                                   .Select(procedimentosExecutado => new ProducaoViewModel
                                                                   {
                                                                       Id = procedimentosExecutado.Id,
                                                                       BeneficiarioConvenio = procedimentosExecutado.GuiaSpSadt.BeneficiarioConvenio,
                                                                       DataExecucao = procedimentosExecutado.DataExecucaoInicial,
                                                                       NumeroGuiaPrestador = procedimentosExecutado.GuiaSpSadt.NumeroGuiaPrestador,
                                                                       NumeroGuiaOperadora = procedimentosExecutado.GuiaSpSadt.NumeroGuiaOperadora,
                                                                       Procedimento = procedimentosExecutado.ProcedimentoSolicitado.Procedimento,
                                                                       QuantidadeSolicitada = procedimentosExecutado.ProcedimentoSolicitado.QuantidadeSolicitada,
                                                                       QuantidadeExecutada = procedimentosExecutado.QuantidadeExecutada,
                                                                       StatusIntegracao = procedimentosExecutado.ProcedimentoSolicitado.StatusIntegracao
                                                                   })
                                                                   .ToList();

            #region < Switch >
            // The integer is cast to OrdemRelatorio; a value matching no case leaves rows in query
            // order.
            switch ((OrdemRelatorio)ordemRelatorio)
            {
                case OrdemRelatorio.DataExecucao:
                    execucoesViewModel = execucoesViewModel.OrderBy(x => x.DataExecucao).ToList();
                    break;

                case OrdemRelatorio.NomeBeneficiario:
                    // Null-conditional keys let rows without beneficiary data sort first, since
                    // the default string comparer puts null before any text.
                    execucoesViewModel = execucoesViewModel.OrderBy(x => x.BeneficiarioConvenio?.Beneficiario?.Nome).ToList();
                    break;

                case OrdemRelatorio.NumeroCartao:
                    execucoesViewModel = execucoesViewModel.OrderBy(x => x.BeneficiarioConvenio?.NumeroCartao).ToList();
                    break;

                case OrdemRelatorio.NumeroGuiaOperadora:
                    execucoesViewModel = execucoesViewModel.OrderBy(x => x.NumeroGuiaOperadora).ToList();
                    break;
            }
            #endregion
            // Passes the sorted rows, the user loaded by contratadoId, the period and a fixed
            // title to the PDF service.
            return _servicoPdf.GerarProducaoPdf(execucoesViewModel, usuarioMed, dataInicial, dataFinal, null, "Produção Guias SpSadt", out pdfByteArray);
        }

        /// <summary>
        /// Lists authorized requests the beneficiary can still execute with the contractor,
        /// optionally importing external authorizations first so they appear in the result.
        /// </summary>
        public List<ProcedimentoPermitidoViewModel> ConsultaProcedimentoSemExecucao(long beneficiarioId, long beneficiarioConvenioId, long contratadoId, long convenioId, bool sincronizarGuiasExternas, Token token)
        {
            var procedimentosPermitidos = new List<ProcedimentoPermitidoViewModel>();

            if (sincronizarGuiasExternas)
            {
                SincronizarGuiasExternas(beneficiarioConvenioId, token);
            }

            var usuarioMed = _servicoUsuarioMed.Retorna(contratadoId);

            // Authorized requests of the beneficiary within the convênio are the starting set for
            // both branches.
            var procedimentoSolicitados = _servicoProcedimentoSolicitado.ConsultaProcedimentosAutorizados(beneficiarioId, convenioId);

            // With LiberarExecucaoTodosProcedimentos every authorized request is offered;
            // otherwise only those the contractor has in its procedure list.
            if (usuarioMed.LiberarExecucaoTodosProcedimentos)
            {
                foreach (var item in procedimentoSolicitados)
                {
                    // The guide is a new, trimmed object holding only Id, request date and the
                    // professional's Id and name.
                    procedimentosPermitidos.Add(new ProcedimentoPermitidoViewModel
                    {
                        GuiaSpSadt = new GuiaSpSadt
                        {
                            Id = item.GuiaSpSadt.Id,
                            DataSolicitacao = item.GuiaSpSadt.DataSolicitacao,
                            ProfissionalSolicitante = new Profissional
                            {
                                Id = item.GuiaSpSadt.ProfissionalSolicitante.Id,
                                Nome = item.GuiaSpSadt.ProfissionalSolicitante.Nome
                            }
                        },
                        ProcedimentoSolicitadoId = item.Id,
                        Procedimento = item.Procedimento,
                        NumeroGuiaOperadora = item.GuiaSpSadt.NumeroGuiaOperadora,
                        QuantidadeSolicitada = item.QuantidadeSolicitada,
                        QuantidadeAutorizada = item.QuantidadeAutorizada,
                        QuantidadeExecutada = item.QuantidadeExecutada
                    });
                }
            }
            else
            {
                // Loaded once and matched in memory for every request below.
                var procedimentoContratados = _servicoContratadoProcedimento.Consulta(x => x.Contratado.Id == contratadoId);

                foreach (var procedimentoSolicitado in procedimentoSolicitados)
                {
                    // Yields one entry per matching contractor procedure, so a request whose
                    // procedure is not contracted is left out, and one listed twice for the
                    // contractor appears twice.
                    procedimentosPermitidos.AddRange(procedimentoContratados.Where(procedimentoContratado => procedimentoSolicitado.Procedimento.Id == procedimentoContratado.Procedimento.Id).Select(procedimentoContratado => new ProcedimentoPermitidoViewModel
                    {
                        GuiaSpSadt = new GuiaSpSadt
                        {
                            Id = procedimentoSolicitado.GuiaSpSadt.Id,
                            DataSolicitacao = procedimentoSolicitado.GuiaSpSadt.DataSolicitacao,
                            ProfissionalSolicitante = new Profissional
                            {
                                Id = procedimentoSolicitado.GuiaSpSadt.ProfissionalSolicitante.Id,
                                Nome = procedimentoSolicitado.GuiaSpSadt.ProfissionalSolicitante.Nome
                            }
                        },
                        ProcedimentoSolicitadoId = procedimentoSolicitado.Id,
                        Procedimento = procedimentoSolicitado.Procedimento,
                        NumeroGuiaOperadora = procedimentoSolicitado.GuiaSpSadt.NumeroGuiaOperadora,
                        QuantidadeSolicitada = procedimentoSolicitado.QuantidadeSolicitada,
                        QuantidadeAutorizada = procedimentoSolicitado.QuantidadeAutorizada,
                        QuantidadeExecutada = procedimentoSolicitado.QuantidadeExecutada
                    }));
                }
            }

            return procedimentosPermitidos;
        }

        /// <summary>
        /// Imports authorizations returned by the integration for the beneficiary's card: each one
        /// not yet known becomes an authorized guide, and any origin guide it names has its
        /// authorized quantities reduced.
        /// </summary>
        private void SincronizarGuiasExternas(long beneficiarioConvenioId, Token token)
        {
            var beneficiarioConvenio = _servicoBeneficiarioConvenio.Retorna(beneficiarioConvenioId);
            var convenio = beneficiarioConvenio.Convenio;

            // Queries the integration by convênio and card number; the answer arrives in the out
            // parameter.
            _servicoIntegracao.ConsultaProcedimentosSemExecucao(convenio, beneficiarioConvenio.NumeroCartao, out RespostaProcedimentoSemExecucao autorizacoes);

            foreach (var item in autorizacoes.AutorizacaoServicos.AutorizacaoServico)
            {
                #region < Ifs >
                // An authorization already stored under the same operator number in this convênio
                // is skipped.
                var guiaSpSadt = Retorna(item.DadosAutorizacao.NumeroGuiaOperadora, convenio.Id);

                if (guiaSpSadt != null)
                {
                    continue;
                }

                var cbo = _servicoCbo.Retorna(item.ContratadoSolicitante.CboProfissionalSolicitante);

                // The requesting contractor is found by its operator code in this convênio and
                // cast to Profissional.
                var profissional = (Profissional)_servicoContratadoConvenio.Retorna(item.ContratadoSolicitante.CodigoPrestadorNaOperadora, convenio.Id)?.Contratado;

                if (profissional == null)
                {
                    // An unknown requester is created from the authorization data with the CBO as
                    // specialty; if including it fails, the whole authorization is skipped.
                    profissional = new Profissional(item.ContratadoSolicitante.NomeContratado, item.ContratadoSolicitante.CodigoPrestadorNaOperadora, convenio);
                    profissional.AddEspecialidade(cbo);

                    if (!_servicoProfissional.Inclui(profissional, token))
                    {
                        continue;
                    }
                }
                #endregion
                // The guide arrives authorized and not cancelled, with a new prestador number and
                // the authorization date given for two of the constructor's parameters.
                guiaSpSadt = new GuiaSpSadt(_servicoSequence.GetNextNumeroGuiaPrestador(),
                                            beneficiarioConvenio,
                                            item.DadosAutorizacao.NumeroGuiaOperadora,
                                            item.DadosAutorizacao.RetornaDataAutorizacao(),
                                            item.DadosAutorizacao.RetornaDataValidadeSenha(),
                                            profissional,
                                            item.DadosBeneficiario.RetornaAtendimentoRN(),
                                            item.CaraterAtendimento,
                                            cbo,
                                            item.DadosAutorizacao.RetornaDataAutorizacao(),
                                            item.IndicacaoAcidente,
                                            item.TipoAtendimento,
                                            StatusSolicitacao.Autorizado,
                                            StatusCancelamento.NaoCancelado);

                // Services whose table and code match no stored procedure are skipped, so a guide
                // can be included with fewer procedures than authorized, or none.
                foreach (var servicoAutorizado in item.ServicosAutorizados.ServicoAutorizado)
                {
                    #region < Ifs >
                    var procedimento = _servicoProcedimento.Retorna(servicoAutorizado.Procedimento.CodigoTabela, servicoAutorizado.Procedimento.CodigoProcedimento);

                    if (procedimento == null)
                    {
                        continue;
                    }
                    #endregion
                    #region Cria
                    // Requested and authorized quantities are both set to the authorized quantity;
                    // executed starts at zero.
                    guiaSpSadt.AddProcedimentoSolicitado(procedimento, servicoAutorizado.QuantidadeAutorizada, servicoAutorizado.QuantidadeAutorizada, 0, null, null);
                    #endregion
                }

                // A failed include skips this authorization, so the origin guide is left as it is.
                if (!Inclui(guiaSpSadt, token.Login))
                {
                    continue;
                }

                #region < Altera >
                // Only authorizations naming an origin operator guide change another guide.
                if (!string.IsNullOrWhiteSpace(item.DadosAutorizacao.GuiaOrigemOperadora))
                {
                    var guiaSpSadtOrigem = Retorna(item.DadosAutorizacao.GuiaOrigemOperadora, convenio.Id);

                    if (guiaSpSadtOrigem != null)
                    {
                        foreach (var procedimentoSolicitado in guiaSpSadtOrigem.ProcedimentosSolicitados)
                        {
                            // Each origin request loses what QuantidadeDisponivelParaExecucao
                            // reports: authorized 10 with 4 available becomes authorized 6, and a
                            // request with nothing available is left alone.
                            decimal quantidadeTransferida = procedimentoSolicitado.QuantidadeDisponivelParaExecucao();

                            if (quantidadeTransferida > 0)
                            {
                                procedimentoSolicitado.QuantidadeAutorizada -= quantidadeTransferida;
                            }
                        }

                        // The origin guide is saved without checking the result.
                        Altera(guiaSpSadtOrigem, token.Login);
                    }
                }
                #endregion
            }
        }
        /// <summary>
        /// Finds a guide by operator number within a convênio; if several match, the first is
        /// returned.
        /// </summary>
        public GuiaSpSadt Retorna(string numeroGuiaOperadora, long convenioId)
        {
            return Consulta(x => x.NumeroGuiaOperadora == numeroGuiaOperadora && x.BeneficiarioConvenio.Convenio.Id == convenioId).FirstOrDefault();
        }

        /// <summary>
        /// Produces the procedure receipt PDF for the guide of a requested procedure, with the same
        /// existence, integration and cancellation checks as the authorization PDF.
        /// </summary>
        public bool GerarComprovanteProcedimentoGuiaPdf(long procedimentoSolicitadoId, out byte[] pdfByteArray, out GuiaSpSadt guiaSpSadt)
        {
            pdfByteArray = null;
            var procedimentoSolicitado = _servicoProcedimentoSolicitado.Retorna(procedimentoSolicitadoId);

            guiaSpSadt = Retorna(procedimentoSolicitado.GuiaSpSadt.Id);

            #region < IIFs >
            if (guiaSpSadt == null)
            {
                Mensagens.Add("Guia SP/SADT não encontrada!");
                return false;
            }

            if (guiaSpSadt.BeneficiarioConvenio.Convenio.SistemaIntegracao == SistemaIntegracao.Nenhum)
            {
                Mensagens.Add("Convênio não possui integração!");
                return false;
            }

            if (guiaSpSadt.StatusGuia.StatusCancelamento == StatusCancelamento.Cancelado)
            {
                Mensagens.Add("Guia SP/SADT está cancelada!");
                return false;
            }
            #endregion

            return _servicoPdf.GerarComprovanteProcedimentoGuiaPdf(guiaSpSadt, out pdfByteArray);
        }

        /// <summary>
        /// Creates a request-type guide from a clinic attendance and returns the Id of its first
        /// requested procedure, or null after adding a message when any reference is missing or the
        /// include fails.
        /// </summary>
        public long? SolicitacaoGuiaSpSadt(SolicitacaoGuiaSpSadtViewModel guiaSpSadtVm, string loginUsuario)
        {
            var atendimentoClinica = _servicoAtendimentoClinica.Retorna(guiaSpSadtVm.AtendimentoClinicaId);

            if (atendimentoClinica == null)
            {
                Mensagens.Add("Atendimento não encontrado");
                return null;
            }

            // The guide takes beneficiary, card and contractor link from the attendance's
            // convênio, so an attendance without one is refused.
            if (atendimentoClinica.Convenio == null)
            {
                Mensagens.Add("Atendimento sem convênio");
                return null;
            }

            var profissionalSolicitante = _servicoProfissional.Retorna(guiaSpSadtVm.ProfissionalSolicitanteId);

            if (profissionalSolicitante == null)
            {
                Mensagens.Add("Profissional não encontrado");
                return null;
            }

            var cbo = _servicoCbo.Retorna(guiaSpSadtVm.CboProfissionalSolicitanteId);

            if (cbo == null)
            {
                Mensagens.Add("Cbo não encontrado");
                return null;
            }

            // The attendance's executing contractor must be linked to the attendance's convênio;
            // that link becomes the requesting contractor.
            var contratadoConvenio = _servicoContratadoConvenio.Consulta(x => x.Contratado.Id == atendimentoClinica.ContratadoExecutante.Id && x.Convenio.Id == atendimentoClinica.Convenio.Id).FirstOrDefault();

            if (contratadoConvenio == null)
            {
                Mensagens.Add("Contratado executante sem vínculo com o convênio do atendimento");
                return null;
            }

            // The guide starts with a fresh StatusGuia, type Solicitacao, the current time as
            // request date and a new prestador number.
            var guiaSpSadt = new GuiaSpSadt()
            {
                AtendimentoClinica = atendimentoClinica,
                ProfissionalSolicitante = profissionalSolicitante,
                CboProfissionalSolicitante = cbo,
                CaraterAtendimento = guiaSpSadtVm.CaraterAtendimento,
                TipoAtendimento = guiaSpSadtVm.TipoAtendimento,
                IndicacaoAcidente = guiaSpSadtVm.IndicacaoAcidente,
                IndicacaoClinica = guiaSpSadtVm.IndicacaoClinica,
                AtendimentoRn = guiaSpSadtVm.AtendimentoRn,
                Beneficiario = atendimentoClinica.Beneficiario,
                BeneficiarioConvenio = atendimentoClinica.BeneficiarioConvenio,
                ContratadoConvenioSolicitante = contratadoConvenio,
                NumeroGuiaPrestador = _servicoSequence.GetNextNumeroGuiaPrestador(),
                DataSolicitacao = DateTime.Now,
                StatusGuia = new StatusGuia(),
                TipoGuia = TipoGuia.Solicitacao
            };

            foreach(var item in guiaSpSadtVm.Procedimentos)
            {   
                // Each procedure is requested with zero authorized and executed quantities and its
                // own expense type.
                guiaSpSadt.AddProcedimentoSolicitado(item.Procedimento, item.QuantidadeSolicitada, 0, 0, item.Procedimento.TipoDespesa, null);
            }
            
            if (!Inclui(guiaSpSadt, loginUsuario))
            {
                return null;
            }

            // The list is indexed directly, so the request must carry at least one procedure; the
            // Id is read after Inclui has stored the guide.
            return guiaSpSadt.ProcedimentosSolicitados[0].Id;
        }
    }
}
