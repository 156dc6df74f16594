/*
 * Finds requested procedures tied to SP/SADT guides and turns them into lists for a service
 * appointment, a beneficiary or a provider. The class builds on a generic query service:
 * ConsultaPorAtendimento opens its own repository session and projects columns by hand, while the
 * other methods pass filters to the inherited Consulta. ConsultaProcedimentosPermitidos and
 * ConsultaProcedimentosSemIntegracao then apply the same provider rule. If the provider's
 * UsuarioMed record has LiberarExecucaoTodosProcedimentos set, every match is kept. Otherwise a
 * match is kept only when its procedure is in the provider's contracted procedure list. The two
 * ConsultaProcedimentosAutorizados overloads return the filtered entities as they are.
 */
using Pelnerex.LorlaTec.Dominio.ViewModels;
using Fenbetec.Dominio.Repositorios;
using System;
using System.Collections.Generic;
using System.Linq;
using Pelnerex.LorlaTec.Dominio.Entidades;
using Fenbetec.Dominio.Servicos;
using Pelnerex.LorlaTec.Dominio.Pdf;
using Pelnerex.LorlaTec.Dominio.ObjetosValor;

namespace Pelnerex.LorlaTec.Dominio.Servicos
{
    /// <summary>
    /// Query service for ProcedimentoSolicitado; the inherited Consulta(predicate) returns the
    /// matching entities as a list, which the methods below filter or map further.
    /// </summary>
    public class ServicoProcedimentoSolicitado : ServicoConsulta<ProcedimentoSolicitado>
    {
        /// <summary>
        /// Supplies the UsuarioMed record for a provider id, whose
        /// LiberarExecucaoTodosProcedimentos flag picks which permission branch runs.
        /// </summary>
        private readonly ServicoUsuarioMed _servicoUsuarioMed;
        /// <summary>
        /// Supplies the ContratadoProcedimento rows of a provider, used when the provider is not
        /// cleared for every procedure.
        /// </summary>
        private readonly ServicoContratadoProcedimento _servicoContratadoProcedimento;
        private readonly IServicoPdf _servicoPdf;

        public ServicoProcedimentoSolicitado(IRepositorioHelper repositorioHelper, ServicoUsuarioMed servicoUsuarioMed, ServicoContratadoProcedimento servicoContratadoProcedimento, IServicoPdf servicoPdf) : base(repositorioHelper)
        {
            _servicoUsuarioMed = servicoUsuarioMed;
            _servicoContratadoProcedimento = servicoContratadoProcedimento;
            _servicoPdf = servicoPdf;
        }

