/*
 * Manages permissions, each tying a resource (a name plus an optional action) to a profile with an
 * access flag. Writes run validation and stamp UltimaAlteracao, then save the permission and an
 * entity log in one transaction. Only after the commit is the app deploy of the profile's contract
 * refreshed. The read side answers whether a profile may use a resource action and whether a
 * contract's period has ended. It also folds permissions into one row per resource, with Ver,
 * Criar, Editar, Excluir and Auditar slots that can be saved back.
 */
using Fenbetec.Auth.Dominio.Entidades;
using Fenbetec.Auth.Dominio.ViewModels;
using Fenbetec.Dominio.Repositorios;
using Fenbetec.Dominio.Servicos;
using Fenbetec.Dominio.Extensoes;
using Fenbetec.Dominio.Entidades;
using System;
using System.Linq;
using System.Net;
using Fenbetec.Dominio.ObjetosValor;
using System.Collections.Generic;

namespace Fenbetec.Auth.Dominio.Servicos
{
    public class ServicoPermissao : ServicoCrud<Permissao>, IValidaPermissao
    {
        private readonly ServicoContrato _servicoContrato;
        private readonly ServicoRefresh _servicoRefresh;
        public ServicoPermissao(IRepositorioHelper repositorioHelper, ServicoContrato servicoContrato, ServicoRefresh servicoRefresh) : base(repositorioHelper) 
        {
            _servicoContrato = servicoContrato;
            _servicoRefresh = servicoRefresh;
        }

        public bool ValidaContrato(long contratoId)
        {
            Contrato contrato = _servicoContrato.Consulta(x => x.Id == contratoId).FirstOrDefault();

            // An id with no stored contract counts as valid, and so does a contract with no
            // period.
            if(contrato == null)
                return true;

            // A period that ends at or before the current local time counts as expired. For
            // example, an end of yesterday returns false and an end of tomorrow returns true.
            if(contrato.Periodo != null && contrato.Periodo.Fim <= DateTime.Now)
                return false;

            return true;
        }

        public override bool Valida(Permissao entidade)
        {
            // Only one permission may exist per resource and profile pair. The entity's own Id is
            // excluded so it can be saved again.
            if (Consulta(x => (x.Recurso.Id == entidade.Recurso.Id && x.Perfil.Id == entidade.Perfil.Id) && x.Id != entidade.Id).Count > 0)
                Mensagens.Add(new Exception("Permissao já cadastrada!"), (HttpStatusCode)422);

            return base.Valida(entidade);
        }

        public IEnumerable<Permissao> Consulta(long perfilId)
        {
            return Consulta(x => x.Perfil.Id == perfilId);
        }

        public bool ValidaPermissao(long perfilId, string recursoNome, string recursoAcao, string token = null)
        {
            // Name and action are compared without regard to case, via ToUpper, and a null action
            // on either side equals an empty one. So a resource whose Acao is null matches a
            // recursoAcao of "". The first match decides, and no match means no access.
            var permissao = Consulta(x => (x.Perfil.Id == perfilId && x.Recurso.Nome.ToUpper() == recursoNome.ToUpper() && (x.Recurso.Acao ?? string.Empty).ToUpper() == (recursoAcao ?? string.Empty).ToUpper())).FirstOrDefault();
            return permissao != null && permissao.Acesso;
        }

