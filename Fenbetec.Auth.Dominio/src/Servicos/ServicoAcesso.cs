/*
 * Builds the figures for an administrative dashboard. These are access counts by login outcome and
 * by day, the six most-accessed applications, the latest users created, daily creation counts for
 * users, companies, profiles and contracts, and size and activity numbers for the PostgreSQL
 * database. Access counts use the base class's Count, and the other entities are counted through
 * the four injected services. Methods that open a session read inside a transaction; on an
 * exception they roll back, record the error in Mensagens with status 500 and return null. The
 * database helpers record the error and return 0 instead.
 */
using Fenbetec.Auth.Dominio.Entidades;
using Fenbetec.Auth.Dominio.ObjetosValor;
using Fenbetec.Auth.Dominio.ViewModels;
using Fenbetec.Dominio.Extensoes;
using Fenbetec.Dominio.Repositorios;
using Fenbetec.Dominio.Servicos;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net;

namespace Fenbetec.Auth.Dominio.Servicos
{
    public class ServicoAcesso : ServicoCrud<Acesso>
    {

        /// <summary>
        /// Each of these services is used only for its Count over its own entity, feeding the
        /// matching per-entity dashboard method.
        /// </summary>
        private readonly ServicoUsuario _servicoUsuario;
        private readonly ServicoEmpresa _servicoEmpresa;
        private readonly ServicoConsulta<Perfil> _servicoPerfil;
        private readonly ServicoContrato _servicoContrato;

        public ServicoAcesso(
            IRepositorioHelper repositorioHelper,
            ServicoUsuario servicoUsuario,
            ServicoConsulta<Perfil> servicoPerfil,
            ServicoContrato servicoContrato,
            ServicoEmpresa servicoEmpresa) : base(repositorioHelper)
        {

            _servicoUsuario = servicoUsuario;
            _servicoPerfil = servicoPerfil;
            _servicoContrato = servicoContrato;
            _servicoEmpresa = servicoEmpresa;

        }

        public DashBoardAcesso ConsultarInformacoesAcesso()
        {
            // Sucesso and Recusados split every access on whether LoginStatus is Logado, so their
            // sum is the total number of attempts. Hoje matches only the date part of DataAcesso
            // against today's local date. The period bounds keep the current time of day.
            var retorno = new DashBoardAcesso()
            {
                Sucesso = Count(x => x.LoginStatus == LoginStatus.Logado),
                Recusados = Count(x => x.LoginStatus != LoginStatus.Logado),
                Hoje = Count(x => x.DataAcesso.Date == DateTime.Now.Date),
                PeriodoFinal = DateTime.Now.AddDays(-1),
                PeriodoInicial = DateTime.Now.AddDays(-5),
                Aplicacoes = RetornaTopSeisAplicacoesAcessadas(),

            };
            // Set after the initializer because it reads two properties of the object being built.
            retorno.Tentativas = retorno.Recusados + retorno.Sucesso;
            // Uses the bounds stored on the result. For example, at 14:00 on day 10 the window
            // runs from day 5 14:00 to day 9 14:00, giving five entries for days 5 to 9.
            retorno.Periodo = RetornaAcessosGeraisPeriodo(retorno.PeriodoInicial, retorno.PeriodoFinal);
            return retorno;
        }
        private IList<DashboardPeriodo> RetornaAcessosGeraisPeriodo(DateTime periodoInicial, DateTime periodoFinal)
        {

            var retorno = new List<DashboardPeriodo>();
            // The upper bound is inclusive, and both bounds share a time of day, so the loop
            // yields one entry per calendar day. If the start is after the end, the list is empty.
            while (periodoInicial <= periodoFinal)
            {
                // A lambda captures the variable rather than its value. This copy keeps the
                // predicate bound to this iteration's day even though periodoInicial is reassigned
                // at the end of the loop.
                var inicial = periodoInicial;
                var item = new DashboardPeriodo()
                {
                    DataPeriodo = periodoInicial,
                    Quantidade = Count(x => x.DataAcesso.Date == inicial.Date)
                };
                retorno.Add(item);
                periodoInicial = periodoInicial.AddDays(1);
            }
            return retorno;
        }

