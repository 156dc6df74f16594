/*
 * Keeps the stored resources of an app in step with the resource list supplied at startup, then
 * keeps their permissions in step. It loads the current resources, adds the unknown ones,
 * reactivates the returning ones and stamps a deactivation date on the absent ones. New and
 * changed resources are saved in two separate transactions. It then reloads the resources and goes
 * through every profile of every contract of the app, creating or deleting permissions.
 * GetRecursos turns the stored resources back into settings entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Pelnerex.SharedKernel.Auth.Domain.Model.Entities;
using Pelnerex.SharedKernel.Auth.Domain.Validation;
using Pelnerex.SharedKernel.Domain.Model.Providers;
using Pelnerex.SharedKernel.Domain.Model.Settings;
using Pelnerex.SharedKernel.Domain.Repositories;
using Pelnerex.SharedKernel.Domain.Services;
using Pelnerex.SharedKernel.Domain.Model.Validation;

namespace Pelnerex.SharedKernel.Auth.Domain.Services
{
    public class ServiceRecursoAppAuth : ServiceCrud<RecursoAppAuth>
    {


        #region Properties

        /// <summary>
        /// Read only to list the contracts of the app when permissions are rebuilt.
        /// </summary>
        private readonly ServiceQuery<ContratoAuth> _serviceContratoAuth;
        private readonly ServicePermissaoAuth _servicePermissaoAuth;


        #endregion

        #region Constructors

        public ServiceRecursoAppAuth(IHelperRepository helperRepository, ValidatorRecursoAppAuth validator,
            AppSettings appSettings, ITokenProvider tokenProvider, ServiceQuery<ContratoAuth> serviceContratoAuth, ServicePermissaoAuth servicePermissaoAuth) : base(helperRepository, validator, appSettings, tokenProvider)
        {
            // Gives the validator a reference back to this service.
            validator.Service = this;
            _serviceContratoAuth = serviceContratoAuth;
            _servicePermissaoAuth = servicePermissaoAuth;
        }

        #endregion

        #region Methods

        public void AtualizarRecursosStartup(AppAuth appAuth, List<RecursoSettings> recursosAssembly)
        {
            try
            {
                // No filter on DataDesativacao, so deactivated rows are loaded too; this lets a
                // returning resource be reactivated instead of inserted a second time.
                var recursosAtuais = GetAll(x => x.AppAuth.Id == appAuth.Id).Result;
                var recursos = recursosAssembly.Select(x => new RecursoAppAuth()
                {
                    Nome = x.Nome,
                    Acao = x.Acao
                }).ToList();
                var recursosNovos = new List<RecursoAppAuth>();
                var recursosReativados = new List<RecursoAppAuth>();
                foreach (var recurso in recursos)
                {
                    // Resources are matched on the Nome and Acao pair, so the same Nome with a
                    // different Acao counts as a separate resource.
                    var recursoInclusao = recursosAtuais.FirstOrDefault(x => x.Nome == recurso.Nome && x.Acao == recurso.Acao);
                    if (recursoInclusao == null)
                    {
                        recurso.AppAuth = appAuth;
                        recursosNovos.Add(recurso);
                    }
                    else
                    {
                        // A matched resource that is already active needs no change and is left
                        // out of both lists.
                        if (recursoInclusao.DataDesativacao != null)
                        {
                            recursoInclusao.DataDesativacao = null;
                            recursosReativados.Add(recursoInclusao);
                        }
                    }
                }

                // Any stored resource absent from the settings is stamped with the current time.
                // This includes one already deactivated, whose date moves to now.
                foreach (var recurso in recursosAtuais)
                {
                    var recursoDesativado = recursos.Any(x => x.Nome == recurso.Nome && x.Acao == recurso.Acao);
                    if (!recursoDesativado)
                    {
                        recurso.DataDesativacao = DateTime.Now;
                        // This list also carries the deactivations, so one update pass saves both
                        // kinds of change.
                        recursosReativados.Add(recurso);
                    }
                }
                // Each call opens its own session and transaction, so a failure in the update does
                // not undo the inserts already committed.
                InsertRecurso(recursosNovos).Wait();
                UpdateRecursos(recursosReativados).Wait();

                #region Permissões

                // Reloaded so that the new resources have ids and the deactivation dates match
                // what was just saved.
                recursosAtuais = GetAll(x => x.AppAuth.Id == appAuth.Id).Result;
                var contratosAuth = _serviceContratoAuth.GetAll(x => x.AppAuth.Id == appAuth.Id).Result;
                var permissoesForSave = new List<PermissaoAuth>();
                var permissoesForDelete = new List<PermissaoAuth>();
                using (var session = HelperRepository.OpenSession(Connection))
                {
                    // The projection carries only the permission id and the ids of its resource
                    // and profile, which is all the matching below needs.
                    var permissoesAuth = session.GetRepository<PermissaoAuth>().Query.Where(permissaoAppAuth => permissaoAppAuth.RecursoAppAuth.AppAuth.Id == appAuth.Id).Select(permissaoAppAuth => new PermissaoAuth() { Id = permissaoAppAuth.Id, RecursoAppAuth = new RecursoAppAuth() { Id = permissaoAppAuth.RecursoAppAuth.Id }, PerfilAuth = new PerfilAuth() { Id = permissaoAppAuth.PerfilAuth.Id } }).ToList();
                    foreach (var contrato in contratosAuth)
                    {
                        foreach (var perfil in contrato.Perfis)
                        {
                            foreach (var recurso in recursosAtuais)
                            {
                                var permissao = permissoesAuth
                                    .Where(x => x.RecursoAppAuth.Id == recurso.Id && x.PerfilAuth.Id == perfil.Id)
                                    .FirstOrDefault();
                                // There are four cases: a missing permission on an active resource
                                // is created, and a missing one on a deactivated resource is
                                // skipped. An existing permission on a deactivated resource is
                                // deleted, and one on an active resource is kept. For example, 3
                                // profiles and 5 resources give 15 checks.
                                if (permissao == null)
                                {
                                    if (recurso.DataDesativacao == null)
                                    {
                                        // A new permission starts with the access level the
                                        // profile defines in PermissaoInicial.
                                        permissoesForSave.Add(new PermissaoAuth()
                                        {
                                            PerfilAuth = perfil,
                                            RecursoAppAuth = recurso,
                                            Acesso = perfil.PermissaoInicial
                                        });
                                    }
                                }
                                else
                                {
                                    if (recurso.DataDesativacao != null)
                                    {
                                        permissoesForDelete.Add(permissao);
                                    }

                                }
                            }
                        }
                    }

                    // Both batches are saved only after every combination has been checked.
                    _servicePermissaoAuth.Insert(permissoesForSave).Wait();
                    _servicePermissaoAuth.Delete(permissoesForDelete).Wait();
                }
                
                #endregion
            }
            catch (Exception e)
            {
                // A failure in either phase surfaces under this single validation key, carrying
                // the original message.
                throw new ValidatorException("validation.contratoAuth.atualizarRecursos.erro", e.Message);
            }
        }

        /// <summary>
        /// Stamps DataInclusao on each resource and inserts them all in one transaction; on any
        /// error the transaction is rolled back and the exception is rethrown.
        /// </summary>
        private async Task InsertRecurso(List<RecursoAppAuth> recursosNovos)
        {
            using (var session = this.HelperRepository.OpenSession(this.Connection))
            {
                var repo = session.GetRepository<RecursoAppAuth>();
                try
                {
                    session.StartTransaction();
                    foreach (var x in recursosNovos)
                    {
                        x.DataInclusao = DateTime.Now;
                        await repo.Insert(x);
                    }
                    session.CommitTransaction();
                }
                catch (Exception e)
                {
                    session.RollBackTransaction();
                    throw;
                }
            }

        }
        /// <summary>
        /// Stamps DataAlteracao on each resource and updates them all in one transaction, with the
        /// same rollback and rethrow on error.
        /// </summary>
        private async Task UpdateRecursos(IEnumerable<RecursoAppAuth> recursosNovos)
        {
            using (var session = this.HelperRepository.OpenSession(this.Connection))
            {
                var repo = session.GetRepository<RecursoAppAuth>();
                try
                {
                    session.StartTransaction();
                    foreach (var x in recursosNovos)
                    {
                        x.DataAlteracao = DateTime.Now;
                        await repo.Update(x);
                    }
                    session.CommitTransaction();
                }
                catch (Exception e)
                {
                    session.RollBackTransaction();
                    throw;
                }
            }


        }
        public async Task<List<RecursoSettings>> GetRecursos(long appAuthId)
        {
            // Deactivated resources are not filtered out, so they appear in the result as well.
            var recursos = await this.GetAll(x => x.AppAuth.Id == appAuthId);
            return recursos.Select(x => new RecursoSettings()
            {
                Nome = x.Nome,
                Acao = x.Acao
            }).ToList();
        }


        #endregion
    }
}
