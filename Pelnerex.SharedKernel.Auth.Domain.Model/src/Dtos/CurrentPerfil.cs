/*
 * Snapshot of the signed-in user and every profile they hold, built from auth entities. The
 * constructor copies the user fields and wraps each UsuarioPerfilAuth in a UsuarioPerfil. The
 * selected profile is not stored: it is looked up in that list by UsuarioPerfilAuthId.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Pelnerex.SharedKernel.Auth.Domain.Model.Entities;
using Pelnerex.SharedKernel.Domain.Model.Entities;

namespace Pelnerex.SharedKernel.Auth.Domain.Model.Dtos;

public class CurrentPerfil
{
    public CurrentPerfil()
    {
    }

    public CurrentPerfil(UsuarioAuth usuarioAuth, IList<UsuarioPerfilAuth> perfis, long? usuarioPerfilAuthId)
    {
        UsuarioPerfilAuthId = usuarioPerfilAuthId;

        UsuarioAuthId = usuarioAuth.Id;
        UsuarioAuthLogin = usuarioAuth.Login;
        UsuarioAuthNome = usuarioAuth.Nome;
        UsuarioAuthImagem = usuarioAuth.Imagem;
        UsuarioAuthUltimoLogin = usuarioAuth.UltimoLogin;

        Perfis = new List<UsuarioPerfil>();

        foreach (var userPerfilAuth in perfis)
        {
            Perfis.Add(new UsuarioPerfil(userPerfilAuth));
        }
    }

    public long? UsuarioPerfilAuthId { get; set; }
    /// <summary>
    /// Recomputed on each read. Returns null when the id is null, when no profile matches it, or
    /// when Perfis is null.
    /// </summary>
    public UsuarioPerfil UsuarioPerfilSelecionado => Perfis?.FirstOrDefault(x => x.UsuarioPerfilAuthId == UsuarioPerfilAuthId);

    public long UsuarioAuthId { get; set; }
    public string UsuarioAuthLogin { get; set; }
    public string UsuarioAuthNome { get; set; }
    public string UsuarioAuthImagem { get; set; }
    public DateTime? UsuarioAuthUltimoLogin { get; set; }

    public string Senha { get; set; }

    public List<UsuarioPerfil> Perfis { get; set; }
}