        private IList<DashBoardAcessoAplicacao> RetornaTopSeisAplicacoesAcessadas()
        {
            using (var session = Repositorio.AbrirSessao())
            {
                var repositorioAcesso = session.GetRepositorio<Acesso>();
                var repositorioApp = session.GetRepositorio<AppDeploy>();

                try
                {

                    session.IniciaTransacao();

                    // Groups accesses by application Id, counts each group, sorts by count
                    // descending and keeps six. Each item holds only a stub AppDeploy carrying the
                    // Id.
                    var retorno = repositorioAcesso.Consulta()
                          .GroupBy(x => x.AppDeploy.Id)
                          .Select(x => new DashBoardAcessoAplicacao()
                          {
                              AppDeploy = new AppDeploy() { Id = x.Key },
                              Quantidade = x.Count()

                          })
                          .OrderByDescending(n => n.Quantidade)
                          .Take(6)
                          .ToList();
                    // Replaces each stub with the full AppDeploy, one lookup per item (at most
                    // six), inside the same transaction.
                    foreach (var item in retorno)
                        item.AppDeploy = repositorioApp.Retorna(item.AppDeploy.Id);

                    session.CommitaTransacao();

                    return retorno;

                }
                catch (Exception e)
                {
                    // On failure the caller receives null, so ConsultarInformacoesAcesso then
                    // reports Aplicacoes as null.
                    session.RollBackTransacao();
                    Mensagens.Add(e, HttpStatusCode.InternalServerError);
                    return null;
                }
            }
        }

        public IList<Usuario> ConsultarUltimosUsuariosCriados()
        {
            using (var session = Repositorio.AbrirSessao())
            {
                var repositorio = session.GetRepositorio<Usuario>();
                try
                {
                    session.IniciaTransacao();

                    // Newest first by CriadoEm, limited to six users.
                    var result = repositorio.Consulta()
                     .OrderByDescending(x => x.CriadoEm)
                     .Take(6).ToList();


                    session.CommitaTransacao();

                    return result;
                }
                catch (Exception e)
                {
                    session.RollBackTransacao();
                    Mensagens.Add(e, HttpStatusCode.InternalServerError);
                    return null;
                }
            }
        }


        public DashBoardUsuario ConsultarInformacoesUsuarios()
        {

            // Ontem compares against yesterday's local date, computed the same way as Hoje.
            var retorno = new DashBoardUsuario()
            {
                Hoje = _servicoUsuario.Count(x => x.CriadoEm.Value.Date == DateTime.Now.Date),
                Ontem = _servicoUsuario.Count(x => x.CriadoEm.Value.Date == DateTime.Now.AddDays(-1).Date),

            };

            // Same five-day window as the access dashboard, from five days ago to yesterday
            // inclusive, with one entry appended per day to retorno.Periodo.
            var inicial = DateTime.Now.AddDays(-5);
            var final = DateTime.Now.AddDays(-1);

            while (inicial <= final)
            {
                var item = new DashboardPeriodo()
                {
                    DataPeriodo = inicial,
                    Quantidade = _servicoUsuario.Count(x => x.CriadoEm.Value.Date == inicial.Date)
                };
                retorno.Periodo.Add(item);
                inicial = inicial.AddDays(1);
            }
            return retorno;
        }
        public DashBoardEmpresa ConsultarInformacoesEmpresas()
        {

            // Same Hoje, Ontem and five-day pattern as the user dashboard, counted over companies
            // through _servicoEmpresa.
            var retorno = new DashBoardEmpresa()
            {
                Hoje = _servicoEmpresa.Count(x => x.CriadoEm.Value.Date == DateTime.Now.Date),
                Ontem = _servicoEmpresa.Count(x => x.CriadoEm.Value.Date == DateTime.Now.AddDays(-1).Date),

            };

            var inicial = DateTime.Now.AddDays(-5);
            var final = DateTime.Now.AddDays(-1);

            while (inicial <= final)
            {
                var item = new DashboardPeriodo()
                {
                    DataPeriodo = inicial,
                    Quantidade = _servicoEmpresa.Count(x => x.CriadoEm.Value.Date == inicial.Date)
                };
                retorno.Periodo.Add(item);
                inicial = inicial.AddDays(1);
            }
            return retorno;
        }

