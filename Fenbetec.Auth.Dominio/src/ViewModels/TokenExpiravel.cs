/*
 * Pairs a user id with the date and time of a grant.
 */
using System;

namespace Fenbetec.Auth.Dominio.ViewModels
{
    public class TokenExpiravel
    {
        public DateTime DataConcessao { get; set; }
        public long UsuarioId { get; set; }
    }
}
