/*
 * Manages contracts that tie a company to a deployed app over a period. Valida rejects overlapping
 * periods for the same app and company. Creating a contract ensures an admin and a superuser
 * profile and seeds one permission per profile and app resource. Merge and Exclui persist the
 * change together with its audit log in one transaction and roll back on error, turning
 * foreign-key failures into user messages. After single inserts, merges and deletes,
 * ServicoRefresh.AtualizarApp is called for the contract's app.
 */
using Fenbetec.Auth.Dominio.Entidades;
using Fenbetec.Auth.Dominio.Util;
using Fenbetec.Dominio.Repositorios;
using Fenbetec.Dominio.Servicos;
using System.Linq;
using Fenbetec.Dominio.Entidades;
using Fenbetec.Dominio.Extensoes;
using Fenbetec.Dominio.ObjetosValor;
using Fenbetec.Dominio.ViewModels;
using System.Net;
using System;

namespace Fenbetec.Auth.Dominio.Servicos
{
    public class ServicoContrato : ServicoCrud<Contrato>
    {
        public ServicoConsulta<AppDeploy> ServicoAppDeploy { get; set; }
        public ServicoConsulta<Empresa> ServicoEmpresa { get; set; }
        public ServicoConsulta<Recurso> ServicoRecurso { get; set; }
        public ServicoCrud<Permissao> ServicoPermissao { get; set; }
        private ServicoRefresh _servicoRefresh;

        public ServicoContrato(IRepositorioHelper repositorioHelper, ServicoConsulta<AppDeploy> servicoAppDeploy, ServicoConsulta<Empresa> servicoEmpresa, ServicoConsulta<Recurso> servicoRecurso, ServicoCrud<Permissao> servicoPermissao, ServicoRefresh servicoRefresh)
            : base(repositorioHelper)
        {
            ServicoAppDeploy = servicoAppDeploy;
            ServicoEmpresa = servicoEmpresa;
            ServicoRecurso = servicoRecurso;
            ServicoPermissao = servicoPermissao;
            _servicoRefresh = servicoRefresh;
        }

        public override bool Valida(Contrato entidade)
        {
            // Flags overlap against contracts whose period intersects the new one; a missing end
            // date is treated as open-ended.
            if (Consulta(x => x.AppDeploy.Id == entidade.AppDeploy.Id && 
                x.Empresa.Id == entidade.Empresa.Id && (x.Periodo.Fim == null || x.Periodo.Fim > entidade.Periodo.Inicio) && 
                (entidade.Periodo.Fim == null || x.Periodo.Inicio < entidade.Periodo.Fim) &&
                x.Id != entidade.Id).Count > 0)
            {
                // The bounds are strict. An existing period of days 1 to 10 and a new one starting
                // on day 10 give 10 > 10 = false, so they don't overlap. A new one starting on day
                // 9 does overlap.
                Mensagens.Add(new Exception("Já existe um contrato cadastrado no período!"), (HttpStatusCode)422);
            }

            return base.Valida(entidade);
        }

        public override bool Inclui(Contrato entidade, string loginUsuario)
        {
            // When no profile was supplied, a default "Admin <app name>" profile is added, with
            // true as the second argument.
            if (!entidade.Perfis.Any())
            {
                entidade.AddPerfil("Admin " + entidade.AppDeploy.Nome, true);
            }
            // The superuser profile is added on every single insert, unlike Merge, which adds one
            // only when no profile has SuperUser set.
            entidade.AddPerfilSuperUser(entidade.AppDeploy);
            
            var incluiu = base.Inclui(entidade, loginUsuario);

            if (incluiu)
            {
                // Permissions are seeded only after a successful insert, one Inclui call per
                // resource and profile pair, with each return value ignored. An app with no
                // resources gets none.
                var recursos = ServicoRecurso.Consulta(x => x.AppDeploy.Id == entidade.AppDeploy.Id);

                if (recursos.Any())
                {
                    foreach (var recurso in recursos)
                    {
                        foreach (var perfil in entidade.Perfis)
                        {
                            var permissao = new Permissao()
                            {
                                Acesso = perfil.PermissaoInicial,
                                Perfil = perfil,
                                Recurso = recurso
                            };
                            ServicoPermissao.Inclui(permissao, loginUsuario);
                        }
                    }
                }
            }

            // The app refresh runs even when the insert failed.
            _servicoRefresh.AtualizarApp(entidade.AppDeploy);

            return incluiu;
        }