        public override bool Inclui(Permissao entidade, string loginUsuario)
        {
            if (!Validacoes(entidade))
                return false;

            // Set before the transaction opens, so a rolled-back save still leaves the new time on
            // the caller's object.
            entidade.UltimaAlteracao = DateTime.Now;

            using (IRepositorioSessao sessao = Repositorio.AbrirSessao())
            {
                IRepositorio<Permissao> repositorio = sessao.GetRepositorio<Permissao>();
                IRepositorio<LogEntidade> repositorioLog = sessao.GetRepositorio<LogEntidade>();
                try
                {
                    sessao.IniciaTransacao();
                    repositorio.Inclui(entidade);

                    // The log is built after the insert and is skipped when GeraLog gives null.
                    LogEntidade logEntidade = GeraLog(entidade, loginUsuario, TipoLog.Inclusao);
                    if (logEntidade != null)
                        repositorioLog.Inclui(logEntidade);

                    sessao.CommitaTransacao();
                }
                catch (Exception ex)
                {
                    // A failure in the insert, the log or the commit rolls back the transaction
                    // and is reported as a 500 in Mensagens.
                    sessao.RollBackTransacao();
                    Mensagens.Add(ex, HttpStatusCode.InternalServerError);
                    return false;
                }
                // The app refresh runs only once the save has committed, outside the try, so a failing
                // refresh neither rolls back nor reports as failed a save already made. It is for the
                // profile as stored: the caller may give it by its Id alone, with no contract loaded.
                _servicoRefresh.AtualizarApp(sessao.GetRepositorioConsulta<Perfil>().Retorna(entidade.Perfil.Id).Contrato.AppDeploy);
            }
            return true;
        }

        public override bool Altera(Permissao entidade, string loginUsuario)
        {
            if (!Validacoes(entidade))
                return false;

            entidade.UltimaAlteracao = DateTime.Now;

            using (IRepositorioSessao sessao = Repositorio.AbrirSessao())
            {
                IRepositorio<Permissao> repositorio = sessao.GetRepositorio<Permissao>();
                IRepositorio<LogEntidade> repositorioLog = sessao.GetRepositorio<LogEntidade>();
                try
                {
                    sessao.IniciaTransacao();

                    // Unlike Inclui, the log is made before the update is written.
                    LogEntidade logEntidade = GeraLog(entidade, loginUsuario, TipoLog.Alteracao);
                    if (logEntidade != null)
                        repositorioLog.Inclui(logEntidade);

                    repositorio.Altera(entidade);
                    sessao.CommitaTransacao();
                }
                catch (Exception ex)
                {
                    sessao.RollBackTransacao();
                    Mensagens.Add(ex, HttpStatusCode.InternalServerError);
                    return false;
                }
                // As in Inclui, the profile is reloaded from storage to reach its contract's app
                // deploy.
                _servicoRefresh.AtualizarApp(sessao.GetRepositorioConsulta<Perfil>().Retorna(entidade.Perfil.Id).Contrato.AppDeploy);
            }
            return true;
        }

        public override Permissao Merge(Permissao entidade, string loginUsuario)
        {
            if (!Validacoes(entidade))
                return null;

            entidade.UltimaAlteracao = DateTime.Now;

            using (IRepositorioSessao sessao = Repositorio.AbrirSessao())
            {
                IRepositorio<Permissao> repositorio = sessao.GetRepositorio<Permissao>();
                IRepositorio<LogEntidade> repositorioLog = sessao.GetRepositorio<LogEntidade>();
                try
                {
                    sessao.IniciaTransacao();

                    // The merged instance returned by the repository replaces the argument. That
                    // instance is the one logged, refreshed and returned.
                    entidade = repositorio.Merge(entidade);

                    LogEntidade logEntidade = GeraLog(entidade, loginUsuario, TipoLog.Alteracao);
                    if (logEntidade != null)
                        repositorioLog.Inclui(logEntidade);

                    sessao.CommitaTransacao();
                }
                catch (Exception ex)
                {
                    sessao.RollBackTransacao();
                    Mensagens.Add(ex, HttpStatusCode.InternalServerError);
                    return null;
                }
                // Reads the contract and app deploy from the merged graph, instead of reloading
                // the profile as the other writes do.
                _servicoRefresh.AtualizarApp(entidade.Perfil.Contrato.AppDeploy);
            }
            return entidade;
        }

