/*
 * Manages the rows that grant or deny a profile access to an application resource action, built on
 * the generic CRUD service base. Reads turn a profile's rows into a dictionary keyed by resource
 * name, with one flags object per resource, either for a given profile or for the profile linked
 * to the current token. Single checks look up one row by profile, controller name and action.
 * Batch insert and delete each run inside one transaction on their own session. Seeding a
 * contract's profiles gathers new rows from a default contract or from the app's active resources,
 * then hands them to the batch insert.
 */
using Pelnerex.SharedKernel.Auth.Domain.Model.Dtos;
using Pelnerex.SharedKernel.Auth.Domain.Model.Entities;
using Pelnerex.SharedKernel.Auth.Domain.Validation;
using Pelnerex.SharedKernel.Domain.Model.Providers;
using Pelnerex.SharedKernel.Domain.Repositories;
using Pelnerex.SharedKernel.Domain.Services;
using Pelnerex.SharedKernel.Domain.Model.Settings;
using System;
using System.Collections.Generic;
using System.Linq;
using Pelnerex.SharedKernel.Domain.Model.Extensions;
using System.Threading.Tasks;
using System.Linq.Expressions;

namespace Pelnerex.SharedKernel.Auth.Domain.Services
{
    public class ServicePermissaoAuth : ServiceCrud<PermissaoAuth>
    {
        /// <summary>
        /// Looked up by the token's user-profile id to find which profile the parameterless
        /// GetPermissoes should read.
        /// </summary>
        private readonly ServiceQuery<UsuarioPerfilAuth> _serviceUsuarioPerfilAuth;
        /// <summary>
        /// Used only to find another contract of the same app marked as the app's default, whose
        /// profiles serve as templates when seeding.
        /// </summary>
        private readonly ServiceQuery<ContratoAuth> _serviceContratoAuth;

        public ServicePermissaoAuth(IHelperRepository helperRepository, ValidatorPermissaoAuth validator, AppSettings appSettings, ITokenProvider tokenProvider, ServiceQuery<UsuarioPerfilAuth> serviceUsuarioPerfilAuth, ServiceQuery<ContratoAuth> serviceContratoAuth)   : base(helperRepository, validator, appSettings, tokenProvider)
        {
            // Gives the validator a back-reference to this service, set in the constructor so it
            // is in place before any CRUD call reaches the validator.
            validator.Service = this;

            _serviceUsuarioPerfilAuth = serviceUsuarioPerfilAuth;
            _serviceContratoAuth = serviceContratoAuth;
        }

        public async Task<Dictionary<string, Permissionamento>> GetPermissoes(long perfilAuthId)
        {
            //constroi em disctionary, esse dictionary será usado em todo site pelo menu e
            //validações de acesso a url/action

            //Primeiro pega as permissões que o usuário tem acesso e guarda em uma lista
            //É feito uma query porque pode ser que só tem view e não tem alter e etc, entao ao ter a
            //permissão agrupamos e determinamo que se um tiver acesso é true
            IList<PermissaoAuth> permissoes;

            using (var session = HelperRepository.OpenSession(Connection))
            {
                // The projection loads only the resource id, name and action plus the access flag,
                // which is all the grouping below reads; other properties of the returned entities
                // stay unset.
                var queryable = session.GetQueryRepository<PermissaoAuth>().Query
                    .Where(x => x.PerfilAuth.Id == perfilAuthId)
                    .Select(x => new PermissaoAuth()
                    {
                        RecursoAppAuth = new RecursoAppAuth() { Id = x.RecursoAppAuth.Id, Nome = x.RecursoAppAuth.Nome, Acao = x.RecursoAppAuth.Acao },
                        Acesso = x.Acesso
                    });

                permissoes = await session.GetQueryRepository<PermissaoAuth>().List(queryable);
            }

            // Rows are grouped by resource name, so each name becomes one dictionary entry whose
            // flags combine all of that resource's actions.
            var grupos = permissoes.GroupBy(x => x.RecursoAppAuth.Nome);

            Dictionary<string, Permissionamento> permissaos = new Dictionary<string, Permissionamento>();

            foreach (var grupo in grupos)
            {
                Permissionamento permissao = new Permissionamento();

                foreach (var item in grupo)
                {
                    // Denied rows are skipped, so a flag ends up true if at least one granted row
                    // maps to it; a resource whose rows are all denied still gets an entry, just
                    // with no flag set here. Example: Get granted, Put denied and a granted action
                    // Exportar give View set, Update untouched and Exportar listed in Extra.
                    if (item.Acesso)
                    {
                        switch (item.RecursoAppAuth.Acao)
                        {
                            // An empty action and Menu both mean the resource may be shown in the
                            // menu.
                            case "":
                                permissao.Show = true;
                                break;

                            case "Menu":
                                permissao.Show = true; 
                                break;

                            case "Get":
                                permissao.View = true;
                                break;

                            case "Put":
                                permissao.Update = true;
                                break;

                            case "Post":
                                permissao.Create = true;
                                break;

                            case "Delete":
                                permissao.Delete = true;
                                break;

                            case "Auditar":
                                permissao.Auditar = true;
                                break;

                            // Any action not named above is kept as a name and action pair in
                            // Extra rather than as a flag.
                            default:
                                permissao.Extra.Add(new RecursoAppAuth() { Nome = item.RecursoAppAuth.Nome, Acao = item.RecursoAppAuth.Acao });
                                break;
                        }
                    }
                }

                // Keys are the resource names passed through ToCamelCase, which is the form
                // callers must use to look an entry up.
                permissaos.Add(grupo.Key.ToCamelCase(), permissao);
            }

            return permissaos;
        }

