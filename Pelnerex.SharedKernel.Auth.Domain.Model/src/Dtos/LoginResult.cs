/*
 * Response sent after login: a token, translations, a permissions map keyed by string and the
 * current profile. The parameterised constructor builds only CurrentPerfil, so Token, Traducoes
 * and Permissoes stay null until they are set.
 */
using System.Collections.Generic;
using Pelnerex.SharedKernel.Auth.Domain.Model.Entities;
using Pelnerex.SharedKernel.Domain.Model.Entities;

namespace Pelnerex.SharedKernel.Auth.Domain.Model.Dtos;

public class LoginResult
{
    public string Token { get; set; }

    public IList<Traducao> Traducoes { get; set; }
    public Dictionary<string, Permissionamento> Permissoes { get; set; }

    public CurrentPerfil CurrentPerfil { get; set; }

    public LoginResult(UsuarioAuth usuarioAuth, IList<UsuarioPerfilAuth> perfis, long? usuarioPerfilAuthId)
    {
        CurrentPerfil = new CurrentPerfil(usuarioAuth, perfis, usuarioPerfilAuthId);
    }

    public LoginResult()
    {
    }
}