        /// <summary>
        /// Returns one view model per requested procedure whose guide has the given AtendimentoId,
        /// or an empty list when none match.
        /// </summary>
        public IList<ProcedimentoAtendimentoViewModel> ConsultaPorAtendimento(long atendimentoId)
        {
            IList<ProcedimentoSolicitado> lista;

            // The query is run by ToList while the session is still open; the mapping after the
            // using block works only on objects already in memory.
            using (var sessaoProvider = Repositorio.AbrirSessao())
            {
                // The projection builds new, detached entities holding only the listed fields plus
                // a trimmed copy of the guide, so properties left out here, such as the guide's
                // Beneficiario, are not loaded.
                var listaConsulta = sessaoProvider
                    .GetRepositorioConsulta<ProcedimentoSolicitado>()
                    .Consulta()
                    .Where(x => x.GuiaSpSadt.AtendimentoId == atendimentoId)
                    .Select(x => new ProcedimentoSolicitado()
                    {
                        Id = x.Id,
                        Procedimento = x.Procedimento,
                        DataUltimaExecucao = x.DataUltimaExecucao,
                        DiasUltimaExecucao = x.DiasUltimaExecucao,
                        ItemSequencialGuiaSpSadt = x.ItemSequencialGuiaSpSadt,
                        QuantidadeAutorizada = x.QuantidadeAutorizada,
                        QuantidadeExecutada = x.QuantidadeExecutada,
                        QuantidadeSolicitada = x.QuantidadeSolicitada,                       
                        StatusGlosa = x.StatusGlosa,
                        TipoDespesa = x.TipoDespesa,
                        GuiaSpSadt = new GuiaSpSadt
                        {
                            AtendimentoId = x.GuiaSpSadt.AtendimentoId,
                            NumeroGuiaOperadora = x.GuiaSpSadt.NumeroGuiaOperadora,
                            AtendimentoRn = x.GuiaSpSadt.AtendimentoRn,
                            CaraterAtendimento = x.GuiaSpSadt.CaraterAtendimento,
                            DataAutorizacao = x.GuiaSpSadt.DataAutorizacao,
                            DataSolicitacao = x.GuiaSpSadt.DataSolicitacao,
                            DataValidade = x.GuiaSpSadt.DataValidade,
                            GuiaConsultaId = x.GuiaSpSadt.GuiaConsultaId,
                            Id = x.GuiaSpSadt.Id,
                            IndicacaoAcidente = x.GuiaSpSadt.IndicacaoAcidente,
                            IndicacaoClinica = x.GuiaSpSadt.IndicacaoClinica,
                            NumeroGuiaPrestador = x.GuiaSpSadt.NumeroGuiaPrestador,
                            NumeroGuiaPrincipal = x.GuiaSpSadt.NumeroGuiaPrincipal,
                            SequencialTransacao = x.GuiaSpSadt.SequencialTransacao,
                            StatusGuia = x.GuiaSpSadt.StatusGuia,
                            TipoAtendimento = x.GuiaSpSadt.TipoAtendimento
                        }
                        
                    }).ToList();

                lista = listaConsulta;
            }
            
            // StatusIntegracao and Color are not set in the projection above, so their values come
            // from the entity itself (its defaults or anything it derives from the copied fields).
            return lista
                .Select(x => new ProcedimentoAtendimentoViewModel()
                {
                    ProcedimentoSolicitadoId = x.Id,
                    Procedimento = x.Procedimento,
                    QuantidadeSolicitada = x.QuantidadeSolicitada,
                    QuantidadeAutorizada = x.QuantidadeAutorizada,
                    QuantidadeExecutada = x.QuantidadeExecutada,                   
                    GuiaSpSadt = x.GuiaSpSadt,
                    StatusIntegracao = x.StatusIntegracao,
                    StatusGlosa = x.StatusGlosa,
                    Color = x.Color,
                    NumeroGuiaOperadora = x.GuiaSpSadt.NumeroGuiaOperadora
                })
                .ToList();
        }

        /// <summary>
        /// Lists a beneficiary's procedures under one convenio that the provider contratadoId may
        /// still execute; contratadoId does not narrow the guides, it only chooses the permission
        /// branch.
        /// </summary>
        public IList<ProcedimentoPermitidoViewModel> ConsultaProcedimentosPermitidos(long beneficiarioId, long contratadoId, long convenioId)
        {
            var procedimentosPermitidosViewModel = new List<ProcedimentoPermitidoViewModel>();

            // A procedure qualifies only with no glosa, an active guide and remaining quantity,
            // e.g. authorized 3 and executed 2 passes, while authorized 3 and executed 3 is
            // dropped.
            var listaProcedimentosSolicitados = this.Consulta(x => x.GuiaSpSadt.Beneficiario.Id == beneficiarioId
                                                    && x.GuiaSpSadt.ContratadoConvenioSolicitante.Convenio.Id == convenioId
                                                    && x.StatusGlosa.Glosa == null
                                                    && x.GuiaSpSadt.StatusGuia.Ativa
                                                    && x.QuantidadeAutorizada > x.QuantidadeExecutada);

            var usuarioMed = _servicoUsuarioMed.Retorna(contratadoId);

            // With the flag set, every qualifying procedure becomes a view model and no contracted
            // list is loaded.
            if (usuarioMed.LiberarExecucaoTodosProcedimentos)
            {
                procedimentosPermitidosViewModel.AddRange(listaProcedimentosSolicitados.Select(procedimentoSolicitado =>
                    new ProcedimentoPermitidoViewModel
                    {
                        GuiaSpSadt = procedimentoSolicitado.GuiaSpSadt,
                        ProcedimentoSolicitadoId = procedimentoSolicitado.Id,
                        Procedimento = procedimentoSolicitado.Procedimento,
                        NumeroGuiaOperadora = procedimentoSolicitado.GuiaSpSadt.NumeroGuiaOperadora,
                        QuantidadeSolicitada = procedimentoSolicitado.QuantidadeSolicitada,
                        QuantidadeAutorizada = procedimentoSolicitado.QuantidadeAutorizada,
                        QuantidadeExecutada = procedimentoSolicitado.QuantidadeExecutada
                    }).ToList());
            }
            else
            {
                // The provider's contracted procedures are loaded once and then matched in memory
                // against each requested procedure by Procedimento.Id.
                var listaProcedimentosContratado = _servicoContratadoProcedimento.Consulta(x => x.Contratado.Id == contratadoId);
                
                foreach (var procedimentoSolicitado in listaProcedimentosSolicitados)
                {
                    // One view model is added per matching contracted row, so a procedure listed
                    // twice for the provider yields two entries, and one with no match yields
                    // none.
                    procedimentosPermitidosViewModel.AddRange(listaProcedimentosContratado.Where(procedimentoContratado => procedimentoSolicitado.Procedimento.Id == procedimentoContratado.Procedimento.Id)
                        .Select(procedimentoContratado => new ProcedimentoPermitidoViewModel
                        {
                            GuiaSpSadt = procedimentoSolicitado.GuiaSpSadt,
                            ProcedimentoSolicitadoId = procedimentoSolicitado.Id,
                            Procedimento = procedimentoSolicitado.Procedimento,
                            NumeroGuiaOperadora = procedimentoSolicitado.GuiaSpSadt.NumeroGuiaOperadora,
                            QuantidadeSolicitada = procedimentoSolicitado.QuantidadeSolicitada,
                            QuantidadeAutorizada = procedimentoSolicitado.QuantidadeAutorizada,
                            QuantidadeExecutada = procedimentoSolicitado.QuantidadeExecutada
                        })
                        .ToList());
                }
            }

            return procedimentosPermitidosViewModel;
        }