        public async Task<Dictionary<string, Permissionamento>> GetPermissoes()
        {
            // não usa perfil de usuario, mas sim o do token
            var usuarioPerfil = await _serviceUsuarioPerfilAuth.Get(Token.UsuarioPerfilAuthId);
            // Loads the user-profile link by the token's id, then delegates to the overload with
            // that link's profile id.
            return await GetPermissoes(usuarioPerfil.PerfilAuth.Id);
        }

        public async Task Insert(List<PermissaoAuth> permissoes)
        {
            using (var session = HelperRepository.OpenSession(Connection))
            {
                var repositoryBase = session.GetRepository<PermissaoAuth>();

                try
                {
                    // All inserts share one transaction: if any insert throws, the rollback
                    // discards the earlier ones too and the exception is rethrown to the caller.
                    // An empty list opens and commits a transaction with no writes.
                    session.StartTransaction();

                    foreach (var permissao in permissoes)
                    {
                        // Each row's inclusion date is stamped here with local time, overwriting
                        // whatever the caller set.
                        permissao.DataInclusao = DateTime.Now;
                        await repositoryBase.Insert(permissao);
                    }
                    session.CommitTransaction();
                }
                catch (Exception ex)
                {
                    session.RollBackTransaction();
                    throw ex;
                }
            }
        }

        public async Task Delete(List<PermissaoAuth> permissoes)
        {
            using (var session = HelperRepository.OpenSession(Connection))
            {
                var repositoryBase = session.GetRepository<PermissaoAuth>();

                try
                {
                    // Same all-or-nothing pattern as Insert: a failing delete rolls back the
                    // deletes already made in this call.
                    session.StartTransaction();

                    foreach (var permissao in permissoes)
                        await repositoryBase.Delete(permissao);

                    session.CommitTransaction();
                }
                catch (Exception ex)
                {
                    session.RollBackTransaction();
                    throw ex;
                }
            }
        }

        public async Task AlterarPermissao(long permissaoAuthId)
        {
            // Flips the stored access flag and writes the whole entity back through the base
            // Update, so granting and revoking use the same call.
            var permissaoAuth = await Get(permissaoAuthId);
            permissaoAuth.Acesso = !permissaoAuth.Acesso;
            await Update(permissaoAuth);
        }

        public async Task<bool> TemAcesso(UsuarioPerfilAuth usuarioPerfilAuth, string recursoNome, string recursoAcao)
        {
            // Resource names are stored with the Controller suffix while callers pass the bare
            // name, e.g. Cliente with action Get matches the row whose resource is
            // ClienteController and whose action is Get.
            var permissao = await Get(x => x.PerfilAuth.Id == usuarioPerfilAuth.PerfilAuth.Id 
                && x.RecursoAppAuth.Nome == recursoNome + "Controller"
                && x.RecursoAppAuth.Acao == recursoAcao);

            // A missing row counts as denied, so resources with no permission row for the profile
            // are inaccessible.
            if (permissao == null) return false;

            return permissao.Acesso;
        }

