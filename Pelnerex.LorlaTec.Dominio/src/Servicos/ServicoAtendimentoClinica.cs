/*
 * Runs the life of a clinic visit: creating it with exams, despesas, laudos and prontuário
 * sections, editing it, finalizing it, asking the insurer for authorization, status or guide
 * cancellation, looking up exam values, building prontuário templates and producing PDFs. Most
 * writes follow one pattern: checks that add to Mensagens and return early, then one session whose
 * repositories share a transaction, a GeraLog entry, a commit, and on an exception a rollback plus
 * TryTranslateErrorDataBase. Whenever a despesa is added or updated, its price is taken from the
 * supply's last purchase price rather than from the client. Each insurer call draws a sequence
 * number, validates a request view model, calls the integration service, stores the XML exchange
 * and then updates the guide and the exams. The template builders return sections that are not
 * saved.
 */
using Pelnerex.LorlaTec.Dominio.Entidades;
using Pelnerex.LorlaTec.Dominio.Entidades.View;
using Pelnerex.LorlaTec.Dominio.ObjetosValor;
using Pelnerex.LorlaTec.Dominio.Pdf;
using Pelnerex.LorlaTec.Dominio.Servicos.View;
using Pelnerex.LorlaTec.Dominio.ViewModels;
using Pelnerex.LorlaTec.Dominio.ViewModels.Tiss.WS;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Fenbetec.Dominio.Extensoes;
using Pelnerex.LorlaTec.Dominio.Integracao;
using IRepositorioHelper = Fenbetec.Dominio.Repositorios.IRepositorioHelper;
using LogEntidade = Fenbetec.Dominio.Entidades.LogEntidade;
using TipoLog = Fenbetec.Dominio.ObjetosValor.TipoLog;

namespace Pelnerex.LorlaTec.Dominio.Servicos
{
    /// <summary>
    /// CRUD service for AtendimentoClinica. Repositorio, Mensagens, Retorna, Consulta, Validacoes,
    /// GeraLog and TryTranslateErrorDataBase are not declared in this class, so the calls below
    /// reach members it inherits. Merge, Exclui, Altera, Salva and Valida override the base
    /// behaviour for this entity.
    /// </summary>
    public class ServicoAtendimentoClinica : Fenbetec.Dominio.Servicos.ServicoCrud<AtendimentoClinica>
    {
        /// <summary>
        /// Used only for CalculaPrazo, which gives each new laudo its deadline counted from the
        /// moment the laudo is created.
        /// </summary>
        private readonly ServicoFeriado _servicoFeriado;
        /// <summary>
        /// Resolves users in two ways: Retorna by Id, for the executor in Valida, and
        /// RetornaPorLogin, which supplies the current user's Tipo and Id for the signature and
        /// finalization permission checks.
        /// </summary>
        private readonly ServicoUsuarioMed _servicoUsuarioMed;
        /// <summary>
        /// Every PDF method delegates the rendering to this service. This class only loads, filters
        /// and orders the data first.
        /// </summary>
        private readonly IServicoPdf _servicoPdf;
        /// <summary>
        /// Performs the three insurer calls: procedure request, authorization status and guide
        /// cancellation. Its own Mensagens list is also read, and sometimes adopted, after those
        /// calls.
        /// </summary>
        private readonly IServicoIntegracaoTiss _servicoIntegracaoTiss;
        /// <summary>
        /// Supplies provider guide numbers, transaction sequence numbers for the insurer requests,
        /// and new visit ids for the printed blank forms.
        /// </summary>
        private readonly ServicoSequence _servicoSequence;
        /// <summary>
        /// Its RetornaStatusGlosa replaces the glosa status object received from the insurer before
        /// that object is stored on the exams or shown in a message.
        /// </summary>
        private readonly ServicoGlosa _servicoGlosa;
        /// <summary>
        /// Records the request and response XML of each insurer exchange against the visit, whether
        /// or not the call succeeded.
        /// </summary>
        private readonly ServicoXmlAtendimentoClinica _servicoXmlAtendimentoClinica;
        /// <summary>
        /// Queried for links between a contracted user and a secretary. Those links grant
        /// secretaries the right to release signatures when a visit is created and the right to
        /// finalize visits.
        /// </summary>
        private readonly ServicoContratadoSecretaria _servicoContratadoSecretaria;
        /// <summary>
        /// Read only in RetornaAtendimentoVm, where it lists a visit's laudos in summary form.
        /// </summary>
        private readonly Fenbetec.Dominio.Servicos.ServicoConsulta<Laudo> _servicoLaudo;
        /// <summary>
        /// Looks up a laudo template by the LaudoTemplateId carried by a laudo from the client. No
        /// match gives a null template.
        /// </summary>
        private readonly Fenbetec.Dominio.Servicos.ServicoConsulta<LaudoTemplate> _servicoLaudoTemplate;
        /// <summary>
        /// Gives an exam's value for an insurer at a given date. The callers read Valor from the
        /// result and accept a null result.
        /// </summary>
        private readonly ServicoValoracaoProcedimento _servicoValoracaoProcedimento;
        /// <summary>
        /// Loads the insurer by Id in the two valuation methods.
        /// </summary>
        private readonly ServicoConvenio _servicoConvenio;
        /// <summary>
        /// Reloads an exam by Id, both to read its stored procedures in Valida and to value exams.
        /// </summary>
        private readonly ServicoExame _servicoExame;
        /// <summary>
        /// Reads stored prontuário sections, either by beneficiary, by visit or by section Id, for
        /// the mammography history and for printing.
        /// </summary>
        private readonly ServicoAtendimentoSecaoProntuario _servicoAtendimentoSecaoProntuario;
        /// <summary>
        /// Links exams to laudo templates. Inclui uses it to create laudos automatically when none
        /// are sent.
        /// </summary>
        private readonly ServicoLaudoTemplateExame _servicoLaudoTemplateExame;
        /// <summary>
        /// Holds each executing user's configured prontuário sections, which AddProntuario copies
        /// into a new visit.
        /// </summary>
        private readonly ServicoUsuarioMedSecaoProntuario _servicoUsuarioMedSecaoProntuario;
        /// <summary>
        /// Source of the production rows that RetornaProducaoAtendimento filters by period and
        /// executor.
        /// </summary>
        private readonly ServicoProducaoAtendimentoView _servicoProducaoAtendimentoView;


        /// <summary>
        /// Every collaborator is injected and stored in its field as given, and repositorioHelper
        /// goes to the base class. The constructor makes no calls and checks nothing, so each
        /// dependency is first used when one of the methods below runs.
        /// </summary>
        public ServicoAtendimentoClinica(IRepositorioHelper repositorioHelper, ServicoFeriado servicoFeriado,
            ServicoUsuarioMed servicoUsuarioMed, IServicoPdf servicoPdf, IServicoIntegracaoTiss servicoIntegracaoTiss,
            ServicoSequence servicoSequence, ServicoGlosa servicoGlosa, ServicoXmlAtendimentoClinica servicoXmlAtendimentoClinica,
            ServicoContratadoSecretaria servicoContratadoSecretaria, 
            Fenbetec.Dominio.Servicos.ServicoConsulta<Laudo> servicoLaudo, 
            Fenbetec.Dominio.Servicos.ServicoConsulta<LaudoTemplate> servicoLaudoTemplate, 
            ServicoValoracaoProcedimento servicoValoracaoProcedimento, 
            ServicoConvenio servicoConvenio,
            ServicoExame servicoExame,
            ServicoAtendimentoSecaoProntuario servicoAtendimentoSecaoProntuario,
            ServicoLaudoTemplateExame servicoLaudoTemplateExame,
            ServicoUsuarioMedSecaoProntuario servicoUsuarioMedSecaoProntuario,
            ServicoProducaoAtendimentoView servicoProducaoAtendimentoView
        )
            : base(repositorioHelper)
        { 
            _servicoFeriado = servicoFeriado;
            _servicoUsuarioMed = servicoUsuarioMed;
            _servicoPdf = servicoPdf;
            _servicoIntegracaoTiss = servicoIntegracaoTiss;
            _servicoSequence = servicoSequence;
            _servicoGlosa = servicoGlosa;
            _servicoXmlAtendimentoClinica = servicoXmlAtendimentoClinica;
            _servicoContratadoSecretaria = servicoContratadoSecretaria;
            _servicoLaudo = servicoLaudo;
            _servicoLaudoTemplate = servicoLaudoTemplate;
            _servicoValoracaoProcedimento = servicoValoracaoProcedimento;
            _servicoConvenio = servicoConvenio;
            _servicoExame = servicoExame;
            _servicoAtendimentoSecaoProntuario = servicoAtendimentoSecaoProntuario;
            _servicoLaudoTemplateExame = servicoLaudoTemplateExame;
            _servicoUsuarioMedSecaoProntuario = servicoUsuarioMedSecaoProntuario;
            _servicoProducaoAtendimentoView = servicoProducaoAtendimentoView;
        }

        /// <summary>
        /// Classifies the visit as Consulta or Atendimento, rejects changes to an invoiced visit,
        /// rejects a duplicate insurer guide number and, for a Consulta, rebuilds the requesting
        /// professional from the executing side. It changes the entity in place as well as
        /// returning a verdict, so a caller that gets false still holds the new classification and
        /// professional fields. The one exception is an unknown exam, which returns before anything
        /// is set.
        /// </summary>
        public override bool Valida(AtendimentoClinica entidade)
        {
            // Failures after the exam lookup only set this flag, so the later checks still run and
            // each adds its own message. For example, an invoiced visit with a duplicate guide
            // number reports both problems in one call.
            var retorno = true;  
            
            // Cancelled exams are dropped before counting. A visit with one active exam and two
            // cancelled ones is therefore judged on that single active exam.
            var examesAtendimento = entidade.Exames.Where(x => !x.Cancelado).ToList();
            if (examesAtendimento.Count == 1)
            {
                // The exam is reloaded by Id, so the procedure test below reads the stored
                // Procedimentos rather than whatever the incoming exam object carries.
                var exame = _servicoExame.Retorna(examesAtendimento[0].Exame.Id);
                if (exame == null)
                {
                    Mensagens.Add("Exame não encontrado");
                    return false;
                }

                // With exactly one active exam, the visit counts as a Consulta only when that exam
                // has a procedure with code 10101012. Any other count of active exams, including
                // zero, makes it an Atendimento.
                entidade.TipoAtendimentoConsultaClinica = exame.Procedimentos.Any(x => x.Procedimento.Codigo == "10101012")
                    ? TipoAtendimentoConsultaClinica.Consulta
                    : TipoAtendimentoConsultaClinica.Atendimento;
            }
            else
            {
                entidade.TipoAtendimentoConsultaClinica = TipoAtendimentoConsultaClinica.Atendimento;
            }

            // A visit that is already invoiced cannot be changed through validation, but Consulta
            // defaults are still applied below.
            if (entidade.Faturamento != null)
            {
                Mensagens.Add("Não é permitido alterações em atendimentos já faturados!");
                retorno = false;
            }

            if (entidade.NumeroGuiaOperadora != null)
            {
                // Leaving the visit's own Id out of the count lets an already saved visit keep its
                // guide number through edits. A null NumeroGuiaOperadora skips the test, so any
                // number of visits may have no insurer guide number.
                if (Consulta(x => x.NumeroGuiaOperadora == entidade.NumeroGuiaOperadora && x.Id != entidade.Id).Count > 0)
                {
                    Mensagens.Add("Número de guia operadora já existente!");
                    retorno = false;
                }
            }

            // For a Consulta, the requesting professional and CBO are always rebuilt from the
            // executing side, and any values sent in are discarded. If no executing professional
            // is set, the contracted executor is looked up, and it is used only when it is a
            // Profissional. Its first CBO is taken, or none if it has no CBOs.
            if (entidade.TipoAtendimentoConsultaClinica == TipoAtendimentoConsultaClinica.Consulta)
            {
                entidade.ProfissionalSolicitante = null;
                entidade.CboProfissionalSolicitante = null;
                if (entidade.ProfissionalExecutante != null)
                {
                    entidade.ProfissionalSolicitante = entidade.ProfissionalExecutante;
                    if (entidade.CboProfissionalExecutante != null)
                    {
                        entidade.CboProfissionalSolicitante = entidade.CboProfissionalExecutante;
                    }
                }
                else
                {
                    // This lookup needs ContratadoExecutante to be set. Inclui checks for it
                    // before it validates.
                    var usuarioMed = _servicoUsuarioMed.Retorna(entidade.ContratadoExecutante.Id);

                    // The pattern test is false for a null result and for any UsuarioMed that is
                    // not a Profissional. In that case the Consulta keeps the null requesting
                    // fields that were set above.
                    if (usuarioMed is Profissional profissional)
                    {
                        entidade.ProfissionalExecutante = profissional;
                        entidade.ProfissionalSolicitante = entidade.ProfissionalExecutante;
                        entidade.CboProfissionalExecutante = entidade.ProfissionalExecutante.Cbos.FirstOrDefault()?.Cbo;
                        entidade.CboProfissionalSolicitante = entidade.CboProfissionalExecutante;
                    }
                }
            }

            // Nothing in this method writes to storage. Whether the changes made above are
            // persisted depends on the caller going on to save the entity.
            return retorno;
        }