        public DashBoardPerfil ConsultarInformacoesPerfis()
        {

            // Same pattern, counted over profiles through _servicoPerfil.
            var retorno = new DashBoardPerfil()
            {
                Hoje = _servicoPerfil.Count(x => x.CriadoEm.Value.Date == DateTime.Now.Date),
                Ontem = _servicoPerfil.Count(x => x.CriadoEm.Value.Date == DateTime.Now.AddDays(-1).Date),

            };

            var inicial = DateTime.Now.AddDays(-5);
            var final = DateTime.Now.AddDays(-1);

            while (inicial <= final)
            {
                var item = new DashboardPeriodo()
                {
                    DataPeriodo = inicial,
                    Quantidade = _servicoPerfil.Count(x => x.CriadoEm.Value.Date == inicial.Date)
                };
                retorno.Periodo.Add(item);
                inicial = inicial.AddDays(1);
            }
            return retorno;
        }
        public DashBoardContrato ConsultarInformacoesContratos()
        {

            // Same pattern, counted over contracts through _servicoContrato.
            var retorno = new DashBoardContrato()
            {
                Hoje = _servicoContrato.Count(x => x.CriadoEm.Value.Date == DateTime.Now.Date),
                Ontem = _servicoContrato.Count(x => x.CriadoEm.Value.Date == DateTime.Now.AddDays(-1).Date),
            };

            var inicial = DateTime.Now.AddDays(-5);
            var final = DateTime.Now.AddDays(-1);

            while (inicial <= final)
            {
                var item = new DashboardPeriodo()
                {
                    DataPeriodo = inicial,
                    Quantidade = _servicoContrato.Count(x => x.CriadoEm.Value.Date == inicial.Date)
                };
                retorno.Periodo.Add(item);
                inicial = inicial.AddDays(1);
            }
            return retorno;
        }


        public DashboardBancoDados ConsultarInformacoesBanco()
        {
            // Each helper catches its own exception and yields 0, so this object is always built.
            // A 0 may mean a failed query, with the cause in Mensagens.
            return new DashboardBancoDados()
            {
                TamanhoBancoDados = GetTamanhoBanco(),
                UsuariosConectados = GetQuantidadeUsuarios(),
                RequisicoesAtivas = GetRequisicoesAtivas()

            };
        }

        /// <summary>
        /// Counts server processes attached to the current database whose state is 'active' in
        /// pg_stat_activity. PostgreSQL's count returns bigint, which is why the scalar is cast to
        /// long.
        /// </summary>
        private long GetRequisicoesAtivas()
        {
            try
            {
                return (long)ExecutaFunctionScalar("SELECT count(pid) FROM pg_stat_activity where datname = current_database() and state = 'active';",
                       (object[])null);
            }
            catch (Exception e)
            {
                Mensagens.Add(e, HttpStatusCode.InternalServerError);
                return 0;
            }
        }
        /// <summary>
        /// pg_database_size returns the size of the current database in bytes as a bigint.
        /// </summary>
        private long GetTamanhoBanco()
        {
            try
            {
                return (long)ExecutaFunctionScalar("SELECT pg_database_size(current_database());",
                       (object[])null);
            }
            catch (Exception e)
            {
                Mensagens.Add(e, HttpStatusCode.InternalServerError);
                return 0;
            }
        }


        /// <summary>
        /// Sums numbackends from pg_stat_database for the current database, which is the number of
        /// connections to it. The sum of that integer column comes back as bigint, matching the
        /// cast to long.
        /// </summary>
        private long GetQuantidadeUsuarios()
        {
            try
            {
                return (long)ExecutaFunctionScalar(
                      "SELECT sum(numbackends)FROM pg_stat_database where datname = current_database();",
                       (object[])null);
            }
            catch (Exception e)
            {
                Mensagens.Add(e, HttpStatusCode.InternalServerError);
                return 0;

            }
        }

    }
}
