/*
 * Validates clinic user entities on insert and update. It checks login and password as a pair when
 * the runtime type is named "Profissional", and requires a login from every other type. It then
 * attaches the auth profile that matches the runtime type name, taken from the contract in the
 * current token. On insert, the base validations run first; on update, they run last. Insert can
 * add a missing profile to the contract, save the contract and reload it. The three service
 * properties must be set before any validation runs.
 */
using System.Linq;
using System.Threading.Tasks;

using Pelnerex.Clinic.Domain.Model.Entities;
using Pelnerex.Clinic.Domain.Model.Helpers;
using Pelnerex.Clinic.Domain.Services;
using Pelnerex.SharedKernel.Auth.Domain.Services;
using Pelnerex.SharedKernel.Domain.Model.Dtos;
using Pelnerex.SharedKernel.Domain.Validation;

namespace Pelnerex.Clinic.Domain.Validation;

public class ValidatorUsuarioClinic<T> : Validator<T> where T : UsuarioClinic, new()
{
    public ServiceUsuarioClinic<T> Service { get; set; }

    public ServiceContratoAuth ServiceContratoAuth { get; set; }

    public ServiceUsuarioAuth ServiceUsuarioAuth { get; set; }

    protected override async Task InsertValidations(ValidatorResult result, T entity)
    {
        await base.InsertValidations(result, entity);

        // A "Profissional" may be saved with neither login nor password; other types always need a
        // login.
        if (entity.GetType().Name == "Profissional")
        {
            if (entity.TemLogin && !entity.TemSenha)
            {
                // A login without a password passes only if no clinic user already has that login
                // and the auth user with that login is the one already linked through UsuarioId.
                if (await Service.Get(x => x.Login == entity.Login) != null)
                {
                    result.AddError("validation.usuarioClinic.existente");
                }
                else
                {
                    var usuarioAuth = await ServiceUsuarioAuth.Get(x => x.Login == entity.Login);

                    if (!(usuarioAuth != null && entity.UsuarioId == usuarioAuth.Id))
                    {
                        result.AddError("validation.usuarioClinic.senha.vazio");
                    }
                }
            }

            if (!entity.TemLogin && entity.TemSenha)
            {
                result.AddError("Login é obrigatório!", entity.Login, entity.Login);
            }
        }
        else
        {
            if (!entity.TemLogin)
            {
                result.AddError("Login é obrigatório!", entity.Login, "Login");
            }

            // The password is demanded only while no auth user is linked (UsuarioId 0).
            if (!entity.TemSenha && entity.UsuarioId == 0L)
            {
                result.AddError("Senha é obrigatória!");
            }
        }


        //Auth
        var contratoAuth = await ServiceContratoAuth.Get(Service.Token.ContratoAuthId);

        // A missing contract records an error but does not stop the method, so perfilAuth stays
        // null and is assigned as null.
        if (contratoAuth == null)
        {
            result.AddError("validation.contratoAuth.unknown", Service.Token.ContratoAuthId.ToString(), "Contrato");
        }

        var entityName = entity.GetType().Name;

        var perfilAuth = contratoAuth?.Perfis.FirstOrDefault(x => x.Nome == entityName);

        // If the contract has no profile named after the runtime type, one is added and the
        // contract is saved and reloaded, so the profile assigned comes from the stored contract.
        if (perfilAuth.IsNullOrDefault() && contratoAuth != null)
        {
            contratoAuth?.AddPerfil(entityName, true, false);

            await ServiceContratoAuth.Update(contratoAuth);

            contratoAuth = await ServiceContratoAuth.Get(contratoAuth.Id);

            perfilAuth = contratoAuth.Perfis.FirstOrDefault(x => x.Nome == entityName);
        }

        // Assigned even when errors were recorded above.
        entity.PerfilAuth = perfilAuth;
    }

    protected override async Task UpdateValidations(ValidatorResult result, T entity)
    {
        // Only a Profissional with no linked user needs login and password together; in every
        // other case only the login is checked.
        if (entity.GetType().Name == "Profissional" && entity.UsuarioId.IsNullOrDefault())
        {
            if (entity.TemLogin && !entity.TemSenha)
            {
                result.AddError("Senha é obrigatória!");
            }

            if (!entity.TemLogin && entity.TemSenha)
            {
                result.AddError("Login é obrigatório!");
            }
        }
        else
        {
            if (!entity.TemLogin)
            {
                result.AddError("Login é obrigatório!");
            }
        }

        // A new login gets the contract's profile named after the runtime type, as on insert.
        if (entity.UsuarioId.IsNullOrDefault() && entity.TemLogin)
            entity.PerfilAuth = (await ServiceContratoAuth.Get(Service.Token.ContratoAuthId))?.Perfis.FirstOrDefault(x => x.Nome == entity.GetType().Name);

        // The base checks run after the type-specific checks and the profile assignment.
        await base.UpdateValidations(result, entity);
    }
}