        /// <summary>
        /// Creates a visit from the view model. It checks the required fields and guide uniqueness,
        /// fills in defaults, validates, prices the despesas and copies the prontuário sections.
        /// Then, in one transaction, it inserts a new card link if there is one, the visit, a log
        /// entry, the schedule and budget links, and the laudos, which are either generated from
        /// templates or taken from the request. On a false return, Mensagens holds the reason.
        /// </summary>
        public bool Inclui(NovoAtendimentoViewModel novoAtendimento, string loginUsuario)
        {
            var entidade = novoAtendimento.AtendimentoClinica;
            // The laudos list is captured before entidade is replaced by VincularColecoes. Inside
            // the transaction it decides between laudos generated from templates and laudos
            // supplied by the client.
            var laudos = novoAtendimento.Laudos;

            // From here to the guide number check, each test returns at its first failure, so the
            // caller gets exactly one message describing the first missing piece.
            if (entidade.Beneficiario == null)
            {
                Mensagens.Add("O campo Beneficiário é obrigatório");
                return false;
            }

            // An executor reference with Id 0 counts as missing. This follows the convention used
            // throughout this class, where Id 0 marks something that is not yet stored.
            if (entidade.ContratadoExecutante == null || entidade.ContratadoExecutante.Id == 0)
            {
                Mensagens.Add("O campo Contratado Executante é obrigatório");
                return false;
            }

            // At least one of the three lists must be non-empty. For example, a request with a
            // single laudo and no exams or despesas passes this check.
            if (entidade.Exames.Count == 0 && entidade.Despesas.Count == 0 && laudos.Count == 0)
            {
                Mensagens.Add("Nenhum laudo, exame ou despesa foi informado");
                return false;
            }

            if (entidade.NumeroGuiaOperadora != null)
            {
                // On creation, any existing visit with the same insurer guide number blocks the
                // insert. Edits exclude the visit's own Id from this check.
                if (Consulta(x => x.NumeroGuiaOperadora == entidade.NumeroGuiaOperadora).Count > 0)
                {
                    Mensagens.Add("Número de guia operadora já existente!");
                    return false;
                }
            }

            // A provider guide number is generated from the sequence only when none was given.
            if (string.IsNullOrWhiteSpace(entidade.NumeroGuiaPrestador))
            {
                entidade.NumeroGuiaPrestador = _servicoSequence.GetNextNumeroGuiaPrestador();
            }

            // A missing (default) visit date falls back to the current time.
            entidade.DataAtendimento = entidade.DataAtendimento != default(DateTime) ? entidade.DataAtendimento : DateTime.Now;

            // The result of VincularColecoes is cast back with as, so a null result or an object
            // of another type both become null. That case is reported as an empty request with
            // HTTP 204.
            entidade = entidade.VincularColecoes() as AtendimentoClinica;
            if (entidade == null)
            {
                Mensagens.Add(new Exception("menu.mensagem.requisicao.vazia"), HttpStatusCode.NoContent);
                return false;
            }

            // Validation runs after the defaults are filled in, so the generated provider guide
            // number and the defaulted date are in place when the entity is checked.
            if (!Validacoes(entidade))
            {
                return false;
            }

            // A CriadoEm sent by the client is kept, while UltimaAlteracao is always reset to now
            // for the creation.
            entidade.CriadoEm = entidade.CriadoEm ?? DateTime.Now;
            entidade.UltimaAlteracao = DateTime.Now;

            // The status is recomputed from the entity as it stands at this point, before the
            // despesas are priced and the nested exam despesas are merged in below.
            entidade.AtualizaStatusAtendimentoClinica();

            // Despesa prices always come from the supply's last purchase unit price at save time.
            foreach (var despesa in entidade.Despesas)
            {
                // For example, quantity 2 with a last purchase price of 8.75 stores 8.75 and
                // 17.50. Any unit price or total that the client sent is overwritten here.
                despesa.ValorUnitario = despesa.Despesa.ValorUnitarioUltimaCompra;
                despesa.ValorTotal = despesa.Quantidade * despesa.ValorUnitario;
            }

            // Despesas nested under exams are priced and also copied into the visit's own Despesas
            // list, so they are persisted and counted at the visit level.
            foreach (var exame in entidade.Exames)
            {
                // Exams without a Despesas list are skipped rather than iterated.
                if (exame.Despesas == null) continue;
                foreach (var despesa in exame.Despesas)
                {
                    despesa.ValorUnitario = despesa.Despesa.ValorUnitarioUltimaCompra;
                    despesa.ValorTotal = despesa.Quantidade * despesa.ValorUnitario;
                    // The nested despesas are added to the visit list only after the first pricing
                    // loop has finished, so each is priced exactly once, here. Adding to
                    // entidade.Despesas while looping over entidade.Exames is allowed because the
                    // collection being enumerated is not the one being changed.
                    entidade.Despesas.Add(despesa);
                }
            }

            // Runs once every despesa is at the visit level and before the prontuário sections are
            // attached.
            entidade.AtualizarExamesAtendimento();

            // Prontuário sections are copied from the executing user's configured sections before
            // saving, so later edits to that configuration do not change existing visits.
            AddProntuario(entidade);

            // Every repository below comes from this one session, so their writes share the
            // transaction that starts inside the try block.
            using (var sessao = Repositorio.AbrirSessao())
            {
                var atendimentoClinicaRepositorio = sessao.GetRepositorio<AtendimentoClinica>();
                var beneficiarioConvenioRepositorio = sessao.GetRepositorio<BeneficiarioConvenio>();
                var laudoRepositorio = sessao.GetRepositorio<Laudo>();
                var agendaRepositorio = sessao.GetRepositorio<Agenda>();
                var logRepositorio = sessao.GetRepositorio<LogEntidade>();
                var orcamentoRepositorio = sessao.GetRepositorio<Orcamento>();

                try
                {
                    sessao.IniciaTransacao();

                    // A card link with Id 0 has not been stored yet, so it is inserted before the
                    // visit that refers to it. A link that already has an Id is not inserted
                    // again.
                    if (entidade.BeneficiarioConvenio != null && entidade.BeneficiarioConvenio.Id == 0)
                    {
                        beneficiarioConvenioRepositorio.Inclui(entidade.BeneficiarioConvenio);
                    }

                    atendimentoClinicaRepositorio.Inclui(entidade);

                    // GeraLog may return null. In that case no log row is written, but the save
                    // carries on.
                    var log = GeraLog(entidade, loginUsuario, TipoLog.Inclusao);
                    if (log != null)
                    {
                        logRepositorio.Inclui(log);
                    }

                    // The linked schedule entry must exist and must not already point to a visit,
                    // so each schedule slot maps to at most one visit. The check runs after the
                    // visit is inserted so its Id is known, and the insertion is rolled back on
                    // failure.
                    if (entidade.AgendaId > 0)
                    {
                        // The variable named atendimento holds the Agenda entry loaded from
                        // agendaRepositorio, not a visit.
                        var atendimento = agendaRepositorio.Retorna((long)entidade.AgendaId);
                        if (atendimento == null)
                        {
                            Mensagens.Add("Agendamento não encontratado");
                            // The rollback undoes the visit insert, the card link insert and the
                            // log row already made in this transaction.
                            sessao.RollBackTransacao();
                            return false;
                        }

                        // Any positive AtendimentoClinicaId means the slot is already taken, so
                        // the new visit and everything written so far are rolled back.
                        if (atendimento.AtendimentoClinicaId > 0)
                        {
                            Mensagens.Add("Agendamento já possui atendimento");
                            sessao.RollBackTransacao();
                            return false;
                        }

                        // The link lives on the schedule side. The schedule entry stores the new
                        // visit's Id and is merged inside the same transaction, so it is committed
                        // or rolled back together with the visit.
                        atendimento.AtendimentoClinicaId = entidade.Id;
                        atendimento.UltimaAlteracao = DateTime.Now;

                        agendaRepositorio.Merge(atendimento);
                    }

                    // The budget is linked to the new visit and marked Concluido. A budget that
                    // already has a visit is rejected.
                    if (entidade.OrcamentoId > 0)
                    {
                        // Loaded through the session repository, so that the change to the budget
                        // joins the same transaction as the visit.
                        var orcamentoPersistido = orcamentoRepositorio.Retorna((long)entidade.OrcamentoId);

                        if (orcamentoPersistido == null)
                        {
                            Mensagens.Add("Orçamento não encontrado");
                            return false;
                        }

                        // A budget is treated as used when AtendimentoClinicaId is not null. This
                        // differs from the schedule test above, which treats only a positive value
                        // as taken.
                        if (orcamentoPersistido.AtendimentoClinicaId != null)
                        {
                            Mensagens.Add("Orçamento já possui um atendimento");
                            return false;
                        }
                        
                        orcamentoPersistido.AtendimentoClinicaId = entidade.Id;
                        orcamentoPersistido.StatusOrcamento = StatusOrcamento.Concluido;
                        orcamentoPersistido.UltimaAlteracao = DateTime.Now;

                        orcamentoRepositorio.Merge(orcamentoPersistido);
                    }

                    // With no laudos sent and a non-Consulta visit, a laudo is created from a
                    // template for each exam that has one. The first matching template is used,
                    // and the deadline is 24 units from now as computed by the holiday-aware
                    // CalculaPrazo.
                    if(laudos.Count == 0 && entidade.TipoAtendimentoConsultaClinica == TipoAtendimentoConsultaClinica.Atendimento)
                    {
                        // entidade.Exames is not filtered here, so cancelled exams sent at
                        // creation are also offered a laudo from a template.
                        foreach (var atendimentoClinicaExame in entidade.Exames)
                        {
                            // When several templates are linked to the same exam, FirstOrDefault
                            // takes whichever one the query returns first, and the rest are
                            // ignored.
                            var laudoTemplateExame = _servicoLaudoTemplateExame
                                .Consulta(x => x.Exame.Id == atendimentoClinicaExame.Exame.Id).FirstOrDefault();
                            if (laudoTemplateExame != null)
                            {
                                // CalculaPrazo runs once per generated laudo, so every laudo's
                                // deadline starts from the moment it is created.
                                var prazo = _servicoFeriado.CalculaPrazo(DateTime.Now, 24);
                                // A laudo generated from a template starts with the template's
                                // HTML and description, and with an empty list of responsible
                                // signers, so no signature is released at creation.
                                var laudo = new Laudo(atendimentoClinicaExame, laudoTemplateExame.LaudoTemplate, prazo,
                                    laudoTemplateExame.LaudoTemplate.Html, new List<LaudoResponsavel>(), laudoTemplateExame.LaudoTemplate.Descricao);

                                laudoRepositorio.Inclui(laudo);
                            }
                        }
                    }
                    else
                    {
                        // Laudos sent with empty HTML are skipped without any message.
                        foreach (var laudo in laudos)
                        {
                            // This branch is also reached when a Consulta has no laudos, and then
                            // it creates nothing.
                            if (!string.IsNullOrEmpty(laudo.Html))
                            {
                                // The null-conditional Count makes the test false when
                                // Responsaveis is null, so a laudo with no signers skips the
                                // signature permission check entirely.
                                if (laudo.Responsaveis?.Count > 0)
                                {
                                    // Only signers whose signature is marked as printable are
                                    // checked. Signers who do not release a signature need no
                                    // permission.
                                    var assinaturasLiberadas =
                                        laudo.Responsaveis.Where(x => x.PodeImprimirAssinatura).ToList();
                                    // Releasing someone else's signature is allowed only for an
                                    // Administrador, or for a secretary linked to that signer.
                                    // Anyone else makes the whole inclusion fail and roll back.
                                    foreach (var responsavel in assinaturasLiberadas)
                                    {
                                        // A signer whose login equals the current user's login is
                                        // releasing their own signature and needs no further
                                        // check.
                                        if (responsavel.AssinaturaUsuarioMed.UsuarioMed.Login != loginUsuario)
                                        {
                                            // The current user is looked up again for each foreign
                                            // signer whose signature is released.
                                            var usuarioLogado = _servicoUsuarioMed.RetornaPorLogin(loginUsuario);
                                            // Tipo is compared as a plain string. The case labels
                                            // must match the stored values exactly, including
                                            // letter case, or the default case applies.
                                            switch (usuarioLogado.Tipo)
                                            {
                                                case "Administrador":
                                                    //Nao fazer nada pq o Administrador tem acesso liberado as assinaturas
                                                    continue;
                                                case "Secretaria":
                                                    // The query returns every link where the signer is
                                                    // the contracted user and the current user is the
                                                    // secretary. A count of zero means this secretary
                                                    // does not work for that signer.
                                                    var secretaria = _servicoContratadoSecretaria
                                                        .Consulta(x =>
                                                            x.Contratado.Id ==
                                                            responsavel.AssinaturaUsuarioMed.UsuarioMed.Id
                                                            && x.Secretaria.Id == usuarioLogado.Id);
                                                    if (secretaria.Count == 0)
                                                    {
                                                        // The message names the laudo by its Descricao and
                                                        // carries a 500 status code, like the other
                                                        // permission errors in this class.
                                                        Mensagens.Add(
                                                            new Exception("Somente a secretária do responsável ou o responsável pelo laudo " +
                                                                          laudo.Descricao + " pode liberar a assinatura"),
                                                            HttpStatusCode.InternalServerError);
                                                        return false;
                                                    }

                                                    continue;
                                                // Any Tipo other than the two named strings,
                                                // including null, ends here. So a Profissional or
                                                // Prestador cannot release another user's signature.
                                                default:
                                                    Mensagens.Add(
                                                        new Exception("Somente o responsável pelo laudo " +
                                                                      laudo.Descricao + " pode liberar a assinatura"),
                                                        HttpStatusCode.InternalServerError);
                                                    return false;
                                            }
                                        }
                                    }
                                }
                                
                                // The deadline and the template are worked out for each supplied
                                // laudo. A LaudoTemplateId with no match gives a null template,
                                // which is passed to the Laudo constructor as it is.
                                var prazo = _servicoFeriado.CalculaPrazo(DateTime.Now, 24);
                                var laudoTemplate = _servicoLaudoTemplate.Consulta(x => x.Id == laudo.LaudoTemplateId).FirstOrDefault();

                                // A laudo that names an exam is attached to the matching exam of
                                // this visit. Otherwise it is attached to the visit itself.
                                Laudo laudoPersistir = laudo.Exame != null
                                    ? new Laudo(
                                        entidade.Exames.FirstOrDefault(x => x.Exame.Id == laudo.Exame.Id), laudoTemplate,
                                        prazo, laudo.Html, laudo.Responsaveis, laudo.Descricao)
                                    : new Laudo(entidade, prazo, laudo.Html, laudo.Responsaveis, laudo.Descricao, laudoTemplate);

                                // When a laudo names an exam that no exam of this visit matches by
                                // Id, FirstOrDefault passes null as the exam to the constructor.
                                laudoRepositorio.Inclui(laudoPersistir);
                            }
                        }
                    }

                    // The commit comes only after every laudo is queued. An exception thrown by
                    // any repository call above goes to the catch, which rolls back and hands the
                    // exception and the entity to TryTranslateErrorDataBase.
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
        /// Updates a stored visit from a complete entity. Stored exams and despesas that are
        /// missing from the request are kept as cancelled, kept and new despesas are repriced,
        /// status and exams are recomputed, and the visit is merged with a log entry. Then each
        /// laudo's status is brought in line with the visit or its exam. It returns the merged
        /// entity, or null with a message.
        /// </summary>
        public override AtendimentoClinica Merge(AtendimentoClinica entidadeNew, string loginUsuario)
        {
            entidadeNew = entidadeNew.VincularColecoes() as AtendimentoClinica;
            
            if (entidadeNew == null)
            {
                Mensagens.Add(new Exception("menu.mensagem.registro.nao.encontrado"), HttpStatusCode.NotFound);
                return null;
            }

            // The stored visit is loaded twice: here only to confirm it exists, and again below,
            // after validation, to supply the stored exams and despesas.
            if (Retorna(entidadeNew.Id) == null)
            {
                Mensagens.Add(new Exception("menu.mensagem.registro.nao.encontrado"), HttpStatusCode.NotFound);
                return null;
            }

            // Validacoes checks the incoming entity as sent, before the rows that are missing from
            // it are re-added below as cancelled.
            if (!Validacoes(entidadeNew))
            {
                return null;
            }

            // entidadePersistida is the stored state. Comparing its exam and despesa Ids with the
            // incoming lists shows which rows the client left out.
            var entidadePersistida = Retorna(entidadeNew.Id);


            using (var sessao = Repositorio.AbrirSessao())
            {
                var atendimentoClinicaRepositorio = sessao.GetRepositorio<AtendimentoClinica>();
                var logRepositorio = sessao.GetRepositorio<LogEntidade>();

                try
                {
                    sessao.IniciaTransacao();

                    // An exam that was saved before but is missing from the incoming list is not
                    // deleted. It is re-added as cancelled with no execution date, so the merge
                    // keeps the row and its history.
                    foreach (var atendimentoClinicaExameOld in entidadePersistida.Exames)
                    {
                        // Matching is by Id alone. New incoming exams carry Id 0, so they never
                        // match a stored exam and are left as they are.
                        var atendimentoClinicaExame = entidadeNew.Exames.Any(x => x.Id == atendimentoClinicaExameOld.Id)
                            ? entidadeNew.Exames.First(x => x.Id == atendimentoClinicaExameOld.Id)
                            : null;

                        if (atendimentoClinicaExame == null)
                        {
                            atendimentoClinicaExameOld.Cancelado = true;
                            atendimentoClinicaExameOld.DataExecucao = null;
                            // The stored object itself is appended to the incoming list, so the
                            // merge below writes that row back with Cancelado set and no execution
                            // date.
                            entidadeNew.Exames.Add(atendimentoClinicaExameOld);
                        }
                    }
                    
                    // Despesas follow the same rule as exams: a missing one comes back as
                    // cancelled. One that is kept is repriced from the supply's last purchase unit
                    // price, not from the value the client sent.
                    foreach (var atendimentoClinicaDespesaOld in entidadePersistida.Despesas)
                    {
                        // Matching is by Id, so a despesa that the client sent again with a new
                        // quantity is repriced below using that new quantity.
                        var atendimentoClinicaDespesa = entidadeNew.Despesas.FirstOrDefault(x => x.Id == atendimentoClinicaDespesaOld.Id);

                        if (atendimentoClinicaDespesa == null)
                        {
                            atendimentoClinicaDespesaOld.Cancelado = true;
                            entidadeNew.Despesas.Add(atendimentoClinicaDespesaOld);
                        }
                        else
                        {
                            atendimentoClinicaDespesa.ValorUnitario = atendimentoClinicaDespesa.Despesa.ValorUnitarioUltimaCompra;
                            atendimentoClinicaDespesa.ValorTotal = atendimentoClinicaDespesa.Quantidade * atendimentoClinicaDespesa.ValorUnitario;
                        }
                    }
                    
                    // New despesas (Id 0) are priced here. For example, quantity 3 at a last
                    // purchase unit price of 12.50 gives a total of 37.50.
                    foreach (var atendimentoClinicaDespesaNew in entidadeNew.Despesas.Where(x => x.Id == 0))
                    {
                        // The despesas re-added as cancelled above keep their non-zero Ids, so
                        // this Id 0 filter leaves their stored prices untouched.
                        atendimentoClinicaDespesaNew.ValorUnitario = atendimentoClinicaDespesaNew.Despesa.ValorUnitarioUltimaCompra;
                        atendimentoClinicaDespesaNew.ValorTotal = atendimentoClinicaDespesaNew.Quantidade * atendimentoClinicaDespesaNew.ValorUnitario;
                    }

                    // The status and the exam update run after the re-added cancelled rows are
                    // back in the lists, so those cancellations are taken into account.
                    entidadeNew.UltimaAlteracao = DateTime.Now;

                    entidadeNew.AtualizaStatusAtendimentoClinica();
                    
                    entidadeNew.AtualizarExamesAtendimento();

                    // The merged instance returned by the repository replaces entidadeNew, so the
                    // log and the laudo queries below work on the merged state, and it is also
                    // what the caller gets back.
                    entidadeNew = atendimentoClinicaRepositorio.Merge(entidadeNew);
                    
                    var log = GeraLog(entidadeNew, loginUsuario, TipoLog.Alteracao);
                    if (log != null)
                    {
                        logRepositorio.Inclui(log);
                    }

                    var laudoRepositorio = sessao.GetRepositorio<Laudo>();

                    // Laudos attached directly to the visit, with no exam, follow the visit's
                    // cancelled state. Laudos tied to an exam follow that exam's own Cancelado
                    // flag in the loop below.
                    var atendimentoCanceladoState = entidadeNew.StatusAtendimentoClinica == StatusAtendimentoClinica.Cancelado;
                    foreach (var laudo in laudoRepositorio.Consulta(x => x.AtendimentoClinica.Id == entidadeNew.Id && x.AtendimentoClinicaExame == null))
                    {
                        // Each laudo linked directly to the visit receives the same flag and is
                        // written back with Altera, inside the same transaction as the visit
                        // merge.
                        laudo.AtualizaStatusLaudo(atendimentoCanceladoState);
                        laudoRepositorio.Altera(laudo);
                    }

                    foreach (var atendimentoClinicaExame in entidadeNew.Exames)
                    {
                        // The exams re-added as cancelled above are in this list as well, so their
                        // laudos receive true here.
                        var cancelado = atendimentoClinicaExame.Cancelado;

                        // One query runs per exam of the merged visit, selecting the laudos linked
                        // to that exam's Id.
                        var laudos = laudoRepositorio.Consulta(x => x.AtendimentoClinicaExame.Id == atendimentoClinicaExame.Id);
                        foreach (var laudo in laudos)
                        {
                            laudo.AtualizaStatusLaudo(cancelado);
                            laudoRepositorio.Altera(laudo);
                        }
                    }

                    sessao.CommitaTransacao();
                }
                catch (Exception ex)
                {
                    // A failure at any step, from the visit merge to the last laudo update, undoes
                    // them all and makes the method return null.
                    sessao.RollBackTransacao();
                    TryTranslateErrorDataBase(entidadeNew, ex);
                    return null;
                }
            }
            
            return entidadeNew;
        }

        /// <summary>
        /// Overrides the base delete so that no visit is loaded and nothing is removed. Every call
        /// returns null with a 500 message.
        /// </summary>
        public override AtendimentoClinica Exclui(long id, string loginUsuario)
        {
            // Deletion is always refused; exams are cancelled instead.
            Mensagens.Add(new Exception("Não é permitido excluir nenhum atendimento! Você pode cancelar os exames do atendimento."), HttpStatusCode.InternalServerError);
            return null;
        }

        /// <summary>
        /// Delegates to Merge. Any failure there, which Merge reports by returning null, becomes
        /// false, and the messages stay in Mensagens.
        /// </summary>
        public override bool Altera(AtendimentoClinica entidade, string loginUsuario)
        {
            return Merge(entidade, loginUsuario) != null;
        }

        /// <summary>
        /// An Id greater than 0 updates through Merge, and anything else creates a new visit.
        /// </summary>
        public override bool Salva(AtendimentoClinica entidade, string loginUsuario)
        {
            if (entidade != null && entidade.Id > 0)
            {
                return Merge(entidade, loginUsuario) != null;
            }

            // A null entidade also reaches this line, because the Id test needs a non-null entity.
            // Overload resolution sends this call to an Inclui that takes the entity itself, not
            // to the view-model Inclui above, so that path does not create template laudos or link
            // the schedule and budget.
            return Inclui(entidade, loginUsuario);
        }

        /// <summary>
        /// Loads the visit by Id and passes it to the PDF service. No check is made here, so a
        /// visit that is not found is passed on as null.
        /// </summary>
        public byte[] GerarFichaAtendimentoPdf(long atendimentoId)
        {
            var atendimento = Retorna(atendimentoId);
            return _servicoPdf.GerarFichaAtendimentoPdf(atendimento);
        }

        /// <summary>
        /// Loads the visit and forwards posicao to the label PDF unchanged.
        /// </summary>
        public byte[] GerarEtiquetaPdf(long atendimentoId, int posicao)
        {
            var atendimento = Retorna(atendimentoId);
            return _servicoPdf.GerarEtiquetaPdf(atendimento, posicao);
        }

        /// <summary>
        /// Asks the insurer to authorize the visit's exams. After the checks on insurer, card,
        /// requesting professional and insurer link, it builds an elective request with a new
        /// transaction number, sends it, stores the XML exchange, applies the reply to the guide
        /// status and the exams, and merges the visit with a log entry. Through the out parameter
        /// the caller gets the loaded visit, and after the save the merged one.
        /// </summary>
        public bool AutorizarAtendimento(long atendimentoClinicaId, string usuarioLogin,
            out AtendimentoClinica atendimentoClinica)
        {
            atendimentoClinica = Retorna(atendimentoClinicaId);

            if (atendimentoClinica == null)
            {
                Mensagens.Add(new Exception("Atendimento não foi encontrado!"), HttpStatusCode.InternalServerError);
                return false;
            }

            // The visit's own Convenio must be set, but the insurer used for the link check below
            // is the one reached through BeneficiarioConvenio.
            if (atendimentoClinica.Convenio == null)
            {
                Mensagens.Add(new Exception("Atendimento sem convênio!"),HttpStatusCode.InternalServerError);
                return false;
            }

            if (atendimentoClinica.BeneficiarioConvenio == null)
            {
                Mensagens.Add(new Exception("Atendimento sem o número do cartão do beneficiário!"), HttpStatusCode.InternalServerError);
                return false;
            }

            // A requesting professional is required, because the insurer link lookup below is made
            // on that professional.
            if (atendimentoClinica.ProfissionalSolicitante == null)
            {
                Mensagens.Add(new Exception("Atendimento sem o profissional solicitante!"), HttpStatusCode.InternalServerError);
                return false;
            }

            var convenio = atendimentoClinica.BeneficiarioConvenio.Convenio;
            // GetContratadoConvenio takes the insurer Id from the card link. A null result means
            // the professional has no link to that insurer, and the request is refused before any
            // sequence number is used.
            var contratadoConvenio = atendimentoClinica.ProfissionalSolicitante.GetContratadoConvenio(convenio.Id);

            if (contratadoConvenio == null)
            {
                Mensagens.Add(new Exception("Profissional Solicitante sem vínculo com o convenio do atendimento!"), HttpStatusCode.InternalServerError);
                return false;
            }

            // The transaction number is drawn before the request is validated, so a number is used
            // up even when IsValid then fails.
            var sequencialTransacao = _servicoSequence.GetNextSequencialTransacao();

            var autorizacaoProcedimentoVm = new SolicitacaoProcedimentoVm(atendimentoClinica, sequencialTransacao,
                usuarioLogin, CaraterAtendimento.Eletiva, null, false);

            // ToStringList joins every invalid parameter into one message text, so the caller sees
            // all the problems in a single 500 message.
            if (!autorizacaoProcedimentoVm.IsValid(out var invalidParameterList))
            {
                Mensagens.Add(new Exception(invalidParameterList.ToStringList()), HttpStatusCode.InternalServerError);
                return false;
            }

            // retorno is the success flag of the call. The reply object may be set even when
            // retorno is false, which is why storing the XML and applying the reply are tested
            // separately below.
            var retorno = _servicoIntegracaoTiss.SolicitacaoProcedimento(autorizacaoProcedimentoVm, out var solicitacaoProcedimentoRetornoVm);

            if (solicitacaoProcedimentoRetornoVm != null)
            {
                _servicoXmlAtendimentoClinica.Inclui(atendimentoClinica, solicitacaoProcedimentoRetornoVm.XmlEnvio,
                    solicitacaoProcedimentoRetornoVm.XmlRetorno, usuarioLogin);
            }

            // The response is applied only when the call succeeded and returned a body. The
            // request and response XML are stored before that whenever a body exists, even on
            // failure.
            if (retorno && solicitacaoProcedimentoRetornoVm != null)
            {
                // StatusSolicitacao is copied before the glosa test, so the guide's request status
                // is updated both when there is a glosa and when there is none.
                atendimentoClinica.StatusGuia.StatusSolicitacao = solicitacaoProcedimentoRetornoVm.StatusSolicitacao;
                
                // A guide-level glosa denies every exam: authorized and executed quantities go to
                // 0 and the execution date is cleared.
                if (solicitacaoProcedimentoRetornoVm.StatusGlosa != null)
                {
                    // The glosa status from the reply is replaced by the object RetornaStatusGlosa
                    // returns, and that same object is then assigned to every exam.
                    solicitacaoProcedimentoRetornoVm.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(solicitacaoProcedimentoRetornoVm.StatusGlosa);
                    
                    // Every exam is marked, whether or not it is cancelled, and any earlier
                    // authorization on it is wiped.
                    foreach(var exame in atendimentoClinica.Exames)
                    {
                        exame.StatusGlosa = solicitacaoProcedimentoRetornoVm.StatusGlosa;
                        exame.QuantidadeAutorizada = 0;
                        exame.QuantidadeExecutada = 0;
                        exame.DataExecucao = null;
                    }
                }
                else
                {
                    // With no guide-level glosa, the insurer's guide number, authorization date
                    // and validity date overwrite the visit's values, even when the reply leaves
                    // them empty.
                    atendimentoClinica.NumeroGuiaOperadora =
                        solicitacaoProcedimentoRetornoVm.NumeroGuiaOperadora;
                    atendimentoClinica.DataAutorizacao = solicitacaoProcedimentoRetornoVm.DataAutorizacao;
                    atendimentoClinica.DataValidade = solicitacaoProcedimentoRetornoVm.DataValidade;

                    // Each authorized procedure is matched to the first exam having the same
                    // procedure code and table code for the beneficiary's insurer. Unmatched
                    // procedures are ignored.
                    foreach (var procedimentoAutorizado in solicitacaoProcedimentoRetornoVm.ProcedimentosAutorizados)
                    {
                        // atendimentoClinicaNew holds the same reference as atendimentoClinica. It
                        // is a local copy that the matching lambda below captures.
                        var atendimentoClinicaNew = atendimentoClinica;

                        // When several exams carry the same procedure codes for the insurer, only
                        // the first one is updated. A second authorized procedure with the same
                        // codes lands on that same first exam again and overwrites it.
                        var atendimentoExame = atendimentoClinicaNew
                            .Exames
                            .FirstOrDefault(x => x.Exame.Procedimentos.Any(y => y.Procedimento.Codigo == procedimentoAutorizado.Procedimento.Codigo &&
                                y.Procedimento.TabelaProcedimento.Codigo == procedimentoAutorizado.Procedimento.TabelaProcedimento.Codigo &&
                                y.Convenio.Id == atendimentoClinicaNew.BeneficiarioConvenio.Convenio.Id));
                        
                        if (atendimentoExame != null)
                        {
                            // A glosa on a single procedure clears only the matched exam. Its
                            // status is stored as received, without passing through
                            // RetornaStatusGlosa as the guide-level glosa does.
                            if (procedimentoAutorizado.TemGlosa())
                            {
                                atendimentoExame.StatusGlosa = procedimentoAutorizado.StatusGlosa;
                                atendimentoExame.QuantidadeAutorizada = 0;
                                atendimentoExame.QuantidadeExecutada = 0;
                                atendimentoExame.DataExecucao = null;
                            }
                            else
                            {
                                // Without a glosa, the executed quantity is set equal to the
                                // authorized quantity and the execution date to now.
                                atendimentoExame.QuantidadeAutorizada =
                                    Convert.ToInt32(procedimentoAutorizado.QuantidadeAutorizada);
                                // For example, an authorized quantity of 2 sets both
                                // QuantidadeAutorizada and QuantidadeExecutada to 2, which marks
                                // the exam as fully executed at authorization time.
                                atendimentoExame.QuantidadeExecutada =
                                    atendimentoExame.QuantidadeAutorizada;
                                atendimentoExame.DataExecucao =
                                    DateTime.Now;
                            }
                        }
                    }
                }
            }

            // The visit is saved even when the insurer call failed. After that, integration errors
            // replace this service's messages.
            atendimentoClinica.UltimaAlteracao = DateTime.Now;
            // This save runs on both the success and the failure path of the insurer call, so the
            // stored visit always gets the new UltimaAlteracao and whatever reply was applied.
            using (var sessao = Repositorio.AbrirSessao())
            {
                var atendimentoClinicaRepositorio = sessao.GetRepositorio<AtendimentoClinica>();
                var logRepositorio = sessao.GetRepositorio<LogEntidade>();

                try
                {
                    sessao.IniciaTransacao();

                    // The merged instance replaces the variable, so the out parameter and the
                    // status description read below come from the merged visit.
                    atendimentoClinica = atendimentoClinicaRepositorio.Merge(atendimentoClinica);
                    var log = GeraLog(atendimentoClinica, usuarioLogin, TipoLog.Alteracao);
                    if (log != null)
                    {
                        logRepositorio.Inclui(log);
                    }

                    sessao.CommitaTransacao();
                }
                catch (Exception ex)
                {
                    sessao.RollBackTransacao();
                    TryTranslateErrorDataBase(atendimentoClinica, ex);
                    return false;
                }
            }

            // HasErro looks only at the integration service's messages. When it finds an error,
            // those messages take the place of this service's list, so anything added here before
            // is no longer reported.
            if (Fenbetec.Dominio.Extensoes.MensagemTools.HasErro(_servicoIntegracaoTiss.Mensagens))
            {
                Mensagens = _servicoIntegracaoTiss.Mensagens;
                return false;
            }
            // On success the integration status description is returned as a message, with an
            // error status code, so the caller can show it.
            Mensagens.Add(new Exception(atendimentoClinica.StatusGuia.StatusIntegracao.GetDescription()),
                HttpStatusCode.InternalServerError);
            return true;
        }

        /// <summary>
        /// Asks the insurer for the current authorization status of the visit's guide. On a
        /// successful reply it applies the result in the same way as AutorizarAtendimento and
        /// saves. Unlike authorization, it does not check insurer, card, requesting professional or
        /// insurer link before building the request, and leaves those to IsValid.
        /// </summary>
        public bool StatusAtendimento(long atendimentoClinicaId, string usuarioLogin, out AtendimentoClinica atendimentoClinica)
        {
            atendimentoClinica = Retorna(atendimentoClinicaId);

            if (atendimentoClinica == null)
            {
                Mensagens.Add(new Exception("Atendimento não foi encontrado!"), HttpStatusCode.InternalServerError);
                return false;
            }

            // As with authorization, the sequence number is used up before the request is
            // validated.
            var sequencialTransacao = _servicoSequence.GetNextSequencialTransacao();

            var autorizacaoProcedimentoVm = new SolicitacaoStatusAutorizacaoVm(atendimentoClinica, sequencialTransacao, 
                usuarioLogin, false);

            if (!autorizacaoProcedimentoVm.IsValid(out var invalidParameterList))
            {
                Mensagens.Add(new Exception(invalidParameterList.ToStringList()), HttpStatusCode.InternalServerError);
                return false;
            }

            var retorno = _servicoIntegracaoTiss.SolicitacaoStatusAutorizacao(autorizacaoProcedimentoVm, out var situacaoAutorizacaoVm);

            if (situacaoAutorizacaoVm != null)
            {
                _servicoXmlAtendimentoClinica.Inclui(atendimentoClinica, situacaoAutorizacaoVm.XmlEnvio,
                    situacaoAutorizacaoVm.XmlRetorno, usuarioLogin);
            }

            // Unlike authorization, here a failed call or an empty response skips the save
            // entirely and passes the integration messages through.
            if (retorno && situacaoAutorizacaoVm != null)
            {
                // The guide's request status is copied first, so it is updated whether or not a
                // glosa follows.
                atendimentoClinica.StatusGuia.StatusSolicitacao = situacaoAutorizacaoVm.StatusSolicitacao;

                // Glosa handling and quantity updates mirror AutorizarAtendimento.
                if (situacaoAutorizacaoVm.TemGlosa())
                {
                    // The guide-level test here is TemGlosa() on the reply, while
                    // AutorizarAtendimento tests its StatusGlosa against null. A change to either
                    // rule must be made in both places to keep them matching.
                    situacaoAutorizacaoVm.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(situacaoAutorizacaoVm.StatusGlosa);
                    
                    foreach(var exame in atendimentoClinica.Exames)
                    {
                        exame.StatusGlosa = situacaoAutorizacaoVm.StatusGlosa;
                        exame.QuantidadeAutorizada = 0;
                        exame.QuantidadeExecutada = 0;
                        exame.DataExecucao = null;
                    }
                }
                else
                {
                    atendimentoClinica.NumeroGuiaOperadora = situacaoAutorizacaoVm.NumeroGuiaOperadora;
                    atendimentoClinica.DataAutorizacao = situacaoAutorizacaoVm.DataAutorizacao;
                    atendimentoClinica.DataValidade = situacaoAutorizacaoVm.DataValidade;

                    foreach (var procedimentoAutorizado in situacaoAutorizacaoVm.ProcedimentosAutorizados)
                    {
                        var atendimentoClinicaNew = atendimentoClinica;

                        var atendimentoExame = atendimentoClinicaNew
                            .Exames
                            .FirstOrDefault(x => x.Exame.Procedimentos.Any(y => y.Procedimento.Codigo == procedimentoAutorizado.Procedimento.Codigo &&
                                y.Procedimento.TabelaProcedimento.Codigo == procedimentoAutorizado.Procedimento.TabelaProcedimento.Codigo &&
                                y.Convenio.Id == atendimentoClinicaNew.BeneficiarioConvenio.Convenio.Id));

                        if (atendimentoExame != null)
                        {
                            if (procedimentoAutorizado.TemGlosa())
                            {
                                atendimentoExame.StatusGlosa = procedimentoAutorizado.StatusGlosa;
                                atendimentoExame.QuantidadeAutorizada = 0;
                                atendimentoExame.QuantidadeExecutada = 0;
                                atendimentoExame.DataExecucao = null;
                            }
                            else
                            {
                                atendimentoExame.QuantidadeAutorizada =
                                    Convert.ToInt32(procedimentoAutorizado.QuantidadeAutorizada);
                                atendimentoExame.QuantidadeExecutada =
                                    atendimentoExame.QuantidadeAutorizada;
                                atendimentoExame.DataExecucao =
                                    DateTime.Now;
                            }
                        }
                    }
                }

                // UltimaAlteracao is set only on this success path. A failed call returns through
                // the else branch without saving anything.
                atendimentoClinica.UltimaAlteracao = DateTime.Now;

                using (var sessao = Repositorio.AbrirSessao())
                {
                    var atendimentoClinicaRepositorio = sessao.GetRepositorio<AtendimentoClinica>();
                    var logRepositorio = sessao.GetRepositorio<LogEntidade>();

                    try
                    {
                        sessao.IniciaTransacao();

                        atendimentoClinica = atendimentoClinicaRepositorio.Merge(atendimentoClinica);
                        var log = GeraLog(atendimentoClinica, usuarioLogin, TipoLog.Alteracao);

                        if (log != null)
                        {
                            logRepositorio.Inclui(log);
                        }

                        sessao.CommitaTransacao();
                    }
                    catch (Exception ex)
                    {
                        sessao.RollBackTransacao();
                        TryTranslateErrorDataBase(atendimentoClinica, ex);
                        return false;
                    }
                }

            }
            else
            {
                // The integration service's messages replace this service's list, so the caller
                // sees the insurer-side reason for the failure.
                Mensagens = _servicoIntegracaoTiss.Mensagens;
                return false;
            }

            // On success, the integration status description is returned as a message with a 500
            // code, as in AutorizarAtendimento.
            Mensagens.Add(new Exception(atendimentoClinica.StatusGuia.StatusIntegracao.GetDescription()), HttpStatusCode.InternalServerError);
            return true;
        }

        /// <summary>
        /// Asks the insurer to cancel the visit's guide once PodeCancelar has passed. When the
        /// receipt has no glosa, it stores StatusCancelamento and merges the visit with a log
        /// entry. A glosa returns its full description, and a failed call passes the integration
        /// messages through.
        /// </summary>
        public bool CancelaAtendimento(long atendimentoClinicaId, string usuarioLogin, out AtendimentoClinica atendimentoClinica)
        {
            atendimentoClinica = Retorna(atendimentoClinicaId);

            if (!PodeCancelar(atendimentoClinica))
            {
                return false;
            }

            // The final argument 1 is passed to CancelaGuiaVm as given.
            var cancelaGuiaVm = new CancelaGuiaVm(atendimentoClinica, _servicoSequence.GetNextSequencialTransacao(), usuarioLogin,
                1);

            if (!cancelaGuiaVm.IsValid(out var invalidParameterList))
            {
                Mensagens.Add(new Exception(invalidParameterList.ToStringList()), HttpStatusCode.InternalServerError);
                return false;
            }

            // retorno and the receipt are tested together below. The XML is stored whenever a
            // receipt exists, even when retorno is false.
            var retorno = _servicoIntegracaoTiss.CancelaGuia(cancelaGuiaVm, out var reciboCancelaGuiaVm);

            if (reciboCancelaGuiaVm != null)
            {
                _servicoXmlAtendimentoClinica.Inclui(atendimentoClinica, reciboCancelaGuiaVm.XmlEnvio,
                    reciboCancelaGuiaVm.XmlRetorno, usuarioLogin);
            }

            if (retorno && reciboCancelaGuiaVm != null)
            {
                // A glosa on the cancellation receipt aborts it, reports the glosa's full
                // description, and leaves the guide status unchanged.
                if (reciboCancelaGuiaVm.TemGlosa())
                {
                    reciboCancelaGuiaVm.StatusGlosa = _servicoGlosa.RetornaStatusGlosa(reciboCancelaGuiaVm.StatusGlosa);
                    Mensagens.Add(new Exception(reciboCancelaGuiaVm.StatusGlosa.DescricaoGlosaWsCompleta), HttpStatusCode.InternalServerError);
                    return false;
                }

                // Only the guide's cancellation status changes. The exam quantities, execution
                // dates and the visit's own status are left as they are.
                atendimentoClinica.StatusGuia.StatusCancelamento = reciboCancelaGuiaVm.StatusCancelamento;
                atendimentoClinica.UltimaAlteracao = DateTime.Now;

                using (var sessao = Repositorio.AbrirSessao())
                {
                    var atendimentoClinicaRepositorio = sessao.GetRepositorio<AtendimentoClinica>();
                    var logRepositorio = sessao.GetRepositorio<LogEntidade>();

                    try
                    {
                        sessao.IniciaTransacao();

                        atendimentoClinica = atendimentoClinicaRepositorio.Merge(atendimentoClinica);
                        var log = GeraLog(atendimentoClinica, usuarioLogin, TipoLog.Alteracao);

                        if (log != null)
                        {
                            logRepositorio.Inclui(log);
                        }

                        sessao.CommitaTransacao();
                    }
                    catch (Exception ex)
                    {
                        sessao.RollBackTransacao();
                        TryTranslateErrorDataBase(atendimentoClinica, ex);
                        return false;
                    }
                }

            }
            else
            {
                Mensagens = _servicoIntegracaoTiss.Mensagens;
                return false;
            }

            // On success, the message carries the cancellation status description with a 500 code,
            // so the caller can display it.
            Mensagens.Add(new Exception(atendimentoClinica.StatusGuia.StatusCancelamento.GetDescription()), HttpStatusCode.InternalServerError);
            return true;
        }

        /// <summary>
        /// Cancellation needs a visit that is not invoiced and a guide whose status allows
        /// cancelling.
        /// </summary>
        private bool PodeCancelar(AtendimentoClinica entidade)
        {
            // The invoiced test comes first, so an invoiced visit reports that reason even when
            // its guide could not be cancelled anyway.
            if(entidade.StatusAtendimentoClinica == StatusAtendimentoClinica.Faturado)
            {
                Mensagens.Add(new Exception("Atendimento já Faturado!"), HttpStatusCode.InternalServerError);
                return false;
            }
            // PodeCancelarGuia is a flag on StatusGuia that holds the rule. When it is false, the
            // visit is reported as not authorized.
            if (!entidade.StatusGuia.PodeCancelarGuia)
            {
                Mensagens.Add(new Exception("Atendimento não está autorizado!"), HttpStatusCode.InternalServerError);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Closes a visit. After checking that the user may finalize it and that every prescription
        /// and certificate is filled in, it marks the visit finalized and copies the prontuário
        /// answers into the stored questions. In one transaction it then merges the visit, logs it,
        /// marks the schedule entry Finalizado and saves the edited and new prescriptions and
        /// certificates.
        /// </summary>
        public bool FinalizarAtendimento(FinalizarAtendimentoViewModel finalizarAtendimentoViewModel, string loginUsuario)
        {
            var atendimentoClinica = Retorna(finalizarAtendimentoViewModel.AtendimentoId);
            if (atendimentoClinica == null)
            {
                Mensagens.Add(new Exception("Atendimento não encontrado"), HttpStatusCode.InternalServerError);
                return false;
            }

            // The user is resolved from the login so that the switch below can read Tipo, and the
            // secretary check can read Id.
            var usuarioLogado = _servicoUsuarioMed.RetornaPorLogin(loginUsuario);
            if (usuarioLogado == null)
            {
                Mensagens.Add(new Exception("Usuário não encontrado"), HttpStatusCode.InternalServerError);
                return false;
            }

            // Profissional and Prestador users may finalize only visits they executed. A
            // Secretaria may finalize only for a linked contracted user. UsuarioBeneficiario is
            // refused. Any other type, such as Administrador, passes.
            switch (usuarioLogado.Tipo)
            {
                case "Profissional":
                case "Prestador":
                    // The executor and the current user are compared by login string, so a
                    // Profissional or Prestador may finalize only visits executed under their own
                    // login.
                    if (atendimentoClinica.ContratadoExecutante.Login != usuarioLogado.Login)
                    {
                        Mensagens.Add(new Exception("Você não está autorizado para finalizar esse atendimento"), HttpStatusCode.InternalServerError);
                        return false;
                    }
                    break;
                case "Secretaria":
                    // FirstOrDefault returns the first link or null. This has the same effect as
                    // the Count test used for signatures in Inclui.
                    var secretaria = _servicoContratadoSecretaria
                        .Consulta(x =>
                            x.Contratado.Id == atendimentoClinica.ContratadoExecutante.Id
                            && x.Secretaria.Id == usuarioLogado.Id).FirstOrDefault();
                    if (secretaria == null)
                    {
                        Mensagens.Add(new Exception("Você não está autorizado para finalizar esse atendimento"), HttpStatusCode.InternalServerError);
                        return false;
                    }
                    break;
                case "UsuarioBeneficiario":
                    Mensagens.Add(new Exception("Você não está autorizado para finalizar esse atendimento"), HttpStatusCode.InternalServerError);
                    return false;
            }

            // Both blank checks run before any field of the visit is changed, so a rejected
            // request leaves the loaded visit untouched.
            if (finalizarAtendimentoViewModel.Prescricoes.Any(x => string.IsNullOrEmpty(x.Html) || string.IsNullOrEmpty(x.Descricao)))
            {
                Mensagens.Add("Existe(m) prescrição(ões) com a descrição e/ou conteúdo em branco");
                return false;
            }

            if (finalizarAtendimentoViewModel.Atestados.Any(x => string.IsNullOrEmpty(x.Html) || string.IsNullOrEmpty(x.Descricao)))
            {
                Mensagens.Add("Existe(m) atestado(s) com a descrição e/ou conteúdo em branco");
                return false;
            }

            // The visit is marked finalized in memory here. Nothing is stored until the merge
            // inside the transaction below.
            atendimentoClinica.DataFinalizacao = DateTime.Now;
            atendimentoClinica.Finalizado = true;
            atendimentoClinica.UltimaAlteracao = DateTime.Now;

            // Answers are matched to questions by question Id. Questions without an answer keep
            // their stored value.
            foreach (var secao in atendimentoClinica.SecoesProntuario)
            {
                foreach (var pergunta in secao.Perguntas)
                {
                    // Answers are matched to questions by the question's Id. If the request holds
                    // two answers with the same Id, the first one wins.
                    var respostaPergunta = finalizarAtendimentoViewModel.RespostasProntuario.FirstOrDefault(x => x.Id == pergunta.Id);

                    if (respostaPergunta != null)
                    {
                        // MultiCheck is recognized by the stored question's type, whatever type
                        // the incoming answer claims.
                        if (pergunta.TipoRespostaProntuario == TipoRespostaProntuario.MultiCheck)
                        {
                            // The stored answer is rebuilt from empty each time, so no part of an
                            // earlier MultiCheck answer survives.
                            pergunta.Resposta = string.Empty;

                            // The loop walks the question's configured options, so options sent by
                            // the request that are not configured are ignored.
                            foreach (var item in pergunta.TipoRespostaProntuarioConfiguracaoMultiCheck)
                            {
                                var retorno = respostaPergunta.TipoRespostaProntuarioConfiguracaoMultiCheck.FirstOrDefault(x => x.Opcao == item.Opcao);
                                var returnString = retorno?.Resposta.ToString() ?? "False";

                                // Each option listed in the question's configuration contributes
                                // one entry, in configuration order, so the stored answer lines up
                                // by position with the options. An option the request does not
                                // mention is stored as "False". For example, three options where
                                // only the second is sent as true give "False;True;False".
                                if (string.IsNullOrEmpty(pergunta.Resposta))
                                {
                                    pergunta.Resposta = returnString;
                                }
                                else
                                {
                                    pergunta.Resposta = pergunta.Resposta + ';' + returnString;
                                }   
                            }
                            continue;
                        }

                        // ImcSc answers copy height, weight, IMC and SC values instead of the text
                        // answer. This branch checks the incoming answer's type, not the stored
                        // question's type.
                        if (respostaPergunta.TipoRespostaProntuario == TipoRespostaProntuario.ImcSc)
                        {
                            pergunta.Altura = respostaPergunta.Altura;
                            pergunta.Peso = respostaPergunta.Peso;
                            pergunta.Imc = respostaPergunta.Imc;
                            pergunta.Sc = respostaPergunta.Sc;
                            continue;
                        }

                        // Every other question type takes the text answer exactly as sent,
                        // including an empty or null value.
                        pergunta.Resposta = respostaPergunta.Resposta;
                    }
                }
            }

            using (var sessao = Repositorio.AbrirSessao())
            {
                var atendimentoRepositorio = sessao.GetRepositorio<AtendimentoClinica>();
                var logRepositorio = sessao.GetRepositorio<LogEntidade>();
                var agendaRepositorio = sessao.GetRepositorio<Agenda>();
                var prescricaoRepositorio = sessao.GetRepositorio<AtendimentoPrescricao>();
                var atestadoRepositorio = sessao.GetRepositorio<AtendimentoAtestado>();

                try
                {
                    sessao.IniciaTransacao();

                    // The merged instance replaces atendimentoClinica, so the log, the schedule
                    // lookup and the prescriptions and certificates below all refer to it.
                    atendimentoClinica = atendimentoRepositorio.Merge(atendimentoClinica);

                    var log = GeraLog(atendimentoClinica, loginUsuario, TipoLog.Alteracao);

                    if (log != null)
                    {
                        logRepositorio.Inclui(log);
                    }

                    // The schedule entry is found by this visit's Id, not by AgendaId, and it is
                    // marked Finalizado.
                    if (atendimentoClinica.AgendaId > 0)
                    {
                        var agenda = agendaRepositorio
                            .Consulta(x => x.AtendimentoClinicaId == atendimentoClinica.Id)
                            .FirstOrDefault();

                        // A visit with a positive AgendaId but no schedule entry pointing back to
                        // its Id cannot be finalized. The rollback also undoes the visit merge and
                        // the log row.
                        if (agenda == null)
                        {
                            Mensagens.Add("Agendamento não encontrado");
                            sessao.RollBackTransacao();
                            return false;
                        }

                        // The schedule entry is marked finalized and merged inside the same
                        // transaction as the visit.
                        agenda.StatusAgendamento = StatusAgendamento.Finalizado;
                        agenda.UltimaAlteracao = DateTime.Now;

                        agendaRepositorio.Merge(agenda);
                    }

                    // Edited prescriptions and certificates must already belong to this visit.
                    // This prevents reassigning records from another visit by Id.
                    foreach (var prescricaoEditada in finalizarAtendimentoViewModel.Prescricoes.Where(x => x.Id != 0))
                    {
                        var prescricaoPersistida = prescricaoRepositorio.Retorna(prescricaoEditada.Id);
                        if (prescricaoPersistida?.AtendimentoClinica == null ||
                            prescricaoPersistida.AtendimentoClinica.Id != atendimentoClinica.Id)
                        {
                            Mensagens.Add("Prescrição não encontrada neste atendimento");
                            sessao.RollBackTransacao();
                            return false;
                        }

                        // The request's object is what gets merged, not prescricaoPersistida, so
                        // its fields are the values that are saved. The stored copy is used only
                        // for the ownership check.
                        prescricaoEditada.UltimaAlteracao = DateTime.Now;
                        prescricaoEditada.AtendimentoClinica = atendimentoClinica;
                        prescricaoRepositorio.Merge(prescricaoEditada);
                    }

                    foreach (var prescricaoNova in finalizarAtendimentoViewModel.Prescricoes.Where(x => x.Id == 0))
                    {
                        // New prescriptions get both timestamps set to now and are tied to this
                        // visit, whatever visit they carried before.
                        prescricaoNova.CriadoEm = DateTime.Now;
                        prescricaoNova.UltimaAlteracao = DateTime.Now;
                        prescricaoNova.AtendimentoClinica = atendimentoClinica;

                        prescricaoRepositorio.Inclui(prescricaoNova);
                    }

                    foreach (var atestadoEditado in finalizarAtendimentoViewModel.Atestados.Where(x => x.Id != 0))
                    {
                        // Certificates go through the same ownership check, merge and insert steps
                        // as prescriptions.
                        var atestadoPersistido = atestadoRepositorio.Retorna(atestadoEditado.Id);
                        if (atestadoPersistido?.AtendimentoClinica == null ||
                            atestadoPersistido.AtendimentoClinica.Id != atendimentoClinica.Id)
                        {
                            Mensagens.Add("Atestado não encontrado neste atendimento");
                            sessao.RollBackTransacao();
                            return false;
                        }

                        atestadoEditado.UltimaAlteracao = DateTime.Now;
                        atestadoEditado.AtendimentoClinica = atendimentoClinica;
                        atestadoRepositorio.Merge(atestadoEditado);
                    }

                    foreach (var atestadoNovo in finalizarAtendimentoViewModel.Atestados.Where(x => x.Id == 0))
                    {
                        // As with prescriptions, a new certificate's timestamps and visit link
                        // come from the server, not from the request.
                        atestadoNovo.CriadoEm = DateTime.Now;
                        atestadoNovo.UltimaAlteracao = DateTime.Now;
                        atestadoNovo.AtendimentoClinica = atendimentoClinica;

                        atestadoRepositorio.Inclui(atestadoNovo);
                    }

                    sessao.CommitaTransacao();
                }
                catch (Exception ex)
                {
                    sessao.RollBackTransacao();
                    TryTranslateErrorDataBase(atendimentoClinica, ex);
                    return false;
                }
            }

            return true;
        }

        private void AddProntuario(AtendimentoClinica atendimentoClinica)
        {
            // One visit section is created per configured section of the executing user, each with
            // copies of its questions and ordering.
            var usuarioMedSecoesProntuario = _servicoUsuarioMedSecaoProntuario.Consulta(x =>
                x.UsuarioMed.Id == atendimentoClinica.ContratadoExecutante.Id);
            // With no configured sections the visit gets none. Each call appends, so running it
            // twice on the same visit would add the sections twice.
            foreach (var usuarioMedSecaoProntuario in usuarioMedSecoesProntuario)
            {
                var secao = new AtendimentoSecaoProntuario
                {
                    Descricao = usuarioMedSecaoProntuario.Descricao,
                    AtendimentoClinica = atendimentoClinica,
                    Ordenacao = usuarioMedSecaoProntuario.Ordenacao
                };

                foreach (var perguntaSecao in usuarioMedSecaoProntuario.Perguntas)
                {
                    // Resposta and Id are not set on the copy, so only the structure of each
                    // question is carried over and each question is a new, unanswered row.
                    secao.Perguntas.Add(new AtendimentoSecaoPergunta
                    {
                        AtendimentoSecaoProntuario = secao,
                        Descricao = perguntaSecao.Descricao,
                        TipoRespostaProntuario = perguntaSecao.TipoRespostaProntuario,
                        TipoRespostaProntuarioConfiguracao = perguntaSecao.TipoRespostaProntuarioConfiguracao,
                        Ordenacao = perguntaSecao.Ordenacao
                    });
                }

                atendimentoClinica.SecoesProntuario.Add(secao);

            }
        }

        /// <summary>
        /// Builds the edit view model of a stored visit. It holds the active extra despesas, every
        /// label, the active exams valued when needed, the headers of the prontuário sections and
        /// short laudo summaries. The back references are cleared on the loaded objects themselves,
        /// not on copies.
        /// </summary>
        public NovoAtendimentoViewModel RetornaAtendimentoVm(long atendimentoClinicaId)
        {
            var atendimentoPersistido = Retorna(atendimentoClinicaId);

            // Only active extra despesas and active exams are returned. Back references to the
            // visit are cleared, presumably to avoid cycles when serialising.
            var despesasLimpa = atendimentoPersistido.Despesas.Where(x => !x.Cancelado && x.Extra).ToList();

            foreach (var despesa in despesasLimpa)
            {
                despesa.AtendimentoClinica = null;
            }

            // Labels are returned unfiltered. Each one loses its back reference to the visit just
            // as the despesas do.
            var etiquetasLimpa = atendimentoPersistido.Etiquetas.ToList();
            foreach (var etiqueta in etiquetasLimpa)
            {
                etiqueta.AtendimentoClinica = null;
            }

            var examesLimpa = atendimentoPersistido.Exames.Where(x => !x.Cancelado).ToList();
            foreach (var exame in examesLimpa)
            {
                exame.AtendimentoClinica = null;
                if (atendimentoPersistido.Convenio != null)
                {
                    // An exam with no stored value is valued from the insurer's table at its
                    // execution date. The value can stay null if no valuation is found.
                    if (exame.Valor == null)
                    {
                        // DataExecucao is passed as stored and may be null here.
                        // RetornaValoracaoExames, by contrast, replaces a missing date with the
                        // current date.
                        var valoracao = _servicoValoracaoProcedimento.RetornaValoracao(atendimentoPersistido.Convenio, exame.Exame, exame.DataExecucao);

                        exame.Valor = valoracao?.Valor;
                    }   
                }

                // Procedures are dropped from the returned exams. This changes the loaded entity
                // in memory.
                exame.Exame.Procedimentos = null;
            }

            // Sections are returned as new objects carrying only Id and Descricao. Their questions
            // and answers are left out.
            var secoesProntuarioLimpo = atendimentoPersistido.SecoesProntuario.Select(x => new AtendimentoSecaoProntuario
            {
                Id = x.Id,
                Descricao = x.Descricao
            }).ToList();

            // Laudos are reduced to Id, Descricao and Html. Exam links, signers and deadlines are
            // not returned.
            var laudosLimpo = _servicoLaudo.Consulta(x => x.AtendimentoClinica.Id == atendimentoClinicaId).Select(x => new LaudoViewModel
            {
                Id = x.Id,
                Descricao = x.Descricao,
                Html = x.Html
            }).ToList();

            return new NovoAtendimentoViewModel(despesasLimpa, etiquetasLimpa, examesLimpa, laudosLimpo, secoesProntuarioLimpo);
        }

        /// <summary>
        /// Applies an edit from the view model to the stored visit. It copies selected header
        /// fields, reconciles the extra despesas and the exams, marks the visit finalized when
        /// asked, and validates. In one transaction it then inserts a new card link, merges the
        /// visit, logs it, deletes the laudos that were not sent back and inserts the new ones. It
        /// returns the merged visit, or null with messages.
        /// </summary>
        public AtendimentoClinica PutNovoAtendimento(NovoAtendimentoViewModel atendimentoVm, string loginUsuario,
            bool finalizar)
        {
            var entidadeNew = atendimentoVm.AtendimentoClinica;
            var laudos = atendimentoVm.Laudos;

            entidadeNew = entidadeNew.VincularColecoes() as AtendimentoClinica;

            if (entidadeNew == null)
            {
                Mensagens.Add(new Exception("menu.mensagem.registro.nao.encontrado"), HttpStatusCode.NotFound);
                return null;
            }

            // The stored visit, not the incoming one, is the object that is changed and saved.
            // entidadeNew is only a source of values.
            var entidade = Retorna(entidadeNew.Id);

            if (entidade == null)
            {
                Mensagens.Add(new Exception("menu.mensagem.registro.nao.encontrado"), HttpStatusCode.NotFound);
                return null;
            }

            // These requirements apply only when sending to invoicing. The card number is demanded
            // only for Particular insurers.
            if (finalizar && entidadeNew.Convenio == null)
            {
                Mensagens.Add("Por favor informe o Convênio para enviar para o faturamento");
                return null;
            }

            // This reads entidadeNew.Convenio only when finalizar is true, and in that case the
            // check above has already ensured it is set. When finalizar is false, the && operator
            // stops before reaching it.
            if (finalizar && entidadeNew.Convenio.TipoConvenio == TipoConvenio.Particular && entidadeNew.BeneficiarioConvenio == null)
            {
                Mensagens.Add("Por favor informe o N° Cartão para enviar para o faturamento");
                return null;
            }

            if (finalizar && entidadeNew.ProfissionalSolicitante == null)
            {
                Mensagens.Add("Por favor informe o Profissional Solicitante para enviar para o faturamento");
                return null;
            }

            if (finalizar && entidadeNew.CboProfissionalSolicitante == null)
            {
                Mensagens.Add("Por favor informe o Cbo do Profissional Solicitante para enviar para o faturamento");
                return null;
            }

            // The duplicate guide check uses the stored guide number, before the incoming value is
            // copied in.
            if (entidade.NumeroGuiaOperadora != null)
            {
                if (Consulta(x => x.NumeroGuiaOperadora == entidade.NumeroGuiaOperadora && x.Id != entidade.Id).Count > 0)
                {
                    Mensagens.Add("Número de guia operadora já existente!");
                    return null;
                }
            }

            // Only these header fields are copied from the request. Everything else on the stored
            // visit, such as the visit date and the executing professional, stays as stored.
            entidade.Beneficiario = entidadeNew.Beneficiario;
            entidade.Convenio = entidadeNew.Convenio;
            entidade.BeneficiarioConvenio = entidadeNew.BeneficiarioConvenio;
            entidade.ProfissionalSolicitante = entidadeNew.ProfissionalSolicitante;
            entidade.CboProfissionalSolicitante = entidadeNew.CboProfissionalSolicitante;
            entidade.ContratadoExecutante = entidadeNew.ContratadoExecutante;
            entidade.NumeroGuiaOperadora = entidadeNew.NumeroGuiaOperadora;
            // The label collection is replaced as a whole by the incoming collection, not merged
            // item by item.
            entidade.Etiquetas = entidadeNew.Etiquetas;

            // A visit can be finalized through this path without going through
            // FinalizarAtendimento, so no schedule entry is updated here.
            if (finalizar)
            {
                entidade.Finalizado = true;
                entidade.DataFinalizacao = DateTime.Now;
            }

            // Only extra despesas are reconciled with the incoming list. Missing ones are
            // cancelled and present ones are repriced from the last purchase price.
            foreach (var despesa in entidade.Despesas.Where(x => x.Extra))
            {
                // despesaPersistida is taken from the incoming list, so its Despesa and Quantidade
                // replace the stored values before the despesa is repriced.
                var despesaPersistida = entidadeNew.Despesas.FirstOrDefault(x => x.Id == despesa.Id);
                if (despesaPersistida != null)
                {
                    despesa.Despesa = despesaPersistida.Despesa;
                    despesa.Quantidade = despesaPersistida.Quantidade;
                    despesa.ValorUnitario = despesaPersistida.Despesa.ValorUnitarioUltimaCompra;
                    despesa.ValorTotal = despesa.Quantidade * despesa.ValorUnitario;
                    despesa.UltimaAlteracao = DateTime.Now;
                    continue;
                }

                // A cancelled extra despesa also loses its execution date, and its stored price is
                // left as it was.
                despesa.Cancelado = true;
                despesa.DataExecucao = null;
                despesa.UltimaAlteracao = DateTime.Now;
            }

            // New despesas are added whatever their Extra flag, so a non-extra despesa can also be
            // created through this path.
            foreach (var despesaNova in entidadeNew.Despesas.Where(x => x.Id == 0))
            {
                despesaNova.ValorUnitario = despesaNova.Despesa.ValorUnitarioUltimaCompra;
                despesaNova.ValorTotal = despesaNova.Quantidade * despesaNova.ValorUnitario;

                entidade.Despesas.Add(despesaNova);
            }

            // Exams missing from the incoming list are cancelled. Kept exams take only the value
            // and requested quantity from the request.
            foreach (var exame in entidade.Exames)
            {
                var exameNew = entidadeNew.Exames.FirstOrDefault(x => x.Id == exame.Id);

                if (exameNew != null)
                {
                    exame.Valor = exameNew.Valor;
                    exame.QuantidadeSolicitada = exameNew.QuantidadeSolicitada;
                    exame.UltimaAlteracao = DateTime.Now;
                    continue;
                }

                // Here a cancelled exam keeps its DataExecucao, whereas Merge clears it when it
                // cancels an exam.
                exame.Cancelado = true;
                exame.UltimaAlteracao = DateTime.Now;
            }

            // New exams bring their nested despesas, which are priced and added at the visit
            // level.
            foreach (var exame in entidadeNew.Exames.Where(x => x.Id == 0))
            {
                // New exams are appended only after the loop over the stored exams has finished,
                // so that loop never sees them and cannot cancel them.
                entidade.Exames.Add(exame);

                if (exame.Despesas != null)
                {
                    foreach (var despesa in exame.Despesas)
                    {
                        despesa.ValorUnitario = despesa.Despesa.ValorUnitarioUltimaCompra;
                        despesa.ValorTotal = despesa.Quantidade * despesa.ValorUnitario;

                        entidade.Despesas.Add(despesa);
                    }
                }
            }

            // Validacoes sees the stored entity only after every change above has been applied to
            // it.
            if (!Validacoes(entidade))
            {
                return null;
            }

            entidade.AtualizaStatusAtendimentoClinica();
            entidade.AtualizarExamesAtendimento();

            entidade.UltimaAlteracao = DateTime.Now;

            using (var sessao = Repositorio.AbrirSessao())
            {
                var atendimentoClinicaRepositorio = sessao.GetRepositorio<AtendimentoClinica>();
                var beneficiarioConvenioRepositorio = sessao.GetRepositorio<BeneficiarioConvenio>();
                var logRepositorio = sessao.GetRepositorio<LogEntidade>();
                var laudoRepositorio = sessao.GetRepositorio<Laudo>();

                try
                {
                    sessao.IniciaTransacao();

                    if (entidade.BeneficiarioConvenio != null)
                    {
                        // Only a card link with Id 0 is inserted. A link that is already stored is
                        // carried by the visit merge below.
                        if (entidade.BeneficiarioConvenio?.Id == 0)
                        {
                            beneficiarioConvenioRepositorio.Inclui(entidade.BeneficiarioConvenio);
                        }
                    }
                    entidade = atendimentoClinicaRepositorio.Merge(entidade);

                    var log = GeraLog(entidade, loginUsuario, TipoLog.Alteracao);

                    if (log != null)
                    {
                        logRepositorio.Inclui(log);
                    }

                    // The stored laudos are read after the visit merge, inside the same
                    // transaction, so the deletions below are undone together with the merge if
                    // anything fails.
                    var laudosPersistido = laudoRepositorio.Consulta(x => x.AtendimentoClinica.Id == entidade.Id)
                        .ToList();

                    // Any persisted laudo of this visit whose Id is not in the incoming list is
                    // deleted. The client must therefore send back every laudo it wants to keep.
                    foreach (var laudoPersistido in laudosPersistido)
                    {
                        if (laudos.FirstOrDefault(x => x.Id == laudoPersistido.Id) == null)
                        {
                            // The query above filters only by the visit Id, so laudos linked to an
                            // exam of this visit are deleted too if their Ids are not sent back.
                            laudoRepositorio.Exclui(laudoPersistido);
                        }
                    }

                    // Only new laudos (Id 0) with non-empty HTML are created. Here only the signer
                    // or an Administrador may release a signature; the secretary exception used
                    // when a visit is created does not apply.
                    foreach (var laudo in laudos.Where(x => x.Id == 0))
                    {
                        if (!string.IsNullOrEmpty(laudo.Html))
                        {
                            if (laudo.Responsaveis?.Count > 0)
                            {
                                var assinaturasLiberadas =
                                    laudo.Responsaveis.Where(x => x.PodeImprimirAssinatura).ToList();
                                foreach (var responsavel in assinaturasLiberadas)
                                {
                                    // The current user is fetched only when the signer is someone
                                    // else, because && stops at the first false operand.
                                    if (responsavel.AssinaturaUsuarioMed.UsuarioMed.Login != loginUsuario &&
                                        _servicoUsuarioMed.RetornaPorLogin(loginUsuario).Tipo != "Administrador"
                                    )
                                    {
                                        Mensagens.Add(new Exception("Somente o responsável pelo laudo " +
                                                                    laudo.Descricao + " pode liberar a assinatura"),
                                            HttpStatusCode.InternalServerError);
                                        return null;
                                    }
                                }
                            }
                            
                            var prazo = _servicoFeriado.CalculaPrazo(DateTime.Now, 24);
                            var laudoTemplate = _servicoLaudoTemplate.Consulta(x => x.Id == laudo.LaudoTemplateId).FirstOrDefault();
                            // Every new laudo created here is attached to the visit itself, even
                            // when the incoming laudo names an exam.
                            var laudoPersistir = new Laudo(entidade, prazo, laudo.Html, laudo.Responsaveis, laudo.Descricao, laudoTemplate);
                            laudoRepositorio.Inclui(laudoPersistir);
                        }
                    }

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
        /// Fills Valor on each exam view model in place and returns the same list instance that was
        /// passed in.
        /// </summary>
        public List<AtendimentoClinicaExameVm> RetornaValoracaoExames(long convenioId, List<AtendimentoClinicaExameVm> exames)
        {
            var convenio = _servicoConvenio.Retorna(convenioId);

            foreach (var exameVm in exames)
            {
                // The exam is reloaded by Id, so the valuation uses the stored exam and its
                // procedures rather than the view model's copy.
                var exame = _servicoExame.Retorna(exameVm.Exame.Id);
                // An exam with no execution date is valued at the current date. A convênio or exam
                // that is not found is not reported here.
                exameVm.Valor = _servicoValoracaoProcedimento.RetornaValoracao(convenio, exame, exameVm.DataExecucao ?? DateTime.Now)?.Valor;
            }

            return exames;
        }

        /// <summary>
        /// Unlike RetornaValoracaoExames, a missing insurer or exam is reported in Mensagens here,
        /// and the value is always taken at the current date.
        /// </summary>
        public decimal? RetornaValoracaoExame(long convenioId, long exameId)
        {
            var convenio = _servicoConvenio.Retorna(convenioId);
            if (convenio == null)
            {
                Mensagens.Add("Convênio não encontrado");
                return null;
            }

            var exame = _servicoExame.Retorna(exameId);
            if (exame == null)
            {
                Mensagens.Add("Exame não encontrado");
                return null;
            }

            // A null result means no valuation was found. No message is added for that case, so
            // the caller cannot tell it apart from a zero value only by the messages.
            return _servicoValoracaoProcedimento.RetornaValoracao(convenio, exame, DateTime.Now)?.Valor;
        }

        public AtendimentoSecaoProntuario RetornaProntuarioMamografia(long beneficiarioId)
        {
            // The last section found for the beneficiary is returned, with questions in order. If
            // there is none, a blank mammography template is built.
            var prontuario = _servicoAtendimentoSecaoProntuario.Consulta(x => x.Beneficiario.Id == beneficiarioId).LastOrDefault();

            // The section query filters only by beneficiary, not by description, and LastOrDefault
            // takes the last row in the order the query returns them.
            if (prontuario == null)
            {
                return GeraProntuarioMamografia();
            }

            // A new sorted list is assigned to the loaded section's Perguntas, so the caller
            // receives the questions in Ordenacao order.
            prontuario.Perguntas = prontuario.Perguntas.OrderBy(x => x.Ordenacao).ToList();

            return prontuario;
        }

        /// <summary>
        /// Builds a Mamografia section that is not saved, with twenty questions numbered 0 to 19 by
        /// Ordenacao. It is returned when the beneficiary has no stored section.
        /// </summary>
        private AtendimentoSecaoProntuario GeraProntuarioMamografia()
        {
            return new AtendimentoSecaoProntuario
            {
                Descricao = "Mamografia",
                Ordenacao = 1,
                Perguntas = new List<AtendimentoSecaoPergunta>
                {
                    new AtendimentoSecaoPergunta
                    {
                        // Questions that repeat a description, such as Onde, Quando and Resultado,
                        // can be told apart only by Ordenacao. Renumbering them changes which
                        // answer belongs to which block.
                        TipoRespostaProntuario = TipoRespostaProntuario.Data,
                        Descricao = "DUM",
                        Ordenacao = 0
                    },
                    new AtendimentoSecaoPergunta
                    {
                        TipoRespostaProntuario = TipoRespostaProntuario.Numerico,
                        Descricao = "Menopausa",
                        Ordenacao = 1
                    },
                    new AtendimentoSecaoPergunta
                    {
                        TipoRespostaProntuario = TipoRespostaProntuario.Numerico,
                        Descricao = "Menarca",
                        Ordenacao = 2
                    },
                    new AtendimentoSecaoPergunta
                    {
                        TipoRespostaProntuario = TipoRespostaProntuario.Booleano,
                        Descricao = "Usa hormônio",
                        Ordenacao = 3
                    },
                    new AtendimentoSecaoPergunta
                    {
                        TipoRespostaProntuario = TipoRespostaProntuario.Numerico,
                        Descricao = "N° de partos",
                        Ordenacao = 4
                    },
                    new AtendimentoSecaoPergunta
                    {
                        TipoRespostaProntuario = TipoRespostaProntuario.Numerico,
                        Descricao = "Idade do 1° parto",
                        Ordenacao = 5
                    },
                    new AtendimentoSecaoPergunta
                    {
                        TipoRespostaProntuario = TipoRespostaProntuario.Booleano,
                        Descricao = "Amamentou",
                        Ordenacao = 6
                    },
                    new AtendimentoSecaoPergunta
                    {
                        TipoRespostaProntuario = TipoRespostaProntuario.TextoLongo,
                        Descricao = "História familiar",
                        Ordenacao = 7
                    },
                    new AtendimentoSecaoPergunta
                    {
                        TipoRespostaProntuario = TipoRespostaProntuario.Booleano,
                        Descricao = "Punção",
                        Ordenacao = 8
                    },
                    new AtendimentoSecaoPergunta
                    {
                        TipoRespostaProntuario = TipoRespostaProntuario.TextoCurto,
                        Descricao = "Onde",
                        Ordenacao = 9
                    },
                    new AtendimentoSecaoPergunta
                    {
                        TipoRespostaProntuario = TipoRespostaProntuario.Data,
                        Descricao = "Quando",
                        Ordenacao = 10
                    },
                    new AtendimentoSecaoPergunta
                    {
                        TipoRespostaProntuario = TipoRespostaProntuario.TextoLongo,
                        Descricao = "Resultado",
                        Ordenacao = 11
                    },
                    new AtendimentoSecaoPergunta
                    {
                        TipoRespostaProntuario = TipoRespostaProntuario.Booleano,
                        Descricao = "Core Biopsy",
                        Ordenacao = 12
                    },
                    new AtendimentoSecaoPergunta
                    {
                        TipoRespostaProntuario = TipoRespostaProntuario.TextoCurto,
                        Descricao = "Onde",
                        Ordenacao = 13
                    },
                    new AtendimentoSecaoPergunta
                    {
                        TipoRespostaProntuario = TipoRespostaProntuario.Data,
                        Descricao = "Quando",
                        Ordenacao = 14
                    },
                    new AtendimentoSecaoPergunta
                    {
                        TipoRespostaProntuario = TipoRespostaProntuario.TextoLongo,
                        Descricao = "Resultado",
                        Ordenacao = 15
                    },
                    new AtendimentoSecaoPergunta
                    {
                        TipoRespostaProntuario = TipoRespostaProntuario.MultiCheck,
                        TipoRespostaProntuarioConfiguracao = "Não;Próteses;Redução;Quadrante;Mastectomia",
                        Descricao = "Cirurgias",
                        Ordenacao = 16
                    },
                    new AtendimentoSecaoPergunta
                    {
                        TipoRespostaProntuario = TipoRespostaProntuario.TextoCurto,
                        Descricao = "Onde",
                        Ordenacao = 17
                    },
                    new AtendimentoSecaoPergunta
                    {
                        TipoRespostaProntuario = TipoRespostaProntuario.Data,
                        Descricao = "Quando",
                        Ordenacao = 18
                    },
                    new AtendimentoSecaoPergunta
                    {
                        TipoRespostaProntuario = TipoRespostaProntuario.MultiCheck,
                        TipoRespostaProntuarioConfiguracao = "Radioterapia;Quimioterapia",
                        Descricao = "Quadrante/Mastectomia",
                        Ordenacao = 19
                    }
                }
            };
        }

        /// <summary>
        /// Loads a section by Id, sorts its questions by Ordenacao and returns the mammography
        /// history PDF. The out parameter exposes the loaded and sorted section.
        /// </summary>
        public byte[] GerarHistoriaMamografiaPdf(long secaoId, out AtendimentoSecaoProntuario secao)
        {
            secao = _servicoAtendimentoSecaoProntuario.Retorna(secaoId);
            
            secao.Perguntas = secao.Perguntas.OrderBy(x => x.Ordenacao).ToList();

            return _servicoPdf.GerarHistoriaMamografiaPdf(secao);
        }

        /// <summary>
        /// Each call uses up five visit ids from the sequence, whether or not visits are ever
        /// created with them.
        /// </summary>
        public byte[] GerarFormularioAtendimentoPdf()
        {
            var ids = new List<long>();
            // The loop runs for i = 0 through 4, so five new visit ids are reserved from the
            // sequence for the printed forms.
            for (var i = 0; i <= 4; i++)
            {
                var nextId = Convert.ToInt64(_servicoSequence.GetNextIdAtendimentoClinica());
                ids.Add(nextId);
            }
            
            return _servicoPdf.GerarFormularioAtendimentoPdf(ids);
        }

        /// <summary>
        /// Maps 1, 2 and 3 to the occupational health certificate, pre-consultation and medical
        /// record templates, and returns the chosen template with its questions sorted.
        /// </summary>
        public AtendimentoSecaoProntuario RetornaTipoProntuario(int tipoProntuario)
        {
            var prontuario = new AtendimentoSecaoProntuario();

            // Unknown types return an empty section.
            switch (tipoProntuario)
            {
                case 1:
                    prontuario = GerarProntuarioAtestadoSaude();
                    break;
                case 2:
                    prontuario = GerarProntuarioPreConsulta();
                    break;
                case 3:
                    prontuario = GerarFichaMedica();
                    break;
            }
            prontuario.Perguntas = prontuario.Perguntas.OrderBy(x => x.Ordenacao).ToList();
            return prontuario;
        }

        /// <summary>
        /// Builds an Atestado de Saúde Ocupacional section that is not saved, with section
        /// Ordenacao 6, TipoProntuario AtestadoSaudeOcupacional and thirteen questions numbered 0
        /// to 12.
        /// </summary>
        private AtendimentoSecaoProntuario GerarProntuarioAtestadoSaude()
        {
            var secao = new AtendimentoSecaoProntuario
            {
                Descricao = "Atestado de Saúde Ocupacional",
                Ordenacao = 6,
                TipoProntuario = TipoProntuario.AtestadoSaudeOcupacional,
                Perguntas = new List<AtendimentoSecaoPergunta>
                {
                    new AtendimentoSecaoPergunta
                    {
                        // Radio questions below list their choices in
                        // TipoRespostaProntuarioConfiguracao, separated by semicolons and kept
                        // exactly as written.
                        TipoRespostaProntuario = TipoRespostaProntuario.TextoCurto,
                        Descricao = "Razão Social:",
                        Ordenacao = 0
                    },
                    new AtendimentoSecaoPergunta
                    {
                        TipoRespostaProntuario = TipoRespostaProntuario.TextoCurto,
                        Descricao = "CNPJ: ",
                        Ordenacao = 1
                    },
                    new AtendimentoSecaoPergunta
                    {
                        TipoRespostaProntuario = TipoRespostaProntuario.TextoCurto,
                        Descricao = "Endereço: ",
                        Ordenacao = 2
                    },
                    new AtendimentoSecaoPergunta
                    {
                        TipoRespostaProntuario = TipoRespostaProntuario.TextoCurto,
                        Descricao = "Município/UF da empresa:",
                        Ordenacao = 3
                    },
                    new AtendimentoSecaoPergunta
                    {
                        TipoRespostaProntuario = TipoRespostaProntuario.TextoCurto,
                        Descricao = "CEP da empresa:",
                        Ordenacao = 4
                    },
                    new AtendimentoSecaoPergunta
                    {
                        TipoRespostaProntuario = TipoRespostaProntuario.TextoCurto,
                        Descricao = "Função:",
                        Ordenacao = 5
                    },
                    new AtendimentoSecaoPergunta
                    {
                        TipoRespostaProntuario = TipoRespostaProntuario.TextoCurto,
                        Descricao = "Setor:",
                        Ordenacao = 6
                    },
                    new AtendimentoSecaoPergunta
                    {
                        TipoRespostaProntuario = TipoRespostaProntuario.Radio,
                        Descricao = "O exame realizado tem a finalidade de ser:",
                        TipoRespostaProntuarioConfiguracao =
                            "Admissional;Periódico;Mudança De Função;Demissional;Retorno ao Trabalho",
                        Ordenacao = 7
                    },
                    new AtendimentoSecaoPergunta
                    {
                        TipoRespostaProntuario = TipoRespostaProntuario.Radio,
                        Descricao = "A condição dos riscos ocupacionais é:",
                        TipoRespostaProntuarioConfiguracao = "Ergonômico: Postura Inadequada;Sem Riscos Ocupacionais Específicos",
                        Ordenacao = 8
                    },
                    new AtendimentoSecaoPergunta
                    {
                        TipoRespostaProntuario = TipoRespostaProntuario.TextoLongo,
                        Descricao = "Descrição dos exames realizados:",
                        Ordenacao = 9
                    },
                    new AtendimentoSecaoPergunta
                    {
                        TipoRespostaProntuario = TipoRespostaProntuario.Radio,
                        Descricao = "A condição do paciente examinado é:",
                        TipoRespostaProntuarioConfiguracao = "Apto;Inapto",
                        Ordenacao = 10
                    },
                    new AtendimentoSecaoPergunta
                    {
                        TipoRespostaProntuario = TipoRespostaProntuario.TextoCurto,
                        Descricao = "Médico Coordenador Responsável:",
                        Ordenacao = 11
                    },
                    new AtendimentoSecaoPergunta
                    {
                        TipoRespostaProntuario = TipoRespostaProntuario.TextoCurto,
                        Descricao = "CRM do médico coordenador responsável:",
                        Ordenacao = 12
                    },
                }
            };
            // TipoProntuario set here later decides, in GerarProntuarioPdf, which PDF layout
            // prints a stored section of this kind.
            return secao;
        }

        /// <summary>
        /// Builds a Pré Consulta section that is not saved, with section Ordenacao 7,
        /// TipoProntuario PreConsulta and sixty-eight questions numbered 0 to 67.
        /// </summary>
        private AtendimentoSecaoProntuario GerarProntuarioPreConsulta()
        {
            var secao = new AtendimentoSecaoProntuario
            {
                Descricao = "Pré Consulta",
                Ordenacao = 7,
                TipoProntuario = TipoProntuario.PreConsulta,
                Perguntas = new List<AtendimentoSecaoPergunta>
                {
                    new AtendimentoSecaoPergunta
                    {
                        // Some option strings below have a space after the separator, such as the
                        // childbirth options, and are stored exactly as written, spaces included.
                        TipoRespostaProntuario = TipoRespostaProntuario.Radio,
                        Descricao = "Tipo de atendimento",
                        TipoRespostaProntuarioConfiguracao =
                            "Admissional;Periódico;Mudança De Função;Demissional;Retorno ao Trabalho",
                        Ordenacao = 0
                    },
                    new AtendimentoSecaoPergunta
                    {
                        TipoRespostaProntuario = TipoRespostaProntuario.TextoCurto,
                        Descricao = "Agência:",
                        Ordenacao = 1
                    },
                    new AtendimentoSecaoPergunta
                    {
                        TipoRespostaProntuario = TipoRespostaProntuario.TextoCurto,
                        Descricao = "Cargo:",
                        Ordenacao = 2
                    },
                    new AtendimentoSecaoPergunta
                    {
                        TipoRespostaProntuario = TipoRespostaProntuario.TextoCurto,
                        Descricao = "Setor:",
                        Ordenacao = 3
                    },
                    new AtendimentoSecaoPergunta
                    {
                        TipoRespostaProntuario = TipoRespostaProntuario.TextoCurto,
                        Descricao = "Matrícula:",
                        Ordenacao = 4
                    },
                    new AtendimentoSecaoPergunta
                    {
                        TipoRespostaProntuario = TipoRespostaProntuario.TextoCurto,
                        Descricao = "Admissão:",
                        Ordenacao = 5
                    },
                    new AtendimentoSecaoPergunta
                    {
                        TipoRespostaProntuario = TipoRespostaProntuario.TextoCurto,
                        Descricao = "Peso",
                        Ordenacao = 6
                    },
                    new AtendimentoSecaoPergunta
                    {
                        TipoRespostaProntuario = TipoRespostaProntuario.TextoCurto,
                        Descricao = "Altura",
                        Ordenacao = 7
                    },
                    new AtendimentoSecaoPergunta
                    {
                        TipoRespostaProntuario = TipoRespostaProntuario.TextoCurto,
                        Descricao = "IMC",
                        Ordenacao = 8
                    },
                    new AtendimentoSecaoPergunta
                    {
                        TipoRespostaProntuario = TipoRespostaProntuario.TextoCurto,
                        Descricao = "Circuferência Abdominal",
                        Ordenacao = 9
                    },
                    new AtendimentoSecaoPergunta
                    {
                        TipoRespostaProntuario = TipoRespostaProntuario.TextoCurto,
                        Descricao = "PA",
                        Ordenacao = 10
                    },


                    new AtendimentoSecaoPergunta
                    {
                        TipoRespostaProntuario = TipoRespostaProntuario.TextoLongo,
                        Descricao = "Já teve outros empregos? Se sim, por favor cite empresas e cargos onde trabalhou anteriormente.",
                        Ordenacao = 11
                    },
                    new AtendimentoSecaoPergunta
                    {
                        TipoRespostaProntuario = TipoRespostaProntuario.Booleano,
                        Descricao = "Possui outro emprego atualmente?",
                        Ordenacao = 12
                    },
                    new AtendimentoSecaoPergunta
                    {
                        TipoRespostaProntuario = TipoRespostaProntuario.TextoCurto,
                        Descricao = "Caso tenha outro emprego atualmente, cite: ",
                        Ordenacao = 13
                    },
                    new AtendimentoSecaoPergunta
                    {
                        TipoRespostaProntuario = TipoRespostaProntuario.Booleano,
                        Descricao = "Você realiza atividades paralelas/escolares?",
                        Ordenacao = 14
                    },
                    new AtendimentoSecaoPergunta
                    {
                        TipoRespostaProntuario = TipoRespostaProntuario.TextoCurto,
                        Descricao = "Caso realize outras atividades paralelas, cite:",
                        Ordenacao = 15
                    },
                    new AtendimentoSecaoPergunta
                    {
                        TipoRespostaProntuario = TipoRespostaProntuario.Booleano,
                        Descricao = "Você perdeu dias de trabalho no seu último emprego por alguma enfermidade?",
                        Ordenacao = 16
                    },
                    new AtendimentoSecaoPergunta
                    {
                        TipoRespostaProntuario = TipoRespostaProntuario.TextoCurto,
                        Descricao = " Se sim, qual enfermidade seria?",
                        Ordenacao = 17
                    },
                    new AtendimentoSecaoPergunta
                    {
                        TipoRespostaProntuario = TipoRespostaProntuario.Booleano,
                        Descricao = "Já sofreu algum acidente de trabalho ou adquiriu alguma doença relacionada ao trabalho?",
                        Ordenacao = 18
                    },
                    new AtendimentoSecaoPergunta
                    {
                        TipoRespostaProntuario = TipoRespostaProntuario.TextoCurto,
                        Descricao = " Se já sofreu algum acidente de trabalho ou adquiriu alguma doença relacionada ao trabalho, cite: ",
                        Ordenacao = 19
                    },
                    new AtendimentoSecaoPergunta
                    {
                        TipoRespostaProntuario = TipoRespostaProntuario.TextoCurto,
                        Descricao = "Você fuma? Se sim, quantos cigarros por dia?",
                        Ordenacao = 20
                    },
                    new AtendimentoSecaoPergunta
                    {
                        TipoRespostaProntuario = TipoRespostaProntuario.TextoCurto,
                        Descricao = "A quantos anos fuma?",
                        Ordenacao = 21
                    },
                    new AtendimentoSecaoPergunta
                    {
                        TipoRespostaProntuario = TipoRespostaProntuario.TextoCurto,
                        Descricao = "É ex-tabagista?",
                        Ordenacao = 22
                    },
                    new AtendimentoSecaoPergunta
                    {
                        TipoRespostaProntuario = TipoRespostaProntuario.Booleano,
                        Descricao = "Você ingere bebidas alcóolicas?",
                        Ordenacao = 23
                    },
                    new AtendimentoSecaoPergunta
                    {
                        TipoRespostaProntuario = TipoRespostaProntuario.Booleano,
                        Descricao = "Nos últimos 30 dias você chegou a consumir mais de 5 doses de bebida alcoólica em uma só ocasião?",
                        Ordenacao = 24
                    },
                    new AtendimentoSecaoPergunta
                    {
                        TipoRespostaProntuario = TipoRespostaProntuario.Booleano,
                        Descricao = "Você faz atividade física por pelo menos 150 minutos por semana?",
                        Ordenacao = 25
                    },
                    new AtendimentoSecaoPergunta
                    {
                        TipoRespostaProntuario = TipoRespostaProntuario.TextoCurto,
                        Descricao = "Se sim, qual atividade física pratica?",
                        Ordenacao = 26
                    },
                    new AtendimentoSecaoPergunta
                    {
                        TipoRespostaProntuario = TipoRespostaProntuario.Booleano,
                        Descricao = "Você é hipertenso e faz uso regular de medicação?",
                        Ordenacao = 27
                    },
                    new AtendimentoSecaoPergunta
                    {
                        TipoRespostaProntuario = TipoRespostaProntuario.Booleano,
                        Descricao = "Diabético ou faz uso regular de alguma medicação? ",
                        Ordenacao = 28
                    },
                    new AtendimentoSecaoPergunta
                    {
                        TipoRespostaProntuario = TipoRespostaProntuario.Booleano,
                        Descricao = "Já teve asma, bronquite ou alguma doença pulmonar crônica?",
                        Ordenacao = 29
                    },
                    new AtendimentoSecaoPergunta
                    {
                        TipoRespostaProntuario = TipoRespostaProntuario.TextoCurto,
                        Descricao = "Se já teve asma, bronquite ou alguma doença pulmonar crônica, cite:",
                        Ordenacao = 30
                    },
                    new AtendimentoSecaoPergunta
                    {
                        TipoRespostaProntuario = TipoRespostaProntuario.Booleano,
                        Descricao = "Já foi diagnosticado com algum distúbio emocional?",
                        Ordenacao = 31
                    },
                    new AtendimentoSecaoPergunta
                    {
                        TipoRespostaProntuario = TipoRespostaProntuario.TextoCurto,
                        Descricao = "Se já foi diagnosticado com algum distúrbio emocional, cite: ",
                        Ordenacao = 32
                    },
                    new AtendimentoSecaoPergunta
                    {
                        TipoRespostaProntuario = TipoRespostaProntuario.Booleano,
                        Descricao = "Tem Alergia?",
                        Ordenacao = 33
                    },
                    new AtendimentoSecaoPergunta
                    {
                        TipoRespostaProntuario = TipoRespostaProntuario.TextoCurto,
                        Descricao = "Se sim, alergia a que?",
                        Ordenacao = 34
                    },
                    new AtendimentoSecaoPergunta
                    {
                        TipoRespostaProntuario = TipoRespostaProntuario.Booleano,
                        Descricao = "Já ficou em internação?",
                        Ordenacao = 35
                    },
                    new AtendimentoSecaoPergunta
                    {
                        TipoRespostaProntuario = TipoRespostaProntuario.TextoCurto,
                        Descricao = "Se já ficou internado, qual foi o motivo?",
                        Ordenacao = 36
                    },
                    new AtendimentoSecaoPergunta
                    {
                        TipoRespostaProntuario = TipoRespostaProntuario.Booleano,
                        Descricao = "Já fez fez algum procedimento cirúrgico?",
                        Ordenacao = 37
                    },
                    new AtendimentoSecaoPergunta
                    {
                        TipoRespostaProntuario = TipoRespostaProntuario.TextoCurto,
                        Descricao = "Se já fez algum procedimento cirúrgico, cite: ",
                        Ordenacao = 38
                    },
                    new AtendimentoSecaoPergunta
                    {
                        TipoRespostaProntuario = TipoRespostaProntuario.Booleano,
                        Descricao = "Já teve alguma fratura?",
                        Ordenacao = 39
                    },
                    new AtendimentoSecaoPergunta
                    {
                        TipoRespostaProntuario = TipoRespostaProntuario.TextoCurto,
                        Descricao = "Se já teve alguma fratura, cite: ",
                        Ordenacao = 40
                    },

                    new AtendimentoSecaoPergunta
                    {
                        TipoRespostaProntuario = TipoRespostaProntuario.Booleano,
                        Descricao = "Já teve problemas na coluna?",
                        Ordenacao = 41
                    },
                    new AtendimentoSecaoPergunta
                    {
                        TipoRespostaProntuario = TipoRespostaProntuario.TextoCurto,
                        Descricao = "Se já teve problemas de coluna, cite o período que ocorreu: ",
                        Ordenacao = 42
                    },
                    new AtendimentoSecaoPergunta
                    {
                        TipoRespostaProntuario = TipoRespostaProntuario.Booleano,
                        Descricao = "Já teve problemas ortopédicos na região dos membros superiores?",
                        Ordenacao = 43
                    },
                    new AtendimentoSecaoPergunta
                    {
                        TipoRespostaProntuario = TipoRespostaProntuario.TextoCurto,
                        Descricao = "Se já teve problemas ortopédicos na região dos membros superiores, cite o período que ocorreu:",
                        Ordenacao = 44
                    },
                    new AtendimentoSecaoPergunta
                    {
                        TipoRespostaProntuario = TipoRespostaProntuario.Booleano,
                        Descricao = "Já teve problemas ortopédicos na região dos membros inferiores?",
                        Ordenacao = 45
                    },
                    new AtendimentoSecaoPergunta
                    {
                        TipoRespostaProntuario = TipoRespostaProntuario.TextoCurto,
                        Descricao = "Se já teve problemas ortopédicos na região dos membros inferiores, cite o período que ocorreu:",
                        Ordenacao = 46
                    },
                    new AtendimentoSecaoPergunta
                    {
                        TipoRespostaProntuario = TipoRespostaProntuario.Booleano,
                        Descricao = "Toma alguma medicação regularmente (inclusive anticoncepcional)?",
                        Ordenacao = 47
                    },
                    new AtendimentoSecaoPergunta
                    {
                        TipoRespostaProntuario = TipoRespostaProntuario.TextoCurto,
                        Descricao = "Se toma alguma medicação regularmente, cite o medicamento utilizado: ",
                        Ordenacao = 48
                    },
                    new AtendimentoSecaoPergunta
                    {
                        TipoRespostaProntuario = TipoRespostaProntuario.Booleano,
                        Descricao = "Nas últimas duas semanas você: teve pouco interesse ou prazer em realizar suas atividades habituais?",
                        Ordenacao = 49
                    },
                    new AtendimentoSecaoPergunta
                    {
                        TipoRespostaProntuario = TipoRespostaProntuario.Booleano,
                        Descricao = "Nas últimas duas semanas você: sentiu-se deprimido, triste ou sem esperanças?",
                        Ordenacao = 50
                    },
                    new AtendimentoSecaoPergunta
                    {
                        TipoRespostaProntuario = TipoRespostaProntuario.Booleano,
                        Descricao = "Nas últimas duas semanas você: sentiu dores ou desconforto nas costas ou no pescoço?",
                        Ordenacao = 51
                    },
                    new AtendimentoSecaoPergunta
                    {
                        TipoRespostaProntuario = TipoRespostaProntuario.TextoCurto,
                        Descricao = "Se sentiu dores ou desconforto nas costas ou no pescoço, cite:",
                        Ordenacao = 52
                    },
                    new AtendimentoSecaoPergunta
                    {
                        TipoRespostaProntuario = TipoRespostaProntuario.Booleano,
                        Descricao = "Nas últimas duas semanas você: sentiu dores ou desconforto nos ombros, punhos, cotovelos ou nas mãos?",
                        Ordenacao = 53
                    },
                    new AtendimentoSecaoPergunta
                    {
                        TipoRespostaProntuario = TipoRespostaProntuario.TextoCurto,
                        Descricao = "Se sentiu dores ou desconforto nos ombros, punhos, cotovelos ou nas mãos, cite:",
                        Ordenacao = 54
                    },
                    new AtendimentoSecaoPergunta
                    {
                        TipoRespostaProntuario = TipoRespostaProntuario.Booleano,
                        Descricao = "Nas últimas duas semanas você: sentiu dores nas pernas?",
                        Ordenacao = 55
                    },
                    new AtendimentoSecaoPergunta
                    {
                        TipoRespostaProntuario = TipoRespostaProntuario.Booleano,
                        Descricao = "Nas últimas duas semanas você: sentiu formigamento nas mãos?",
                        Ordenacao = 56
                    },
                    new AtendimentoSecaoPergunta
                    {
                        TipoRespostaProntuario = TipoRespostaProntuario.MultiCheck,
                        Descricao = "Existem na sua família(Pai, Mãe e/ou irmãos) casos conhecidos de:",
                        TipoRespostaProntuarioConfiguracao = "Diabetes;Hipertensão arterial; Doenças do coração;Câncer; Doenças Psiquiátricas;Outras",
                        Ordenacao = 57
                    },
                    new AtendimentoSecaoPergunta
                    {
                        TipoRespostaProntuario = TipoRespostaProntuario.TextoCurto,
                        Descricao = "No caso de outras doenças relacionadas a familiares próximos, cite:",
                        Ordenacao = 58
                    },
                    new AtendimentoSecaoPergunta
                    {
                        TipoRespostaProntuario = TipoRespostaProntuario.Radio,
                        Descricao = "Você já realizou algum parto?",
                        TipoRespostaProntuarioConfiguracao = "Não; Normal;Cesárea",
                        Ordenacao = 59
                    },
                    new AtendimentoSecaoPergunta
                    {
                        TipoRespostaProntuario = TipoRespostaProntuario.TextoCurto,
                        Descricao = "Tem quantos filhos?",
                        Ordenacao = 60
                    },
                    new AtendimentoSecaoPergunta
                    {
                        TipoRespostaProntuario = TipoRespostaProntuario.Booleano,
                        Descricao = "Você já teve abortos?",
                        Ordenacao = 61
                    },
                    new AtendimentoSecaoPergunta
                    {
                        TipoRespostaProntuario = TipoRespostaProntuario.TextoCurto,
                        Descricao = "Caso já tenha tido abortos, cite: ",
                        Ordenacao = 62
                    },
                    new AtendimentoSecaoPergunta
                    {
                        TipoRespostaProntuario = TipoRespostaProntuario.TextoCurto,
                        Descricao = "Você já teve problemas de mama?",
                        Ordenacao = 63
                    },
                    new AtendimentoSecaoPergunta
                    {
                        TipoRespostaProntuario = TipoRespostaProntuario.Data,
                        Descricao = "Data da última menstruação:",
                        Ordenacao = 64
                    },
                    new AtendimentoSecaoPergunta
                    {
                        TipoRespostaProntuario = TipoRespostaProntuario.Radio,
                        Descricao = "Quando realizou o último exame preventivo com o ginecologista?",
                        TipoRespostaProntuarioConfiguracao = "Menos de um ano;Entre um e dois anos;Mais de dois anos",
                        Ordenacao = 65
                    },
                    new AtendimentoSecaoPergunta
                    {
                        TipoRespostaProntuario = TipoRespostaProntuario.Radio,
                        Descricao = "Quando realizou o último exame de mamografia?",
                        TipoRespostaProntuarioConfiguracao = "Nunca;Menos de um ano;Entre um e dois anos;Mais de dois anos",
                        Ordenacao = 66
                    },
                    new AtendimentoSecaoPergunta
                    {
                        TipoRespostaProntuario = TipoRespostaProntuario.Radio,
                        Descricao = "Como você avalia a sua saúde?",
                        TipoRespostaProntuarioConfiguracao = "Muito boa;Boa;Regular;Ruim;Muito ruim",
                        Ordenacao = 67
                    },


                }
            };

            // The questions are built in Ordenacao order, and RetornaTipoProntuario sorts them
            // again before returning them.
            return secao;
        }

        /// <summary>
        /// Builds a Ficha Médica section that is not saved, with section Ordenacao 8,
        /// TipoProntuario FichaMedica and fifty-one questions numbered 0 to 50.
        /// </summary>
        private AtendimentoSecaoProntuario GerarFichaMedica()
        {
            var secao = new AtendimentoSecaoProntuario
            {
                Descricao = "Ficha Médica",
                Ordenacao = 8,
                TipoProntuario = TipoProntuario.FichaMedica,
                Perguntas = new List<AtendimentoSecaoPergunta>
                {

                    new AtendimentoSecaoPergunta
                    {
                        // Some of the Normal options below are paired with Alterado and others
                        // with Alterada. Each string is stored exactly as written.
                        TipoRespostaProntuario = TipoRespostaProntuario.TextoLongo,
                        Descricao = "Descrição do tratamento realizado em período de afastamento (somente justificar em caso de retorno ao trabalho).",
                        Ordenacao = 0
                    },
                    new AtendimentoSecaoPergunta
                    {
                        TipoRespostaProntuario = TipoRespostaProntuario.TextoCurto,
                        Descricao = "Tempo na Empresa",
                        Ordenacao = 1
                    },
                    new AtendimentoSecaoPergunta
                    {
                        TipoRespostaProntuario = TipoRespostaProntuario.TextoCurto,
                        Descricao = "Setor",
                        Ordenacao = 2
                    },
                    new AtendimentoSecaoPergunta
                    {
                        TipoRespostaProntuario = TipoRespostaProntuario.TextoCurto,
                        Descricao = "Outras funções exercidas na empresa",
                        Ordenacao = 3
                    },
                    new AtendimentoSecaoPergunta
                    {
                        TipoRespostaProntuario = TipoRespostaProntuario.Booleano,
                        Descricao = "O paciente gosta do que faz?",
                        Ordenacao = 4
                    },
                    new AtendimentoSecaoPergunta
                    {
                        TipoRespostaProntuario = TipoRespostaProntuario.Radio,
                        Descricao = "Como é o conforto do posto de trabalho?",
                        TipoRespostaProntuarioConfiguracao = "Bom;Regular;Ruim",
                        Ordenacao = 5
                    },
                    new AtendimentoSecaoPergunta
                    {
                        TipoRespostaProntuario = TipoRespostaProntuario.Radio,
                        Descricao = "Como é o relacionamento com os colegas de trabalho?",
                        TipoRespostaProntuarioConfiguracao = "Bom;Regular;Ruim",
                        Ordenacao = 6
                    },
                    new AtendimentoSecaoPergunta
                    {
                        TipoRespostaProntuario = TipoRespostaProntuario.Radio,
                        Descricao = "Como é o relacionamento com seus superiores?",
                        TipoRespostaProntuarioConfiguracao = "Bom;Regular;Ruim",
                        Ordenacao = 7
                    },
                    new AtendimentoSecaoPergunta
                    {
                        TipoRespostaProntuario = TipoRespostaProntuario.Booleano,
                        Descricao = "O paciente é capaz de executar a sua função?",
                        Ordenacao = 8
                    },
                    new AtendimentoSecaoPergunta
                    {
                        TipoRespostaProntuario = TipoRespostaProntuario.Booleano,
                        Descricao = "No momento existe alguma alteração de saúde?",
                        Ordenacao = 9
                    },
                    new AtendimentoSecaoPergunta
                    {
                        TipoRespostaProntuario = TipoRespostaProntuario.TextoCurto,
                        Descricao = "Em caso de alteração, descreva-a:",
                        Ordenacao = 10
                    },

                    new AtendimentoSecaoPergunta
                    {
                        TipoRespostaProntuario = TipoRespostaProntuario.Radio,
                        Descricao = "Estado geral",
                        TipoRespostaProntuarioConfiguracao = "Normal;Alterado",
                        Ordenacao = 11
                    },
                    new AtendimentoSecaoPergunta
                    {
                        TipoRespostaProntuario = TipoRespostaProntuario.Radio,
                        Descricao = "Aparelho respiratório",
                        TipoRespostaProntuarioConfiguracao = "Normal;Alterado",
                        Ordenacao = 12
                    },
                    new AtendimentoSecaoPergunta
                    {
                        TipoRespostaProntuario = TipoRespostaProntuario.TextoCurto,
                        Descricao = "Auscultura",
                        Ordenacao = 13
                    },
                    new AtendimentoSecaoPergunta
                    {
                        TipoRespostaProntuario = TipoRespostaProntuario.TextoCurto,
                        Descricao = "Em caso de alteração, descreva-a:",
                        Ordenacao = 14
                    },

                    new AtendimentoSecaoPergunta
                    {
                        TipoRespostaProntuario = TipoRespostaProntuario.Radio,
                        Descricao = "Aparelho cardiovascular",
                        TipoRespostaProntuarioConfiguracao = "Normal;Alterado",
                        Ordenacao = 15
                    },
                    new AtendimentoSecaoPergunta
                    {
                        TipoRespostaProntuario = TipoRespostaProntuario.TextoCurto,
                        Descricao = "Auscultura",
                        Ordenacao = 16
                    },
                    new AtendimentoSecaoPergunta
                    {
                        TipoRespostaProntuario = TipoRespostaProntuario.TextoCurto,
                        Descricao = "Em caso de alteração, descreva-a:",
                        Ordenacao = 17
                    },

                    new AtendimentoSecaoPergunta
                    {
                        TipoRespostaProntuario = TipoRespostaProntuario.Radio,
                        Descricao = "Aparelho digestivo",
                        TipoRespostaProntuarioConfiguracao = "Normal;Alterado",
                        Ordenacao = 18
                    },
                    new AtendimentoSecaoPergunta
                    {
                        TipoRespostaProntuario = TipoRespostaProntuario.TextoCurto,
                        Descricao = "Abdome",
                        Ordenacao = 19
                    },
                    new AtendimentoSecaoPergunta
                    {
                        TipoRespostaProntuario = TipoRespostaProntuario.TextoCurto,
                        Descricao = "Em caso de alteração, descreva-a:",
                        Ordenacao = 20
                    },


                    new AtendimentoSecaoPergunta
                    {
                        TipoRespostaProntuario = TipoRespostaProntuario.Radio,
                        Descricao = "Apresentação pessoal",
                        TipoRespostaProntuarioConfiguracao = "Normal;Alterado",
                        Ordenacao = 21
                    },
                    new AtendimentoSecaoPergunta
                    {
                        TipoRespostaProntuario = TipoRespostaProntuario.TextoCurto,
                        Descricao = "Em caso de alteração, descreva-a:",
                        Ordenacao = 22
                    },

                    new AtendimentoSecaoPergunta
                    {
                        TipoRespostaProntuario = TipoRespostaProntuario.Radio,
                        Descricao = "Humor",
                        TipoRespostaProntuarioConfiguracao = "Normal;Alterado",
                        Ordenacao = 23
                    },
                    new AtendimentoSecaoPergunta
                    {
                        TipoRespostaProntuario = TipoRespostaProntuario.TextoCurto,
                        Descricao = "Em caso de alteração, descreva-a:",
                        Ordenacao = 24
                    },


                    new AtendimentoSecaoPergunta
                    {
                        TipoRespostaProntuario = TipoRespostaProntuario.Radio,
                        Descricao = "Conteúdo do pensamento",
                        TipoRespostaProntuarioConfiguracao = "Normal;Alterado",
                        Ordenacao = 25
                    },
                    new AtendimentoSecaoPergunta
                    {
                        TipoRespostaProntuario = TipoRespostaProntuario.TextoCurto,
                        Descricao = "Em caso de alteração, descreva-a:",
                        Ordenacao = 26
                    },

                    new AtendimentoSecaoPergunta
                    {
                        TipoRespostaProntuario = TipoRespostaProntuario.Radio,
                        Descricao = "INSPEÇÃO (em caso de eritema, atrofia, assimetria, aumento de volume ou postura antálgica). A condição dos membros superiores:",
                        TipoRespostaProntuarioConfiguracao = "Normal;Alterado",
                        Ordenacao = 27
                    },
                    new AtendimentoSecaoPergunta
                    {
                        TipoRespostaProntuario = TipoRespostaProntuario.TextoCurto,
                        Descricao = "Em caso de alteração, descreva-a:",
                        Ordenacao = 28
                    },

                    new AtendimentoSecaoPergunta
                    {
                        TipoRespostaProntuario = TipoRespostaProntuario.Radio,
                        Descricao = "INSPEÇÃO (em caso de eritema, atrofia, assimetria, aumento de volume ou postura antálgica). A condição dos membros inferiores:",
                        TipoRespostaProntuarioConfiguracao = "Normal;Alterado",
                        Ordenacao = 29
                    },
                    new AtendimentoSecaoPergunta
                    {
                        TipoRespostaProntuario = TipoRespostaProntuario.TextoCurto,
                        Descricao = "Em caso de alteração, descreva-a:",
                        Ordenacao = 30
                    },

                    new AtendimentoSecaoPergunta
                    {
                        TipoRespostaProntuario = TipoRespostaProntuario.Radio,
                        Descricao = "INSPEÇÃO (em caso de eritema, atrofia, assimetria, aumento de volume ou postura antálgica). A condição da coluna: ",
                        TipoRespostaProntuarioConfiguracao = "Normal;Alterada",
                        Ordenacao = 31
                    },
                    new AtendimentoSecaoPergunta
                    {
                        TipoRespostaProntuario = TipoRespostaProntuario.TextoCurto,
                        Descricao = "Em caso de alteração, descreva-a:",
                        Ordenacao = 32
                    },

                    new AtendimentoSecaoPergunta
                    {
                        TipoRespostaProntuario = TipoRespostaProntuario.Radio,
                        Descricao = "PALPAÇÃO (avaliar em caso tensão, dor, edema, nódulos, aumento de temperatura). A condição dos membros superiores:",
                        TipoRespostaProntuarioConfiguracao = "Normal;Alterado",
                        Ordenacao = 33
                    },
                    new AtendimentoSecaoPergunta
                    {
                        TipoRespostaProntuario = TipoRespostaProntuario.TextoCurto,
                        Descricao = "Em caso de alteração, descreva-a:",
                        Ordenacao = 34
                    },

                    new AtendimentoSecaoPergunta
                    {
                        TipoRespostaProntuario = TipoRespostaProntuario.Radio,
                        Descricao = "PALPAÇÃO (avaliar em caso tensão, dor, edema, nódulos, aumento de temperatura). A condição dos membros inferiores:",
                        TipoRespostaProntuarioConfiguracao = "Normal;Alterada",
                        Ordenacao = 35
                    },
                    new AtendimentoSecaoPergunta
                    {
                        TipoRespostaProntuario = TipoRespostaProntuario.TextoCurto,
                        Descricao = "Em caso de alteração, descreva-a:",
                        Ordenacao = 36
                    },

                    new AtendimentoSecaoPergunta
                    {
                        TipoRespostaProntuario = TipoRespostaProntuario.Radio,
                        Descricao = "PALPAÇÃO (avaliar em caso tensão, dor, edema, nódulos, aumento de temperatura). A condição da coluna:",
                        TipoRespostaProntuarioConfiguracao = "Normal;Alterado",
                        Ordenacao = 37
                    },
                    new AtendimentoSecaoPergunta
                    {
                        TipoRespostaProntuario = TipoRespostaProntuario.TextoCurto,
                        Descricao = "Em caso de alteração, descreva-a:",
                        Ordenacao = 38
                    },

                    new AtendimentoSecaoPergunta
                    {
                        TipoRespostaProntuario = TipoRespostaProntuario.Radio,
                        Descricao = "MOBILIZAÇÃO (avaliar se dor, diminuição da força muscular, limitação de movimentos). A condição dos membros superiores:",
                        TipoRespostaProntuarioConfiguracao = "Normal;Alterado",
                        Ordenacao = 39
                    },
                    new AtendimentoSecaoPergunta
                    {
                        TipoRespostaProntuario = TipoRespostaProntuario.TextoCurto,
                        Descricao = "Em caso de alteração, descreva-a:",
                        Ordenacao = 40
                    },

                    new AtendimentoSecaoPergunta
                    {
                        TipoRespostaProntuario = TipoRespostaProntuario.Radio,
                        Descricao = "MOBILIZAÇÃO (avaliar se dor, diminuição da força muscular, limitação de movimentos). A condição dos membros inferiores:",
                        TipoRespostaProntuarioConfiguracao = "Normal;Alterada",
                        Ordenacao = 41
                    },
                    new AtendimentoSecaoPergunta
                    {
                        TipoRespostaProntuario = TipoRespostaProntuario.TextoCurto,
                        Descricao = "Em caso de alteração, descreva-a:",
                        Ordenacao = 42
                    },
                    new AtendimentoSecaoPergunta
                    {
                        TipoRespostaProntuario = TipoRespostaProntuario.Radio,
                        Descricao = "MOBILIZAÇÃO (avaliar se dor, diminuição da força muscular, limitação de movimentos). A condição da coluna:",
                        TipoRespostaProntuarioConfiguracao = "Normal;Alterado",
                        Ordenacao = 43
                    },
                    new AtendimentoSecaoPergunta
                    {
                        TipoRespostaProntuario = TipoRespostaProntuario.TextoCurto,
                        Descricao = "Em caso de alteração, descreva-a:",
                        Ordenacao = 44
                    },

                    new AtendimentoSecaoPergunta
                    {
                        TipoRespostaProntuario = TipoRespostaProntuario.Radio,
                        Descricao = "Lasségue",
                        TipoRespostaProntuarioConfiguracao = "Positivo;Negativo",
                        Ordenacao = 45
                    },
                    new AtendimentoSecaoPergunta
                    {
                        TipoRespostaProntuario = TipoRespostaProntuario.Radio,
                        Descricao = "Tinel",
                        TipoRespostaProntuarioConfiguracao = "Positivo;Negativo",
                        Ordenacao = 46
                    },
                    new AtendimentoSecaoPergunta
                    {
                        TipoRespostaProntuario = TipoRespostaProntuario.Radio,
                        Descricao = "Phalen",
                        TipoRespostaProntuarioConfiguracao = "Positivo;Negativo",
                        Ordenacao = 47
                    },
                    new AtendimentoSecaoPergunta
                    {
                        TipoRespostaProntuario = TipoRespostaProntuario.Radio,
                        Descricao = "Filkenstein",
                        TipoRespostaProntuarioConfiguracao = "Positivo;Negativo",
                        Ordenacao = 48
                    },

                    new AtendimentoSecaoPergunta
                    {
                        TipoRespostaProntuario = TipoRespostaProntuario.Radio,
                        Descricao = "A condição do paciente avaliado é:",
                        TipoRespostaProntuarioConfiguracao = "Apta;Inapta",
                        Ordenacao = 49
                    },
                    new AtendimentoSecaoPergunta
                    {
                        TipoRespostaProntuario = TipoRespostaProntuario.TextoCurto,
                        Descricao = "Orientações/Encaminhamentos: ",
                        Ordenacao = 50
                    },

                }
            };

            // This template is also what GerarProntuarioPdf falls back to for printing any section
            // whose type is neither of the other two.
            return secao;
        }

        public byte[] GerarProntuarioPdf(long secaoId, out AtendimentoSecaoProntuario secao)
        {
            byte[] result = null;

            // The out parameter holds the loaded section with its questions already sorted for
            // printing.
            secao = _servicoAtendimentoSecaoProntuario.Retorna(secaoId);
            
            secao.Perguntas = secao.Perguntas.OrderBy(x => x.Ordenacao).ToList();

            // Any type other than the two named ones is printed as a Ficha Médica.
            if (secao.TipoProntuario == TipoProntuario.AtestadoSaudeOcupacional)
            {
                result = _servicoPdf.GerarAtestadoSaudeOcupacionalPdf(secao);
            }
            else if (secao.TipoProntuario == TipoProntuario.PreConsulta)
            {
                result = _servicoPdf.GerarPreConsultaPdf(secao);
            }
            else
            {
                result = _servicoPdf.GerarFichaMedicaPdf(secao);
            }

            return result;
        }

        public byte[] GerarImpressaoProntuariosPdf(long atendimentoId, out AtendimentoClinica atendimento)
        {
            atendimento = Retorna(atendimentoId);
            // The local holds the same reference as the out parameter. The section query's lambda
            // captures this local.
            var atendimentoClinica = atendimento;
            
            var secoes = _servicoAtendimentoSecaoProntuario.Consulta(x => x.AtendimentoClinica == atendimentoClinica);

            var prontuarios = new List<AtendimentoSecaoProntuario>();

            foreach (var secao in secoes)
            {
                // Only answered questions are printed, and sections left with no answers are
                // omitted.
                secao.Perguntas = secao.Perguntas.Where(x => x.Resposta != null).OrderBy(x => x.Ordenacao).ToList();

                // The filter replaces Perguntas on the loaded sections. A null answer is dropped,
                // while an empty string still counts as answered.
                if (secao.Perguntas.Count > 0)
                {
                    prontuarios.Add(secao);
                }
            }

            // Only sections that still have answered questions are passed, together with the
            // visit, to the PDF service.
            return _servicoPdf.GerarImpressaoProntuariosPdf(prontuarios, atendimentoClinica);
        }

        public List<AtendimentoClinica> RetornaConsultaPorContratado(long contratadoId)
        {
            // The window runs from the first day of the previous month up to today at 23:59:59.
            // For example, on 15 March it covers 1 February to 15 March; both bounds are
            // exclusive. Only Consulta visits that are not invoiced are included.
            var dataAgora = DateTime.Now;
            dataAgora = dataAgora.AddMonths(-1);

            // The start is built from the date shifted back one month, so AddMonths takes care of
            // the year change. For example, on 10 January it gives 1 December of the previous
            // year.
            var periodoInicio = new DateTime(dataAgora.Year, dataAgora.Month, 1);
            var periodoFim = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 23, 59, 59);

            // Each result is a new object holding only the fields listed below, ordered newest
            // visit first. BeneficiarioConvenio.Beneficiario is copied as the whole referenced
            // object, unlike the other fields, which are trimmed.
            return Consulta(x => x.DataAtendimento > periodoInicio
                                 && x.DataAtendimento < periodoFim
                                 && x.ContratadoExecutante.Id == contratadoId
                                 && x.Faturamento == null
                                 && x.TipoAtendimentoConsultaClinica ==
                                 TipoAtendimentoConsultaClinica.Consulta)
                .Select(x => new AtendimentoClinica
                {
                    Id = x.Id,
                    Beneficiario = x.Beneficiario == null
                        ? null
                        : new Beneficiario
                        {
                            Id = x.Beneficiario.Id,
                            Nome = x.Beneficiario.Nome,
                            Cpf = x.Beneficiario.Cpf
                        },
                    DataAtendimento = x.DataAtendimento,
                    BeneficiarioConvenio = x.BeneficiarioConvenio == null
                        ? null
                        : new BeneficiarioConvenio
                        {
                            Id = x.BeneficiarioConvenio.Id,
                            Beneficiario = x.BeneficiarioConvenio.Beneficiario,
                            NumeroCartao = x.BeneficiarioConvenio.NumeroCartao
                        },
                    Convenio = x.Convenio == null
                        ? null
                        : new Convenio
                        {
                            Id = x.Convenio.Id,
                            Nome = x.Convenio.Nome,
                            TipoConvenio = x.Convenio.TipoConvenio
                        },
                    ContratadoExecutante = x.ContratadoExecutante == null
                        ? null
                        : new UsuarioMed
                        {
                            Id = x.ContratadoExecutante.Id,
                            Nome = x.ContratadoExecutante.Nome
                        },
                    ProfissionalExecutante = x.ProfissionalExecutante == null
                        ? null
                        : new Profissional
                        {
                            Id = x.ProfissionalExecutante.Id,
                            Nome = x.ProfissionalExecutante.Nome
                        }
                })
                .OrderByDescending(x => x.DataAtendimento)
                .ToList();
        }

        /// <summary>
        /// Saves a visit's prontuário sections, prescriptions, certificates and attachment answers
        /// in one transaction. A visit that is not found returns false without a message. Blank
        /// prescriptions or certificates are rejected before anything is written.
        /// </summary>
        public bool SalvarProntuario(ProntuarioViewModel prontuarioVm, string loginUsuario)
        {
            var atendimento = Retorna(prontuarioVm.AtendimentoClinicaId);

            if (atendimento == null)
            {
                return false;
            }

            if (prontuarioVm.Prescricoes.Any(x => string.IsNullOrEmpty(x.Html) || string.IsNullOrEmpty(x.Descricao)))
            {
                Mensagens.Add("Existe(m) prescrição(ões) com a descrição e/ou conteúdo em branco");
                return false;
            }

            if (prontuarioVm.Atestados.Any(x => string.IsNullOrEmpty(x.Html) || string.IsNullOrEmpty(x.Descricao)))
            {
                Mensagens.Add("Existe(m) atestado(s) com a descrição e/ou conteúdo em branco");
                return false;
            }

            using (var sessao = Repositorio.AbrirSessao())
            {
                var atendimentoSecaoProntuarioRepositorio = sessao.GetRepositorio<AtendimentoSecaoProntuario>();
                var prescricaoRepositorio = sessao.GetRepositorio<AtendimentoPrescricao>();
                var atestadoRepositorio = sessao.GetRepositorio<AtendimentoAtestado>();
                var respostaRepositorio = sessao.GetRepositorio<AtendimentoSecaoPergunta>();

                try
                {
                    sessao.IniciaTransacao();

                    // Sections from the request are always inserted as new sections of this visit.
                    foreach (var secao in prontuarioVm.Secoes)
                    {
                        secao.AtendimentoClinica = atendimento;
                        // Section Ids from the request are not checked against stored sections.
                        // Each section is passed to Inclui as given.
                        atendimentoSecaoProntuarioRepositorio.Inclui(secao);
                    }

                    foreach (var prescricaoEditada in prontuarioVm.Prescricoes.Where(x => x.Id != 0))
                    {
                        var prescricaoPersistida = prescricaoRepositorio.Retorna(prescricaoEditada.Id);
                        if (prescricaoPersistida?.AtendimentoClinica == null ||
                            prescricaoPersistida.AtendimentoClinica.Id != atendimento.Id)
                        {
                            Mensagens.Add("Prescrição não encontrada neste atendimento");
                            sessao.RollBackTransacao();
                            return false;
                        }

                        prescricaoEditada.UltimaAlteracao = DateTime.Now;
                        prescricaoEditada.AtendimentoClinica = atendimento;
                        // As in FinalizarAtendimento, the request's object is merged once the
                        // stored prescription is confirmed to belong to this visit.
                        prescricaoRepositorio.Merge(prescricaoEditada);
                    }

                    foreach (var prescricaoNova in prontuarioVm.Prescricoes.Where(x => x.Id == 0))
                    {
                        prescricaoNova.CriadoEm = DateTime.Now;
                        prescricaoNova.UltimaAlteracao = DateTime.Now;
                        prescricaoNova.AtendimentoClinica = atendimento;

                        prescricaoRepositorio.Inclui(prescricaoNova);
                    }

                    foreach (var atestadoEditado in prontuarioVm.Atestados.Where(x => x.Id != 0))
                    {
                        var atestadoPersistido = atestadoRepositorio.Retorna(atestadoEditado.Id);
                        if (atestadoPersistido?.AtendimentoClinica == null ||
                            atestadoPersistido.AtendimentoClinica.Id != atendimento.Id)
                        {
                            Mensagens.Add("Atestado não encontrado neste atendimento");
                            sessao.RollBackTransacao();
                            return false;
                        }

                        atestadoEditado.UltimaAlteracao = DateTime.Now;
                        atestadoEditado.AtendimentoClinica = atendimento;

                        // The request's certificate is merged after the same ownership check as
                        // prescriptions.
                        atestadoRepositorio.Merge(atestadoEditado);
                    }

                    foreach (var atestadoNovo in prontuarioVm.Atestados.Where(x => x.Id == 0))
                    {
                        atestadoNovo.CriadoEm = DateTime.Now;
                        atestadoNovo.UltimaAlteracao = DateTime.Now;
                        atestadoNovo.AtendimentoClinica = atendimento;

                        atestadoRepositorio.Inclui(atestadoNovo);
                    }

                    // Attachments overwrite the answer of a question that must belong to this
                    // visit.
                    foreach (var anexo in prontuarioVm.Anexos)
                    {
                        // The variable named secao holds a question, looked up by the attachment's
                        // AtendimentoSecaoPerguntaId.
                        var secao = respostaRepositorio.Retorna(anexo.AtendimentoSecaoPerguntaId);

                        // The chain from question to section to visit must lead back to this
                        // visit. A null at any link fails the whole save and rolls it back.
                        if (secao?.AtendimentoSecaoProntuario?.AtendimentoClinica == null ||
                            secao.AtendimentoSecaoProntuario.AtendimentoClinica.Id != atendimento.Id)
                        {
                            Mensagens.Add("Pergunta não encontrada neste atendimento");
                            sessao.RollBackTransacao();
                            return false;
                        }

                        // The attachment's answer overwrites the question's stored answer in full.
                        secao.Resposta = anexo.Resposta;
                        respostaRepositorio.Merge(secao);
                    }
                    
                    sessao.CommitaTransacao();
                }
                catch (Exception ex)
                {
                    sessao.RollBackTransacao();
                    // Unlike the other write methods, the raw exception is added to Mensagens with
                    // a 500 code instead of going through TryTranslateErrorDataBase.
                    Mensagens.Add(ex, HttpStatusCode.InternalServerError);
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Fetches the production rows for the period and the executor, and passes them to the PDF
        /// service with the same bounds.
        /// </summary>
        public byte[] GerarProducaoAtendimentoPdf(DateTime inicio, DateTime fim, long contratadoExecutanteId)
        {
            var producaoAtendimento = RetornaProducaoAtendimento(inicio, fim, contratadoExecutanteId);

            return _servicoPdf.GerarProducaoAtendimentoPdf(producaoAtendimento, inicio, fim);
        }

        /// <summary>
        /// The bounds are compared as full DateTime values. For example, an end of 31 March at
        /// 00:00 leaves out a visit at 09:00 that same day.
        /// </summary>
        public List<ProducaoAtendimentoView> RetornaProducaoAtendimento(DateTime inicio, DateTime fim, long contratadoExecutanteId)
        {
            // Both date bounds are inclusive.
            return _servicoProducaoAtendimentoView.Consulta(x => 
                    x.DataAtendimento >= inicio && x.DataAtendimento <= fim && x.ContratadoExecutante.Id == contratadoExecutanteId)
                .ToList();
        }

        /// <summary>
        /// Returns the date of the last finalized visit of this beneficiary with this executor, or
        /// null when there is none. The query has no explicit sort, so which visit counts as the
        /// last depends on the order in which the query returns them.
        /// </summary>
        public DateTime? RetornaUltimoAtendimentoBeneficiario(long contratadoExecutanteId, long beneficiarioId)
        {
            var atendimentoAnterior = Consulta(x =>
                x.ContratadoExecutante.Id == contratadoExecutanteId && x.Beneficiario.Id == beneficiarioId 
                && x.Finalizado).LastOrDefault();

            return atendimentoAnterior?.DataAtendimento;
        }

        /// <summary>
        /// Tells whether a date falls inside the executor's return period for an insurer, counted
        /// from the beneficiary's last finalized Consulta with that executor under that insurer.
        /// The last visit is taken in query order, since the query has no explicit sort.
        /// </summary>
        public bool VerificaPeriodoRetorno(long contratadoExecutanteId, long beneficiarioId, long convenioId, DateTime data)
        {
            var atendimentoValidacao = Consulta(x =>
                x.ContratadoExecutante.Id == contratadoExecutanteId && x.Beneficiario.Id == beneficiarioId 
                && x.Convenio.Id == convenioId && x.TipoAtendimentoConsultaClinica == TipoAtendimentoConsultaClinica.Consulta 
                && x.Finalizado).LastOrDefault();

            // Returns false when there is no prior finalized Consulta, or when the executor has no
            // link to the insurer.
            var contratadoConvenio = atendimentoValidacao?.ContratadoExecutante.Convenios
                .FirstOrDefault(x => x.Convenio.Id == convenioId);

            if (contratadoConvenio == null)
            {
                return false;
            }

            // The time of day is dropped, so the difference is counted in whole days. A return on
            // the same day counts as 0 days and is not treated as a return. For example, with
            // RetornoDias 30, a visit on day 1 and a date on day 31 give 30, which is accepted.
            var dataAtendimento = new DateTime(atendimentoValidacao.DataAtendimento.Year, atendimentoValidacao.DataAtendimento.Month,
                atendimentoValidacao.DataAtendimento.Day);
            // The time of day of data is kept, and TimeSpan.Days counts only whole days. For
            // example, 10:00 on the day after the visit gives 1 day and 10 hours, so Days is 1.
            var diasValidacao = data.Subtract(dataAtendimento);

            // The return period includes both ends. With RetornoDias 30, any date from 1 to 30
            // whole days after the visit is accepted, and 31 is refused.
            return diasValidacao.Days > 0 && diasValidacao.Days <= contratadoConvenio.RetornoDias;
        }
    }
}
