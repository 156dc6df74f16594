/*
 * Registers a client application's resource list against its stored AppDeploy record, found by app
 * token. RegistraApp optionally rotates the secret and base URL, then reconciles resources:
 * unknown ones are added, matching ones are reactivated and absent ones get a deactivation date.
 * It then saves the app and reconciles permissions for every profile of every contract tied to
 * that app. Valida rejects duplicate names. RetornaPermissao and RetornaProjetada are projected
 * reads, each in its own session.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fenbetec.Auth.Dominio.Entidades;
using Fenbetec.Dominio.Entidades;
using Fenbetec.Dominio.Extensoes;
using Fenbetec.Dominio.Repositorios;
using Fenbetec.Dominio.Servicos;
using Fenbetec.Dominio.ViewModels;

namespace Fenbetec.Auth.Dominio.Servicos
{
    public class ServicoAppDeploy : ServicoCrud<AppDeploy>
    {
        private readonly ServicoConsulta<Contrato> _servicoContrato;
        private readonly ServicoCrud<Permissao> _servicoPermissao;
        private readonly IGeraToken _geraToken;
        /// <summary>
        /// Collects resources that RegistraApp adds to an app. It is created once per service
        /// instance and is not cleared anywhere in this class, so it grows across calls.
        /// </summary>
        private readonly IList<Recurso> _recursosIncluidos;

        public ServicoAppDeploy(IRepositorioHelper repositorioHelper, ServicoConsulta<Contrato> servicoContrato, ServicoCrud<Permissao> servicoPermissao,
            IGeraToken geraToken)
            : base(repositorioHelper)
        {
            _servicoContrato = servicoContrato;
            _servicoPermissao = servicoPermissao;
            _geraToken = geraToken;
            _recursosIncluidos = new List<Recurso>();
        }

        public override bool Valida(AppDeploy entidade)
        {
            // Name uniqueness ignores the record itself by excluding its own Id, so re-saving an
            // unchanged app passes. A clash only adds a message keyed by the camelCase property
            // name, and the result still comes from base.Valida.
            if (Consulta(x => x.Nome == entidade.Nome && x.Id != entidade.Id).Count > 0)
            {
                Mensagens.Add(entidade.GetPropertyName(x => x.Nome).FromPascalToCamelCase(), "Aplicação já cadastrada!");
            }

            return base.Valida(entidade);
        }

        public AppDeploy RegistraApp(string appToken, IEnumerable<Recurso> recursosClient, bool renovarSecret = true, bool registrarRecursos = true, string urlBase = null)
        {
            // An unknown token returns null without adding any message.
            var app = Consulta(x => x.AppToken == appToken).FirstOrDefault();

            if (app == null)
                return null;

            // The secret is rotated when asked, or when the app has none yet. urlBase is applied
            // only inside this branch, so it has no effect when renovarSecret is false and a
            // secret already exists.
            if (renovarSecret || app.ApiSecret == null)
            {
                app.ApiSecret = _geraToken.GerarSecret();

                if(urlBase != null)
                    app.UrlBase = urlBase;

                // This first save persists the new secret even when resource registration is
                // skipped below.
                if (!Altera(app, "RegistraApp"))
                    return null;
            }

            if (!registrarRecursos)
                return app;

            foreach (var recursoClient in recursosClient)
            {
                // Resources are matched on the Nome and Acao pair: an app holding
                // ("Pedido","Post") treats a client ("Pedido","Get") as new. The `is var` pattern
                // only binds the lookup result, and the null check below chooses add or
                // reactivate.
                if (app.Recursos.FirstOrDefault(x => x.Nome == recursoClient.Nome && x.Acao == recursoClient.Acao) is var recursoApp)
                {
                    if (recursoApp == null)
                    {
                        app.AddRecurso(recursoClient);
                        _recursosIncluidos.Add(recursoClient);
                    }
                    else
                    {
                        // Reactivation clears the deactivation date of a resource the client sent
                        // again.
                        recursoApp.DataDesativacao = null;
                    }
                }
            }

            // This runs after the additions, so newly added resources match the client list and
            // stay active. recursosClient is enumerated again for each stored resource.
            foreach (var recurso in app.Recursos)
            {
                // Deactivation compares name and action, the same as the matching above.
                if (recursosClient.All(x => x.Nome != recurso.Nome || x.Acao != recurso.Acao))
                    recurso.DataDesativacao = DateTime.Now;
            }

            // A second save persists the added, reactivated and deactivated resources before the
            // permissions are reconciled.
            if (!Altera(app, "RegistraApp"))
                return null;

            var contratos = _servicoContrato.Consulta(x => x.AppDeploy.Id == app.Id);

            var permissoesAIncluir = new List<Permissao>();
            var permissoesAExcluir = new List<Permissao>();

            foreach (var contrato in contratos)
            {
                foreach (var perfil in contrato.Perfis)
                {
                    foreach (var recurso in app.Recursos)
                    {
                        // Runs one query per contract, profile and resource combination, each in
                        // its own session.
                        var permissao = RetornaPermissao(recurso.Id, perfil.Id);
                        // A missing permission is created only for an active resource, with the
                        // profile's PermissaoInicial. An existing permission is queued for removal
                        // only when its resource is deactivated. All other combinations are left
                        // as they are.
                        if (permissao == null)
                        {
                            if(recurso.DataDesativacao == null)
                                permissoesAIncluir.Add(new Permissao()
                                {
                                    Perfil = perfil,
                                    Recurso = recurso,
                                    Acesso = perfil.PermissaoInicial
                                });
                        }
                        else
                        {
                            if(recurso.DataDesativacao != null)
                                permissoesAExcluir.Add(permissao);
                        }
                    }
                }
            }

            // Both batches run even if the first fails. If either returns false, a message-key
            // exception is thrown after the app changes were already saved.
            var inclui = _servicoPermissao.SalvaSemLog(permissoesAIncluir);
            var exclui = _servicoPermissao.ExcluiSemLog(permissoesAExcluir);

            if (inclui && exclui)
                return app;

            throw new Exception("menu.mensagem.nao.foi.possivel.registrar.permissoes");
        }

        /// <summary>
        /// Returns a stub Permissao with only Id populated, or null when none exists, so callers
        /// can test existence but get no other field.
        /// </summary>
        public Permissao RetornaPermissao(long rescursoAppId, long perfilId)
        {
            using var sessao = Repositorio.AbrirSessao();
            var permissoes = sessao.GetRepositorioConsulta<Permissao>().Consulta()
                .Where(x => x.Recurso.Id == rescursoAppId && x.Perfil.Id == perfilId)
                .Select(x => new Permissao { Id = x.Id}).ToList();
            return permissoes.FirstOrDefault();
        }

        /// <summary>
        /// Reads a flat projection inside a short transaction. Collections such as Recursos are not
        /// filled, and the result is null for an unknown token.
        /// </summary>
        public AppDeploy RetornaProjetada(string appToken)
        {
            using var sessao = Repositorio.AbrirSessao();
            var repositorio = sessao.GetRepositorio<AppDeploy>();
            sessao.IniciaTransacao();
            var app = repositorio.Consulta().Where(x => x.AppToken == appToken).Select(x => new AppDeploy()
            {
                Id = x.Id,
                Nome = x.Nome,
                UltimaAlteracao = x.UltimaAlteracao,
                CriadoEm = x.CriadoEm,
                AppToken = x.AppToken,
                ApiSecret = x.ApiSecret,
                UrlBase = x.UrlBase,
                UrlLogo = x.UrlLogo
            }).FirstOrDefault();
            sessao.CommitaTransacao();
            return app;
        }
    }
}
