/*
 * Carries an app token, an optional set of Recurso entries, a base URL, and two flags named
 * RenovarSecret and RegistrarRecursos.
 */
using Fenbetec.Auth.Dominio.Entidades;
using System.Collections.Generic;

namespace Fenbetec.Api.ViewModels
{
    public class RegistrarAppViewModel
    {
        public string AppToken { get; set; }
        public IEnumerable<Recurso> Recursos { get; set; }
        public bool RenovarSecret { get; set; }
        public bool RegistrarRecursos { get; set; }
        public string UrlBase { get; set; }
    }
}
