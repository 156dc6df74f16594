/*
 * Data shapes for a dashboard. A root object gathers blocks for access attempts, users, companies,
 * contracts and profiles, along with database figures and hardware entries. Most blocks pair
 * counts for Hoje and Ontem with a Periodo list of dated quantities. Each block's constructor
 * creates that Periodo list empty, so callers can append points without a null check.
 */
using Fenbetec.Auth.Dominio.Entidades;
using Fenbetec.Dominio.ViewModels;
using System;
using System.Collections.Generic;

namespace Fenbetec.Auth.Dominio.ViewModels
{
    public class DashboardViewModel
    {
        public DashBoardAcesso DashBoardAcesso { get; set; }
        /// <summary>
        /// UltimosUsuariosCriados has no initializer and stays null until assigned.
        /// </summary>
        public IList<Usuario> UltimosUsuariosCriados { get; set; }
        public DashBoardUsuario DashBoardUsuario { get; set; }
        public DashBoardEmpresa DashBoardEmpresa { get; set; }
        public DashBoardContrato DashBoardContrato { get; set; }
        public DashBoardPerfil DashBoardPerfil { get; set; }
        public DashboardBancoDados DashBoardBancoDados { get; set; }
        /// <summary>
        /// Hardware has no initializer and stays null until assigned.
        /// </summary>
        public IList<HardwareViewModel> Hardware { get; set; }
    }

    public class DashboardBancoDados
    {
        public long TamanhoBancoDados { get; set; }
        /// <summary>
        /// Status is computed on each read and never stored. It is true only when TamanhoBancoDados
        /// is positive, so a size of 0 gives false and a size of 1024 gives true.
        /// </summary>
        public bool Status => TamanhoBancoDados > 0;
        public long UsuariosConectados { get; set; }
        public long RequisicoesAtivas { get; set; }
    }

    /// <summary>
    /// Holds access counters, a dated Periodo series with its PeriodoInicial and PeriodoFinal
    /// bounds, and per-application totals.
    /// </summary>
    public class DashBoardAcesso
    {
        public DashBoardAcesso()
        {
            Periodo = new List<DashboardPeriodo>();
        }

        public long Tentativas { get; set; }
        public long Recusados { get; set; }
        public long Sucesso { get; set; }
        public long Hoje { get; set; }

        public DateTime PeriodoInicial { get; set; }
        public DateTime PeriodoFinal { get; set; }
        public IList<DashboardPeriodo> Periodo { get; set; }

        /// <summary>
        /// Unlike Periodo, Aplicacoes is not created by the constructor and stays null until
        /// assigned.
        /// </summary>
        public IList<DashBoardAcessoAplicacao> Aplicacoes { get; set; }
    }

    /// <summary>
    /// DashBoardEmpresa, DashBoardPerfil, DashBoardContrato and DashBoardUsuario share the same
    /// shape: Hoje, Ontem and a Periodo list that starts empty.
    /// </summary>
    public class DashBoardEmpresa
    {
        public DashBoardEmpresa()
        {
            Periodo = new List<DashboardPeriodo>();
        }
        public long Hoje { get; set; }
        public long Ontem { get; set; }

        public IList<DashboardPeriodo> Periodo { get; set; }
    }

    public class DashBoardPerfil
    {
        public DashBoardPerfil()
        {
            Periodo = new List<DashboardPeriodo>();
        }
        public long Hoje { get; set; }
        public long Ontem { get; set; }

        public IList<DashboardPeriodo> Periodo { get; set; }
    }

    public class DashBoardContrato
    {
        public DashBoardContrato()
        {
            Periodo = new List<DashboardPeriodo>();
        }
        public long Hoje { get; set; }
        public long Ontem { get; set; }

        public IList<DashboardPeriodo> Periodo { get; set; }
    }

    public class DashBoardUsuario
    {
        public DashBoardUsuario()
        {
            Periodo = new List<DashboardPeriodo>();
        }
        public long Hoje { get; set; }
        public long Ontem { get; set; }

        public IList<DashboardPeriodo> Periodo { get; set; }
    }

    /// <summary>
    /// One point in a series: a date and the count recorded for it.
    /// </summary>
    public class DashboardPeriodo
    {
        public DateTime DataPeriodo { get; set; }
        public long Quantidade { get; set; }
    }

    /// <summary>
    /// A count tied to one AppDeploy entity, used as an element of DashBoardAcesso.Aplicacoes.
    /// </summary>
    public class DashBoardAcessoAplicacao
    {
        public AppDeploy AppDeploy { get; set; }
        public long Quantidade { get; set; }
    }
}
