/*
 * Links a user to a profile and derives data from that pair: a display label, a plan user-limit
 * check, a new access token and an HTML summary for cancellation emails. Every method except
 * Descricao reads through PerfilAuth, ContratoAuth and UsuarioAuth without null checks, so those
 * must be loaded first.
 */
using System.Linq;
using System.Text;
using Pelnerex.SharedKernel.Domain.Model.Dtos;
using Pelnerex.SharedKernel.Domain.Model.Entities;
using Pelnerex.SharedKernel.Domain.Model.Validation;

namespace Pelnerex.SharedKernel.Auth.Domain.Model.Entities;

public class UsuarioPerfilAuth : EntityBase, IAggregateRoot
{
    public UsuarioPerfilAuth()
    {
    }

    public UsuarioPerfilAuth(UsuarioAuth usuarioAuth, PerfilAuth perfilAuth)
    {
        UsuarioAuth = usuarioAuth;
        PerfilAuth = perfilAuth;
    }

    [Obrigatorio]
    public UsuarioAuth UsuarioAuth { get; set; }
    [Obrigatorio]
    public PerfilAuth PerfilAuth { get; set; }

    /// <summary>
    /// Null-safe at every step, so a missing link yields empty text; with no client, for example,
    /// the result is " - " followed by the profile name.
    /// </summary>
    public string Descricao => $"{PerfilAuth?.ContratoAuth?.ClienteAuth?.NomeFantasia} - {PerfilAuth?.Nome}";


    /// <summary>
    /// Returns true when adding this user would exceed the plan's limit. If perfilAuthOld already
    /// counted against the limit, one is subtracted so the same user is not counted twice. Example:
    /// max 5 and QuantidadeUsuarios 5 gives 5 &lt; 5 false, so the limit is reached; with a limited
    /// old profile it gives 4 &lt; 5, so the user is allowed.
    /// </summary>
    public bool AtingiuLimiteMaximoUsuario(PerfilAuth perfilAuthOld = null)
    {
        if (!PerfilAuth.IncideLimitesPlano)
            return false;

        if (PerfilAuth.ContratoAuth.PlanoAuth == null)
            return false;

        // The limit is the highest QuantidadeMaximaUsuario over all plan tiers; Max throws if
        // Faixas is empty.
        var quantidadeMaximaUsuario = PerfilAuth.ContratoAuth.PlanoAuth.Faixas.Max(x => x.QuantidadeMaximaUsuario);

        var quantidadeCorrente = 0;

        if (perfilAuthOld != null && perfilAuthOld.IncideLimitesPlano)
        {
            quantidadeCorrente = 1;
        }
        
        var temPermisao = PerfilAuth.ContratoAuth.QuantidadeUsuarios - quantidadeCorrente < quantidadeMaximaUsuario;

        if (temPermisao)
            return false;

        return true;
    }

    /// <summary>
    /// The default lifetime is 43200 seconds, which is 12 hours.
    /// </summary>
    public Token GetNewToken(int timeSeconds = 43200)
    {
        return new Token(PerfilAuth.ContratoAuth.AppAuth.Id, UsuarioAuth.Id, Id, PerfilAuth.ContratoAuth.Id,
            UsuarioAuth.Login, PerfilAuth.ContratoAuth.DataBase,PerfilAuth.ContratoAuth.AppAuth.AppDomainAssembly, timeSeconds);
    }

    /// <summary>
    /// Builds an HTML fragment with user, profile, app and contract details. Each group is
    /// separated by two extra &lt;br /&gt; lines, and AppendLine also adds a newline after every
    /// entry.
    /// </summary>
    public string GetEmailCancelamento()
    {
        var stringBuilder = new StringBuilder();
        var breakLine = "<br />";

        stringBuilder.AppendLine("Usuário ID: " + UsuarioAuth.Id + breakLine);
        stringBuilder.AppendLine("Usuário Nome: " + UsuarioAuth.Nome + breakLine);
        stringBuilder.AppendLine("Usuário Login: " + UsuarioAuth.Login + breakLine);
        stringBuilder.AppendLine("Usuário Celular: " + UsuarioAuth.CelularNumero + breakLine);
        stringBuilder.AppendLine(breakLine);
        stringBuilder.AppendLine(breakLine);
        stringBuilder.AppendLine("Perfil ID: " + PerfilAuth.Id + breakLine);
        stringBuilder.AppendLine("Perfil Nome: " + PerfilAuth.Nome + breakLine);
        stringBuilder.AppendLine(breakLine);
        stringBuilder.AppendLine(breakLine);
        stringBuilder.AppendLine("APP ID: " + PerfilAuth.ContratoAuth.AppAuth.Id + breakLine);
        stringBuilder.AppendLine("APP Nome: " + PerfilAuth.ContratoAuth.AppAuth.Nome + breakLine);
        stringBuilder.AppendLine(breakLine);
        stringBuilder.AppendLine(breakLine);
        stringBuilder.AppendLine("Contrato ID: " + PerfilAuth.ContratoAuth.Id + breakLine);
        stringBuilder.AppendLine("Contrato Início: " + PerfilAuth.ContratoAuth.Periodo.Inicio + breakLine);
        stringBuilder.AppendLine("Contrato Fim: " + PerfilAuth.ContratoAuth.Periodo.Fim + breakLine);

        return stringBuilder.ToString();
    }

}