        public override bool Salva(Permissao entidade, string loginUsuario)
        {
            if (!Validacoes(entidade))
                return false;

            entidade.UltimaAlteracao = DateTime.Now;

            EntidadeBase entidadeBase = entidade as EntidadeBase;
            using (IRepositorioSessao sessao = Repositorio.AbrirSessao())
            {
                IRepositorio<Permissao> repositorio = sessao.GetRepositorio<Permissao>();
                IRepositorio<LogEntidade> repositorioLog = sessao.GetRepositorio<LogEntidade>();
                try
                {
                    sessao.IniciaTransacao();

                    // Chosen from the incoming Id before Salva runs: Id 0 or below logs an
                    // inclusion and Id above 0 logs an alteration, so Id 7 gives Alteracao. When
                    // the cast to EntidadeBase gives null, an inclusion is logged.
                    TipoLog tipoLog = entidadeBase != null && entidadeBase.Id > 0 ? TipoLog.Alteracao : TipoLog.Inclusao;
                    repositorio.Salva(entidade);

                    LogEntidade logEntidade = GeraLog(entidade, loginUsuario, tipoLog);
                    if (logEntidade != null)
                        repositorioLog.Inclui(logEntidade);

                    sessao.CommitaTransacao();
                }
                catch (Exception ex)
                {
                    sessao.RollBackTransacao();
                    Mensagens.Add(ex, HttpStatusCode.InternalServerError);
                    return false;
                }
                _servicoRefresh.AtualizarApp(sessao.GetRepositorioConsulta<Perfil>().Retorna(entidade.Perfil.Id).Contrato.AppDeploy);
            }
            return true;
        }

        public IList<PermissaoResumidaViewModel> GetPermissoesResumidas(IList<Permissao> permissoes)
        {
            var permissaoResumidas = new List<PermissaoResumidaViewModel>();
            // Builds one row per resource name. The index gives each row a sequential Id starting
            // at 0, unrelated to stored Ids.
            var permissoesMod = permissoes.GroupBy(x => x.Recurso.Nome);
            int index = 0;

            foreach (var permGrid in permissoesMod)
            {
                // Each row starts with empty Permissao placeholders in Ver, Criar, Editar and
                // Excluir. Its Funcionalidade is the resource name with "Controller" removed, so
                // "UsuarioController" gives "Usuario".
                var permissaoResumida = new PermissaoResumidaViewModel
                {
                    Id = index++,
                    Ver = new Permissao(),
                    Criar = new Permissao(),
                    Editar = new Permissao(),
                    Excluir = new Permissao(),
                    Funcionalidade = permGrid.FirstOrDefault()?.Recurso?.Nome?.Replace("Controller", "")
                };

                foreach (var perm in permGrid)
                {
                    // Clears these references on the caller's own objects, so they stay cleared
                    // after the call returns.
                    perm.Recurso.AppDeploy = null;
                    perm.Perfil.Contrato = null;

                    // An empty action fills Ver, and the four named actions fill their own slots.
                    // A null or any other action matches no case and is dropped. A later
                    // permission with the same action overwrites an earlier one. Auditar has no
                    // placeholder, so it stays null unless an Auditar permission is present.
                    switch (perm.Recurso.Acao)
                    {
                        case "": permissaoResumida.Ver = perm; break;
                        case "Post": permissaoResumida.Criar = perm; break;
                        case "Put": permissaoResumida.Editar = perm; break;
                        case "Delete": permissaoResumida.Excluir = perm; break;
                        case "Auditar": permissaoResumida.Auditar = perm; break;
                    }
                }
                permissaoResumidas.Add(permissaoResumida);
            }

            return permissaoResumidas;
        }

        public bool SalvarPermissaoResumida(PermissaoResumidaViewModel permissaoResumida, string loginUsuario)
        {
            var permissoes = new List<Permissao>();

            // Slots whose permission has Id 0, such as the empty placeholders from
            // GetPermissoesResumidas, are left out, so only stored permissions are passed on. Only
            // these four slots are collected; Auditar is not among them.
            if (permissaoResumida.Ver.Id != 0)
                permissoes.Add(permissaoResumida.Ver);

            if (permissaoResumida.Editar.Id != 0)
                permissoes.Add(permissaoResumida.Editar);

            if (permissaoResumida.Criar.Id != 0)
                permissoes.Add(permissaoResumida.Criar);

            if (permissaoResumida.Excluir.Id != 0)
                permissoes.Add(permissaoResumida.Excluir);

            // Resolves to the Salva overload that takes the login and a list of permissions.
            return Salva(loginUsuario, permissoes);
        }
    }
}
