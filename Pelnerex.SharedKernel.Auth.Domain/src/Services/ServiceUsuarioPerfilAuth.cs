/*
 * Manages user-profile links through the generic CRUD base and adds profile lookups and token
 * switching on top. Every insert, update or delete first runs the base operation and then asks the
 * contract service to recount the plan's users for the contract in the current token.
 * GetUsuarioPerfisApp returns a user's profiles in one app whose contract has no end date or has
 * not yet ended. GetCurrentPerfil and NewToken both build on that lookup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Pelnerex.SharedKernel.Auth.Domain.Model.Dtos;
using Pelnerex.SharedKernel.Auth.Domain.Model.Entities;
using Pelnerex.SharedKernel.Auth.Domain.Validation;
using Pelnerex.SharedKernel.Domain.Model.Dtos;
using Pelnerex.SharedKernel.Domain.Model.Providers;
using Pelnerex.SharedKernel.Domain.Model.Settings;
using Pelnerex.SharedKernel.Domain.Model.Validation;
using Pelnerex.SharedKernel.Domain.Repositories;
using Pelnerex.SharedKernel.Domain.Services;

namespace Pelnerex.SharedKernel.Auth.Domain.Services
{

    public class ServiceUsuarioPerfilAuth : ServiceCrud<UsuarioPerfilAuth>
    {
        private readonly ServiceContratoAuth _serviceContratoAuth;
        public ServiceUsuarioPerfilAuth(IHelperRepository helperRepository, ValidatorUsuarioPerfilAuth validator, AppSettings appSettings, ITokenProvider tokenProvider, ServiceContratoAuth serviceContratoAuth)
            : base(helperRepository, validator, appSettings, tokenProvider)
        {

            _serviceContratoAuth = serviceContratoAuth;
            // Gives the validator a reference back to this service instance.
            validator.Service = this;
        }

        public override async System.Threading.Tasks.Task Insert(UsuarioPerfilAuth entity)
        {
            await base.Insert(entity);
            // The recount uses the contract from the caller's token, not one read from the saved
            // entity, and runs only after the base insert finishes.
            _serviceContratoAuth.AtualizarQuantidadeUsuariosPlano(Token.ContratoAuthId);
        }

        public override async System.Threading.Tasks.Task Update(UsuarioPerfilAuth entity)
        {
            await base.Update(entity);
            _serviceContratoAuth.AtualizarQuantidadeUsuariosPlano(Token.ContratoAuthId);
        }

        public override async System.Threading.Tasks.Task Delete(long id)
        {
            await base.Delete(id);
            _serviceContratoAuth.AtualizarQuantidadeUsuariosPlano(Token.ContratoAuthId);
        }

        public override async System.Threading.Tasks.Task Delete(List<long> listId)
        {
            await base.Delete(listId);
            _serviceContratoAuth.AtualizarQuantidadeUsuariosPlano(Token.ContratoAuthId);
        }

        public async Task<CurrentPerfil> GetCurrentPerfil(long usuarioPerfilAuthId)
        {
            var usuarioPerfilAuth = await Get(usuarioPerfilAuthId);
            // The profile list is scoped to the same user and to the app of this profile's
            // contract.
            var usuarioPerfis = await GetUsuarioPerfisApp(usuarioPerfilAuth.UsuarioAuth.Id, usuarioPerfilAuth.PerfilAuth.ContratoAuth.AppAuth.Id);
            return new CurrentPerfil(usuarioPerfilAuth.UsuarioAuth, usuarioPerfis, usuarioPerfilAuth.Id);
        }

        public async Task<IList<UsuarioPerfilAuth>> GetUsuarioPerfisApp(long usuarioAuthId, long appId)
        {

            // A null end date counts as open-ended, and an end equal to or after the local current
            // time still counts as active.
            var query = await GetAll(x => x.UsuarioAuth.Id == usuarioAuthId && x.PerfilAuth.ContratoAuth.AppAuth.Id == appId && (x.PerfilAuth.ContratoAuth.Periodo.Fim == null || x.PerfilAuth.ContratoAuth.Periodo.Fim >= DateTime.Now));

            return query;
        }

        public async Task<Token> NewToken(long usuarioPerfilIdNew)
        {
            var usuarioPerfilAuthCurrent = await Get(Token.UsuarioPerfilAuthId);
            var usuarioPerfilAuthNew = await Get(usuarioPerfilIdNew);

            if (usuarioPerfilAuthNew == null)
            {
                throw new ValidatorException("usuarioPerfilAuth.naoEncontrado", usuarioPerfilIdNew);
            }
            var usuarioPerfisNew = await GetUsuarioPerfisApp(usuarioPerfilAuthNew.UsuarioAuth.Id, usuarioPerfilAuthNew.PerfilAuth.ContratoAuth.AppAuth.Id);

            // The switch is refused if the target profile belongs to another user or app, or is
            // missing from the active list, such as when its contract has ended.
            if (usuarioPerfilAuthCurrent.UsuarioAuth.Id != usuarioPerfilAuthNew.UsuarioAuth.Id || usuarioPerfilAuthCurrent.PerfilAuth.ContratoAuth.AppAuth.Id != usuarioPerfilAuthNew.PerfilAuth.ContratoAuth.AppAuth.Id || usuarioPerfisNew.All(x => x.Id != usuarioPerfilIdNew))
            {
                throw new ValidatorException("usuarioPerfilAuth.invalido", usuarioPerfilIdNew);
            }
            // The new token comes from the target profile, which is passed 43200.
            return usuarioPerfilAuthNew.GetNewToken(43200);


        }




    }
}
