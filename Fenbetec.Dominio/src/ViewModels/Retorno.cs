using System.Net;
using Fenbetec.Dominio.ObjetosValor;

namespace Fenbetec.Dominio.ViewModels
{
    /// <summary>
    /// One message of a service: Atributo is the camelCase field it refers to (null for a general
    /// message).
    /// </summary>
    public class Retorno
    {
        public string Atributo { get; set; }
        public string Mensagem { get; set; }
        public RetornoTipo Tipo { get; set; }
        public HttpStatusCode HttpStatusCode { get; set; }
        public object Parametros { get; set; }
    }
}
