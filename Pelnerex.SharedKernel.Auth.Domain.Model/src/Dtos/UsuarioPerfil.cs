/*
 * Flattened view of one user-profile link, copying ids, names and contract flags from a
 * UsuarioPerfilAuth and its PerfilAuth, ContratoAuth and ClienteAuth chain.
 */
using Pelnerex.SharedKernel.Auth.Domain.Model.Entities;
using Pelnerex.SharedKernel.Domain.Model.Entities;

namespace Pelnerex.SharedKernel.Auth.Domain.Model.Dtos;

public class UsuarioPerfil
{
    public UsuarioPerfil(UsuarioPerfilAuth userPerfilAuth)
    {
        // The whole navigation chain must be loaded; only PlanoAuth may be null.
        ClienteAuthNomeFantasia = userPerfilAuth.PerfilAuth.ContratoAuth.ClienteAuth.NomeFantasia;
        Descricao = userPerfilAuth.Descricao;
        UsuarioPerfilAuthId = userPerfilAuth.Id;
        PerfilAuthNome = userPerfilAuth.PerfilAuth.Nome;
        SmsHabilitado = userPerfilAuth.PerfilAuth.ContratoAuth.SmsHabilitado;
        // With no plan, video calls are reported as off.
        VideoCallIsActive = userPerfilAuth.PerfilAuth.ContratoAuth.PlanoAuth?.VideoCallIsActive ?? false;
        ContratoAuthId = userPerfilAuth.PerfilAuth.ContratoAuth.Id;
    }

    public UsuarioPerfil()
    {
    }

    /// <summary>
    /// Get-only, so only the entity constructor sets it; the parameterless constructor leaves it
    /// false.
    /// </summary>
    public bool VideoCallIsActive { get; }

    
    public long UsuarioPerfilAuthId { get; set; }
    public string PerfilAuthNome { get; set; }
    public string ClienteAuthNomeFantasia { get; set; }
    public string Descricao { get; set; }
    
    public bool SmsHabilitado { get; set; }
    
    public long ContratoAuthId { get; set; }
}
