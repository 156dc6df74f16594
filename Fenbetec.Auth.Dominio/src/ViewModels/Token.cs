/*
 * Carries the data behind a token: the app deploy, contract, profile and user ids, the user's
 * name, theme and login, the Concessao time, the token string itself, and a sequence of contract
 * ids.
 */
using Fenbetec.Dominio.ViewModels;
using System;
using System.Collections.Generic;

namespace Fenbetec.Auth.Dominio.ViewModels
{
    public class Token
    {
        public long AppDeployId { get; set; }
        public long ContratoId { get; set; }
        public long PerfilId { get; set; }
        public long UsuarioId { get; set; }
        public string UsuarioNome { get; set; }
        public string Tema { get; set; }
        public string Login { get; set; }
        public DateTime Concessao { get; set; }
        public string TokenString { get; set; }
        public IEnumerable<long> Contratos { get; set; }
    }
}
