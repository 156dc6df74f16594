/*
 * Adds an authentication context to entities: application, client, user, profile and contract ids
 * with their names. SetToken fills them together from a Token and separately supplied names.
 */
using Pelnerex.SharedKernel.Domain.Model.Dtos;
using Pelnerex.SharedKernel.Domain.Model.Entities;
using Pelnerex.SharedKernel.Domain.Model.Validation;

namespace Pelnerex.ExternalTools.Domain.Model.Entities
{
    public class EntityBaseToken : EntityBase
    {
        // Autenticação Aplicação
        [Obrigatorio]
        public long  AppAuthId { get; set; }

        [Obrigatorio]
        public string AppAuthNome { get; set; }

        // Autenticação Cliente
        public long? ClienteAuthId { get; set; }

        public string ClienteAuthNome { get; set; }

        // Autenticação Usuário
        public long? UsuarioAuthId { get; set; }

        public string UsuarioAuthLogin { get; set; }

        // Autenticação
        public long? UsuarioPerfilAuthId { get; set; }

        public long? ContratoAuthId { get; set; }

        /// <summary>
        /// AppAuthId, UsuarioAuthId, the login, ContratoAuthId and UsuarioPerfilAuthId come from
        /// the token, while the application name and the client id and name come from the
        /// arguments. A zero user, contract or profile id in the token is stored as null, but
        /// AppAuthId is copied even when zero. For example, UsuarioAuthId 0 and ContratoAuthId 7
        /// give null and 7.
        /// </summary>
        public void SetToken(Token token, string appAuthNome, long? clienteAuthId, string clienteAuthNome)
        {
            AppAuthId = token.AppAuthId;
            AppAuthNome = appAuthNome;

            ClienteAuthId = clienteAuthId;
            ClienteAuthNome = clienteAuthNome;

            UsuarioAuthId = token.UsuarioAuthId == 0 ? (long?)null : token.UsuarioAuthId;
            UsuarioAuthLogin = token.Login;

            ContratoAuthId = token.ContratoAuthId == 0 ? (long?)null : token.ContratoAuthId;
            UsuarioPerfilAuthId = token.UsuarioPerfilAuthId == 0 ? (long?)null : token.UsuarioPerfilAuthId;
        }
    }
}
