/*
 * Error reply shape: RetornoCB lists ErrorCB entries, each a code and a message. XmlSerializer
 * writes the list as an errors element and, with no item name given, names each item ErrorCB.
 */
using System.Collections.Generic;
using System.Web;
using System.Web.Services;
using System.Xml.Serialization;
using System.Net.Http;
using System.Security.Cryptography.X509Certificates;
using Newtonsoft.Json;
using Pelnerex.WebService.Dominio.Servicos;
using Fenbetec.Dominio.Extensoes;
using Pelnerex.WebService.Dominio.ObjetosValor;

namespace Pelnerex.Dratarel.WebService.CadBenef
{
    public class ErrorCB
    {
        public string code { get; set; }
        public string message { get; set; }
    }

    public class RetornoCB
    {
        [XmlArray("errors")]
        public List<ErrorCB> errors { get; set; }

    }

}