        /// <summary>
        /// Lists a beneficiary's procedures from guides issued by one requesting professional under
        /// one convenio that have no glosa, no pending request, no cancellation, no integration
        /// status and a request date in the last 60 days. Quantities and the guide's Ativa flag are
        /// not checked here.
        /// </summary>
        public IList<ProcedimentoPermitidoViewModel> ConsultaProcedimentosSemIntegracao(long beneficiarioId, long contratadoExecutanteId, long convenioId, long profissionalSolicitanteId)
        {
            var procedimentosPermitidosViewModel = new List<ProcedimentoPermitidoViewModel>();
            // The cutoff keeps the time of day from DateTime.Now, so a guide requested 59 days ago
            // passes and one requested 61 days ago does not; at exactly 60 days the clock time
            // decides.
            var dataLimite = DateTime.Now;
            dataLimite = dataLimite.AddDays(-60);

            var listaProcedimentosSolicitados = this.Consulta(x => x.GuiaSpSadt.Beneficiario.Id == beneficiarioId && 
                                                                    x.GuiaSpSadt.ContratadoConvenioSolicitante.Convenio.Id == convenioId&&
                                                                    x.GuiaSpSadt.ProfissionalSolicitante.Id == profissionalSolicitanteId&&
                                                                    x.StatusGlosa.Glosa == null &&
                                                                    x.GuiaSpSadt.StatusGuia.StatusSolicitacao == StatusSolicitacao.Nenhum &&
                                                                    x.GuiaSpSadt.StatusGuia.StatusCancelamento == StatusCancelamento.NaoCancelado &&
                                                                    x.GuiaSpSadt.StatusGuia.StatusIntegracao == StatusIntegracao.Nenhum && 
                                                                    x.GuiaSpSadt.DataSolicitacao >= dataLimite);

            // Same permission rule as ConsultaProcedimentosPermitidos, keyed here on the executing
            // provider rather than on the requester.
            var usuarioMed = _servicoUsuarioMed.Retorna(contratadoExecutanteId);

            if (usuarioMed.LiberarExecucaoTodosProcedimentos)
            {
                procedimentosPermitidosViewModel.AddRange(listaProcedimentosSolicitados.Select(procedimentoSolicitado =>
                    new ProcedimentoPermitidoViewModel
                    {
                        GuiaSpSadt = procedimentoSolicitado.GuiaSpSadt,
                        ProcedimentoSolicitadoId = procedimentoSolicitado.Id,
                        Procedimento = procedimentoSolicitado.Procedimento,
                        NumeroGuiaOperadora = procedimentoSolicitado.GuiaSpSadt.NumeroGuiaOperadora,
                        QuantidadeSolicitada = procedimentoSolicitado.QuantidadeSolicitada,
                        QuantidadeAutorizada = procedimentoSolicitado.QuantidadeAutorizada,
                        QuantidadeExecutada = procedimentoSolicitado.QuantidadeExecutada
                    }).ToList());
            }
            else
            {
                // Loaded once and matched in memory by Procedimento.Id; duplicate contracted rows
                // for a procedure produce duplicate view models, as in the method above.
                var listaProcedimentosContratado = _servicoContratadoProcedimento.Consulta(x => x.Contratado.Id == contratadoExecutanteId);

                foreach (var procedimentoSolicitado in listaProcedimentosSolicitados)
                {
                    procedimentosPermitidosViewModel.AddRange(listaProcedimentosContratado.Where(procedimentoContratado => procedimentoSolicitado.Procedimento.Id == procedimentoContratado.Procedimento.Id)
                        .Select(procedimentoContratado => new ProcedimentoPermitidoViewModel
                        {
                            GuiaSpSadt = procedimentoSolicitado.GuiaSpSadt,
                            ProcedimentoSolicitadoId = procedimentoSolicitado.Id,
                            Procedimento = procedimentoSolicitado.Procedimento,
                            NumeroGuiaOperadora = procedimentoSolicitado.GuiaSpSadt.NumeroGuiaOperadora,
                            QuantidadeSolicitada = procedimentoSolicitado.QuantidadeSolicitada,
                            QuantidadeAutorizada = procedimentoSolicitado.QuantidadeAutorizada,
                            QuantidadeExecutada = procedimentoSolicitado.QuantidadeExecutada
                        })
                        .ToList());
                }
            }

            return procedimentosPermitidosViewModel;
        }