        public async Task AtualizarPermissoesContrato(ContratoAuth contratoAuth)
        {
            List<PerfilAuth> perfisSemPermissao = new List<PerfilAuth>();

            // One query per profile checks whether it already owns any permission row; only
            // profiles with none are seeded, so profiles that already have rows are never touched.
            foreach (var perfilAuth in contratoAuth.Perfis)
            {
                if ((await this.Get(x => x.PerfilAuth.Id == perfilAuth.Id)) == null)
                    perfisSemPermissao.Add(perfilAuth);
            }

            if (perfisSemPermissao.Count == 0)
                return;

            //adicionar mais uma tratativa, carregar as permissoes do contrato padrão.
            //diminuin a necessida de ter o que tem no banco
            List<PermissaoAuth> permissoes = new List<PermissaoAuth>();


            // The default contract must belong to the same app, carry the default flag and not be
            // this contract itself, so a default contract never copies from itself.
            var contratoDefaultApp = await _serviceContratoAuth.Get(x => x.AppAuth.Id == contratoAuth.AppAuth.Id && x.ContratoDefaultApp && x.Id != contratoAuth.Id);

            if (contratoDefaultApp != null)
            {
                // Walks backwards because profiles that got copied permissions are removed from
                // perfisSemPermissao inside the loop; a forward index would skip the element after each
                // removal.
                for (int i = perfisSemPermissao.Count - 1; i >= 0; i--)
                {
                    var perfilAuth = perfisSemPermissao[i];

                    using (var session = HelperRepository.OpenSession(Connection))
                    {
                        // Template rows come from the default contract's profile with the same
                        // name, limited to resources that are not deactivated; only the resource
                        // id and access flag are loaded, because that is all the copy needs.
                        var queryable = session.GetQueryRepository<PermissaoAuth>().Query
                            .Where(x => x.PerfilAuth.ContratoAuth.Id == contratoDefaultApp.Id
                                && x.RecursoAppAuth.DataDesativacao == null
                                && x.PerfilAuth.Nome == perfilAuth.Nome)
                            .Select(x => new PermissaoAuth()
                            {
                                Acesso = x.Acesso,
                                RecursoAppAuth = new RecursoAppAuth() { Id = x.RecursoAppAuth.Id }
                            });

                        var permissoesList = await session.GetQueryRepository<PermissaoAuth>().List(queryable);

                        // Only a profile that found template rows is removed from the pending
                        // list; one with no matching name stays and falls through to the fresh
                        // seeding below.
                        if(permissoesList.Count > 0)
                        {
                            var permissoesNovas = permissoesList.Select(x => new PermissaoAuth()
                            {
                                PerfilAuth = perfilAuth,
                                Acesso = x.Acesso,
                                RecursoAppAuth = x.RecursoAppAuth
                            });

                            permissoes.AddRange(permissoesNovas);

                            perfisSemPermissao.Remove(perfilAuth);
                        }
                    }
                }
            }

            //quando nnao tiver contrato default apps, portanto, criar tudo novo
            if(perfisSemPermissao.Count > 0)
            {
                using (var session = HelperRepository.OpenSession(Connection))
                {
                    // Fresh seeding loads every active resource of the contract's app once, then
                    // gives each remaining profile one row per resource, with access taken from
                    // that profile's PermissaoInicial. Example: two remaining profiles and 25
                    // active resources produce 50 rows.
                    var queryable = session.GetQueryRepository<RecursoAppAuth>().Query
                        .Where(x => x.AppAuth.Id == contratoAuth.AppAuth.Id
                            && x.DataDesativacao == null)
                        .Select(x => new RecursoAppAuth() { Id = x.Id });

                    var recursos = await session.GetQueryRepository<RecursoAppAuth>().List(queryable);

                    foreach (var perfilAuth in perfisSemPermissao)
                    {
                        var novasPermissoes = recursos.Select(recursoAppAuth => new PermissaoAuth()
                        {
                            PerfilAuth = perfilAuth,
                            Acesso = perfilAuth.PermissaoInicial,
                            RecursoAppAuth = recursoAppAuth
                        });

                        permissoes.AddRange(novasPermissoes);
                    }
                }
            }

            // Copied and fresh rows go into a single batch insert, so seeding either succeeds for
            // all profiles or leaves none of them with new rows.
            await Insert(permissoes);
        }

    }
}