        /// <summary>
        /// The batch path only adds the default admin profile. It adds no superuser profile, seeds
        /// no permissions and triggers no refresh.
        /// </summary>
        public override bool Inclui(string loginUsuario, params Contrato[] entidades)
        {
            foreach (var entidade in entidades)
            {
                if (!entidade.Perfis.Any())
                {
                    entidade.AddPerfil("Admin " + entidade.AppDeploy.Nome, true);
                }
            }
            
            return base.Inclui(loginUsuario, entidades);
        }

        public override Contrato Merge(Contrato entidade, string loginUsuario)
        {
            // VincularColecoes' result is cast with `as`, so a null or non-Contrato result is
            // reported as NotFound.
            entidade = entidade.VincularColecoes() as Contrato;

            if (entidade == null)
            {
                Mensagens.Add(new Exception("menu.mensagem.registro.nao.encontrado"), HttpStatusCode.NotFound);
                return null;
            }

            // A missing stored record returns null before validation, and this method adds no
            // message of its own for it.
            if (Retorna(entidade.Id) == null)
                return null;

            
            if (!Validacoes(entidade))
                return null;

            entidade.UltimaAlteracao = DateTime.Now;

            // Guarantees that at least one superuser profile survives an edit that removed it.
            if (!entidade.Perfis.Any(x=> x.SuperUser))
            {
                entidade.AddPerfilSuperUser(entidade.AppDeploy);
            }


            using (var sessao = Repositorio.AbrirSessao())
            {
                var repositorio = sessao.GetRepositorio<Contrato>();
                var repositorioLog = sessao.GetRepositorio<LogEntidade>();
                try
                {
                    sessao.IniciaTransacao();

                    // The merge and the audit log commit or roll back together. The refresh
                    // happens only after the commit succeeds.
                    entidade = repositorio.Merge(entidade);

                    var log = GeraLog(entidade, loginUsuario, TipoLog.Alteracao);
                    if (log != null)
                        repositorioLog.Inclui(log);

                    sessao.CommitaTransacao();

                    _servicoRefresh.AtualizarApp(entidade.AppDeploy);
                }
                catch (Exception ex)
                {
                    sessao.RollBackTransacao();
                    // A foreign-key error naming a profile means a removed profile is still
                    // referenced and is reported as such; otherwise the underlying error is reported.
                    var erro = ex.InnerException ?? ex;
                    Mensagens.Add(erro.Message.ToUpper().Contains("FK") && erro.Message.ToUpper().Contains("PERFIL") ? 
                        new Exception("Atenção! O perfil removido está sendo utilizado e não pode ser excluído!") : erro,
                        (HttpStatusCode)422);
                    return null;
                }
            }

            return entidade;
        }

        public override Contrato Exclui(long id, string loginUsuario)
        {
            // Clears earlier messages so the caller sees only this deletion's outcome.
            Mensagens.Clear();

            using (var sessao = Repositorio.AbrirSessao())
            {
                var repositorio = sessao.GetRepositorio<Contrato>();
                var repositorioPermissao = sessao.GetRepositorio<Permissao>();
                var repositorioLog = sessao.GetRepositorio<LogEntidade>();
                try
                {
                    sessao.IniciaTransacao();

                    var contrato = repositorio.Retorna(id);
                    if (contrato == null)
                    {
                        Mensagens.Add(new Exception("Registro não existe!"), (HttpStatusCode)422);
                        // The transaction is committed even though nothing changed, and the
                        // not-found message is returned with null.
                        sessao.CommitaTransacao();
                        return null;
                    }

                    // Each profile's permissions are deleted before the contract, inside the same
                    // transaction, so these rows are removed before the contract itself.
                    foreach (var perfil in contrato.Perfis)
                    {
                      var permissoes = repositorioPermissao.Consulta(x => x.Perfil.Id == perfil.Id);
                      foreach (var item in permissoes)
                      {
                          repositorioPermissao.Exclui(item);
                      }
                    }

                    var log = GeraLog(contrato, loginUsuario, TipoLog.Exclusao);
                    if (log != null)
                        repositorioLog.Inclui(log);

                    repositorio.Exclui(contrato);
                    sessao.CommitaTransacao();

                    // The refresh runs only after a successful commit.
                    _servicoRefresh.AtualizarApp(contrato.AppDeploy);

                    return contrato;
                }
                catch (Exception ex)
                {
                    sessao.RollBackTransacao();
                    var erro = ex.InnerException ?? ex;
                    // Any message containing "FK" is reported as "record in use". Other errors
                    // pass through with status 422.
                    Mensagens.Add(erro.Message.ToUpper().Contains("FK") ? new Exception("Atenção! Esse Registro está sendo utilizado e não pode ser excluído!") : erro, (HttpStatusCode)422);
                    return null;
                }
            }
        }
    }
}