        /// <summary>
        /// Same eligibility filter as ConsultaProcedimentosPermitidos, plus guide validity, with no
        /// provider check; returns the entities themselves.
        /// </summary>
        public List<ProcedimentoSolicitado> ConsultaProcedimentosAutorizados(long beneficiarioId, long convenioId)
        {
            // A null DataValidade counts as never expiring. Otherwise it is compared against the
            // current time, so a validity stored as midnight of a day stops matching once that day
            // begins.
            var procedimentosSolicitados = this.Consulta(x => x.GuiaSpSadt.Beneficiario.Id == beneficiarioId
                                                && x.GuiaSpSadt.ContratadoConvenioSolicitante.Convenio.Id == convenioId
                                                && x.StatusGlosa.Glosa == null
                                                && x.GuiaSpSadt.StatusGuia.Ativa
                                                && x.QuantidadeAutorizada > x.QuantidadeExecutada
                                                && (x.GuiaSpSadt.DataValidade == null
                                                    || x.GuiaSpSadt.DataValidade >= DateTime.Now));

            return procedimentosSolicitados;
        }

        /// <summary>
        /// Narrows the eligible procedures to one procedure code within one procedure-table code.
        /// Unlike the two-argument overload, this one does not check the guide's DataValidade.
        /// </summary>
        public List<ProcedimentoSolicitado> ConsultaProcedimentosAutorizados(long beneficiarioId, long convenioId, string procedimentoCodigo, int tabelaProcedimentoCodigo)
        {
            // Both codes must match exactly, so the same procedure code in a different table is
            // not returned.
            var procedimentosSolicitados = this.Consulta(x => x.GuiaSpSadt.Beneficiario.Id == beneficiarioId
                                                && x.GuiaSpSadt.ContratadoConvenioSolicitante.Convenio.Id == convenioId
                                                && x.StatusGlosa.Glosa == null
                                                && x.GuiaSpSadt.StatusGuia.Ativa
                                                && x.QuantidadeAutorizada > x.QuantidadeExecutada
                                                && x.Procedimento.Codigo == procedimentoCodigo
                                                && x.Procedimento.TabelaProcedimento.Codigo == tabelaProcedimentoCodigo
                                                );

            return procedimentosSolicitados;
        }


    }
}
